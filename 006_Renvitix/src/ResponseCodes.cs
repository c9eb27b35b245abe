/*
 * Integer codes carried by TransactionProtocolException: RecurringRequest's setters raise
 * INVALID_REQUEST_FIELD (3) and RecurringResponse raises INVALID_RESPONSE_FIELD (9).
 * CREDIT_CARD_DECLINED and DEBIT_CARD_DECLINED share 100, so that number alone does not tell them
 * apart.
 */
namespace Renvitix
{
	/** ResponseCode constants.
	*/
	public class ResponseCodes
	{
		public const int SUCCESSFUL_TRANSACTION = 1;
		public const int MISSING_REQUIRED_REQUEST_FIELD = 2;
		public const int INVALID_REQUEST_FIELD = 3;
		public const int ILLEGAL_TRANSACTION_REQUEST = 4;
		public const int TRANSACTION_SERVER_ERROR = 5;
		public const int TRANSACTION_NOT_POSSIBLE = 6;
		public const int INVALID_VERSION = 7;
		public const int MISSING_REQUIRED_RESPONSE_FIELD = 8;
		public const int INVALID_RESPONSE_FIELD = 9;
		public const int TRANSACTION_CLIENT_ERROR = 10;
		public const int CREDIT_CARD_DECLINED = 100;
		public const int DEBIT_CARD_DECLINED = 100;
		public const int ACQUIRER_GATEWAY_ERROR = 101;
		public const int PAYMENT_ENGINE_ERROR = 102;

		public ResponseCodes()
		{
		}
	}
}
