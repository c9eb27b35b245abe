/*
 * A Hashtable whose Replace adds a key or overwrites its value.
 */
using System.Collections;

namespace Renvitix
{
	public class PPIHash : Hashtable
	{
		/// <summary>
		/// Remove does nothing for an absent key, so the following Add never meets a duplicate key.
		/// </summary>
		public void Replace(object key, object value){
			Remove(key);
			Add(key, value);
		}

		public PPIHash()
		{
		}
	}
}
