/*
 * Reads a recurring-billing reply: on top of the base response, it turns manage_until from
 * milliseconds after 1970 into a local time.
 */
using System;
using System.Collections;

namespace Renvitix
{


	public class RecurringResponse : TransactionResponse
	{
		private System.DateTime m_manageUntil;

		internal RecurringResponse(Hashtable hashIn)
			: base(hashIn)
		{
			try
			{
				System.DateTime epoch = System.Convert.ToDateTime("01/01/1970 00:00:00");
				// Example: "86400000" gives 1970-01-02 00:00 UTC before local conversion; a
				// missing key converts to 0, and non-numeric text throws an uncaught
				// FormatException.
				System.DateTime manageUntil = epoch.AddMilliseconds(Convert.ToDouble((String)hashIn["manage_until"]));
				setManageUntil(manageUntil.ToLocalTime());
			}
			catch (InvalidCastException)
			{
				throw new TransactionProtocolException("Invalid response field: manage until.",
					ResponseCodes.INVALID_RESPONSE_FIELD);
			}
		}

		public System.DateTime getManageUntil()
		{
			return m_manageUntil;
		}

		private void setManageUntil(System.DateTime mpdManageUntil)
		{
			this.m_manageUntil = mpdManageUntil;
		}
	}
}
