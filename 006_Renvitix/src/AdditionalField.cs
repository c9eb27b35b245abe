using System;

namespace Renvitix
{
	/// <summary>
	/// A merchant-defined field sent with a request. TransactionRequest.getPostString appends
	/// ToString() between its header fields and the subclass fields, so the text is one
	/// "name=value" pair followed by the separator.
	/// </summary>
	public class AdditionalField
	{
		private string name;
		private string value;

		public AdditionalField(string name, string value)
		{
			this.name = name == null ? "" : name;
			this.value = value == null ? "" : value;
		}

		public string getName()
		{
			return name;
		}

		public override string ToString()
		{
			return HttpUtility.UrlEncode(name, TransactionRequest.encoding8859) + "=" +
				HttpUtility.UrlEncode(value, TransactionRequest.encoding8859) + TransactionRequest.paramSeparator;
		}
	}
}
