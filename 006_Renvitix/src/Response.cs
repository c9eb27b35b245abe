using System;

namespace Renvitix
{
	/// <summary>
	/// Response codes after which a reply carries no further fields, as the response classes
	/// test them (5 and 7).
	/// </summary>
	public class Response
	{
		public const int RESPONSE_CODE_COMMUNICATIONS_ERROR = 5;
		public const int RESPONSE_CODE_TRANSACTION_NOT_APPROVED = 7;
	}
}
