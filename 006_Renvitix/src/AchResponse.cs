using System;
using System.Collections;

namespace Renvitix
{
	/// <summary>
	/// Reply to an AchRequest, built from the gateway's key/value table. Every string field starts
	/// as "", so a getter never returns null.
	/// </summary>
	public class AchResponse : TransactionResponse
	{
		private string m_orderId = "";
		private string m_referenceId = "";
		private string m_originalReferenceId = "";
		private string m_batchId = "";
		private string m_amount = "";
		private string m_transactionStatus = "";
		private bool m_isResubmittable;

		internal AchResponse(Hashtable hashin) : base(hashin)
		{
			// Codes 5 and 7 and a null table carry no ACH details, so every field keeps its default.
			if (getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR || getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED || hashin == null)
				return;

			string element;

			element = (string)hashin["order_id"];
			if (element != null)
				m_orderId = element;

			element = (string)hashin["reference_id"];
			if (element != null)
				m_referenceId = element;

			element = (string)hashin["original_reference_id"];
			if (element != null)
				m_originalReferenceId = element;

			element = (string)hashin["batch_id"];
			if (element != null)
				m_batchId = element;

			element = (string)hashin["amount"];
			if (element != null)
				m_amount = element;

			element = (string)hashin["transaction_status"];
			if (element != null)
				m_transactionStatus = element;

			// Only the exact lowercase "true" sets the flag.
			m_isResubmittable = "true".Equals((string)hashin["is_resubmittable"]);
		}

		public string getOrderId()
		{
			return m_orderId;
		}

		public string getReferenceId()
		{
			return m_referenceId;
		}

		public string getOriginalReferenceId()
		{
			return m_originalReferenceId;
		}

		public string getBatchId()
		{
			return m_batchId;
		}

		public string getAmount()
		{
			return m_amount;
		}

		public string getTransactionStatus()
		{
			return m_transactionStatus;
		}

		public bool getIsResubmittable()
		{
			return m_isResubmittable;
		}
	}
}
