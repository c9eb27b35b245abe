using System;

namespace Renvitix
{
	/*
	* TransactionProtocolException.cs
	* used to represent exceptions caused by Transaction client server protocol errors.
	*/
	public class TransactionProtocolException : System.Exception
	{
		/// <summary>
		/// Codes for an invalid request field (3) and invalid response data (9), as ResponseCodes
		/// numbers them.
		/// </summary>
		public const int INVALID_REQUEST_FIELD = 3;
		public const int INVALID_RESPONSE_DATA = 9;

		/// <summary>
		/// Kept separately from the message so callers can branch on the numeric code from
		/// ResponseCodes.
		/// </summary>
		private int responseCode;

		/*
		* Creates a new exception.
		*
		* @param message - the exception message
		* @param responseCode - the exception code received from the server.
		* @param innerException - the exception that caused this exception.
		*/
		internal TransactionProtocolException(String message, int responseCode,
			System.Exception innerException)
			: base(message, innerException)
		{
			this.responseCode = responseCode;
		}
		/*
		* Creates a new exception.
		*
		* @param message - the exception message
		* @param responseCode - the exception code received from the server.
		*/
		internal TransactionProtocolException(String message, int responseCode)
			: this(message, responseCode, null)
		{
		}

		public int getResponseCode()
		{
			return responseCode;
		}
	}
}
