/*
 * Builds the form-encoded body of a gift card request. getPostString puts the base class's string
 * first, then transaction_type=GIFT_CARD, then the eleven fields in a fixed order, each value
 * URL-encoded with encoding8859. getTransResponseObject turns the reply table into a
 * GiftCardResponse. The fourteen constants give the charge types a caller can assign to ChargeType
 * or PreviousChargeType.
 */
using System;
using System.Collections;
using System.Text;

namespace Renvitix
{
	/// <summary>
	/// Request for a gift card function. Every field is a string that starts as "" and is stored
	/// as "" when set to null; the charge type is not checked here, so an unknown one reaches the
	/// gateway (or, in pre-integration mode, MockTransactionClient), which rejects it.
	/// </summary>
	public class GiftCardRequest : TransactionRequest
	{
		/// <summary>
		/// Each constant's value is its own name; ChargeType accepts any string, so these are
		/// conveniences, not a limit.
		/// </summary>
		public static readonly string ACTIVATE = "ACTIVATE";
		public static readonly string AUTH = "AUTH";
		public static readonly string BALANCE_INQUIRY = "BALANCE_INQUIRY";
		public static readonly string CANCEL = "CANCEL";
		public static readonly string CAPTURE = "CAPTURE";
		public static readonly string CASH_OUT = "CASH_OUT";
		public static readonly string ISSUE = "ISSUE";
		public static readonly string ISSUE_VIRTUAL = "ISSUE_VIRTUAL";
		public static readonly string MERCHANDISE_RETURN = "MERCHANDISE_RETURN";
		public static readonly string QUERY = "QUERY";
		public static readonly string REDEEM = "REDEEM";
		public static readonly string RELOAD = "RELOAD";
		public static readonly string REVERSE = "REVERSE";
		public static readonly string TIP = "TIP";

		private string chargeType = "";
		private string previousChargeType = "";
		private string chargeTotal = "";
		private string transactionId = "";
		private string track1 = "";
		private string track2 = "";
		private string pan = "";
		private string personalIdentificationNumber = "";
		private string deviceTerminalId = "";
		private string orderId = "";
		private string purchaseOrderNumber = "";

		/// <summary>
		/// The setters turn null into "", so each getter returns a string, and getPostString writes
		/// an empty pair such as "track1=" for a field never set rather than leaving it out.
		/// </summary>
		public string ChargeType
		{
			get { return chargeType; }
			set { chargeType = value == null ? "" : value; }
		}

		public string PreviousChargeType
		{
			get { return previousChargeType; }
			set { previousChargeType = value == null ? "" : value; }
		}

		public string ChargeTotal
		{
			get { return chargeTotal; }
			set { chargeTotal = value == null ? "" : value; }
		}

		public string TransactionId
		{
			get { return transactionId; }
			set { transactionId = value == null ? "" : value; }
		}

		public string Track1
		{
			get { return track1; }
			set { track1 = value == null ? "" : value; }
		}

		public string Track2
		{
			get { return track2; }
			set { track2 = value == null ? "" : value; }
		}

		public string Pan
		{
			get { return pan; }
			set { pan = value == null ? "" : value; }
		}

		public string PersonalIdentificationNumber
		{
			get { return personalIdentificationNumber; }
			set { personalIdentificationNumber = value == null ? "" : value; }
		}

		public string DeviceTerminalId
		{
			get { return deviceTerminalId; }
			set { deviceTerminalId = value == null ? "" : value; }
		}

		public string OrderId
		{
			get { return orderId; }
			set { orderId = value == null ? "" : value; }
		}

		public string PurchaseOrderNumber
		{
			get { return purchaseOrderNumber; }
			set { purchaseOrderNumber = value == null ? "" : value; }
		}

		/// <summary>
		/// GiftCardResponse reads its details from this table only when the code is neither 5 nor 7
		/// and the table is not null; otherwise all its getters return "".
		/// </summary>
		internal override TransactionResponse getTransResponseObject(Hashtable hashin)
		{
			return new GiftCardResponse(hashin);
		}

		internal override string getPostString()
		{
			StringBuilder sb = new StringBuilder();
			// No separator is added before transaction_type, so the base string has to end in one
			// for the pairs to stay apart.
			sb.Append(base.getPostString());
			// The type is a fixed literal, so it is not encoded like the values below.
			sb.Append("transaction_type=GIFT_CARD");
			sb.Append(paramSeparator);
			sb.Append("charge_type=");
			// UrlEncode leaves letters, digits and underscores as they are, so BALANCE_INQUIRY
			// goes out as charge_type=BALANCE_INQUIRY, while a space becomes +, so a
			// PurchaseOrderNumber of "PO 12" goes out as PO+12.
			sb.Append(HttpUtility.UrlEncode(ChargeType, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("previous_charge_type=");
			sb.Append(HttpUtility.UrlEncode(PreviousChargeType, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total=");
			sb.Append(HttpUtility.UrlEncode(ChargeTotal, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("transaction_id=");
			sb.Append(HttpUtility.UrlEncode(TransactionId, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("track1=");
			sb.Append(HttpUtility.UrlEncode(Track1, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("track2=");
			sb.Append(HttpUtility.UrlEncode(Track2, encoding8859));
			sb.Append(paramSeparator);
			// Pan goes out under the key primary_account_number, the same key GiftCardResponse
			// reads back.
			sb.Append("primary_account_number=");
			sb.Append(HttpUtility.UrlEncode(Pan, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("personal_identification_number=");
			sb.Append(HttpUtility.UrlEncode(PersonalIdentificationNumber, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("device_terminal_id=");
			sb.Append(HttpUtility.UrlEncode(DeviceTerminalId, encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_id=");
			sb.Append(HttpUtility.UrlEncode(OrderId, encoding8859));
			sb.Append(paramSeparator);
			// The last pair gets no trailing paramSeparator.
			sb.Append("purchase_order_number=");
			sb.Append(HttpUtility.UrlEncode(PurchaseOrderNumber, encoding8859));
			return sb.ToString();
		}
	}
}
