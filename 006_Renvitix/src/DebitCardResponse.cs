using System;
using System.Collections;

namespace Renvitix
{
	/// <summary>
	/// Reply to a DebitCardRequest, built from the gateway's key/value table. Every string field
	/// starts as "", so a getter never returns null.
	/// </summary>
	public class DebitCardResponse : TransactionResponse
	{
		private string m_orderId = "";
		private string m_referenceId = "";
		private string m_batchId = "";
		private string m_state = "";
		private string m_bankApprovalCode = "";

		internal DebitCardResponse(Hashtable hashin) : base(hashin)
		{
			// Codes 5 and 7 and a null table carry no debit details, so every field keeps its
			// default.
			if (getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR || getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED || hashin == null)
				return;

			string element;

			element = (string)hashin["order_id"];
			if (element != null)
				m_orderId = element;

			element = (string)hashin["reference_id"];
			if (element != null)
				m_referenceId = element;

			element = (string)hashin["batch_id"];
			if (element != null)
				m_batchId = element;

			element = (string)hashin["state"];
			if (element != null)
				m_state = element;

			element = (string)hashin["bank_approval_code"];
			if (element != null)
				m_bankApprovalCode = element;
		}

		public string getOrderId()
		{
			return m_orderId;
		}

		public string getReferenceId()
		{
			return m_referenceId;
		}

		public string getBatchId()
		{
			return m_batchId;
		}

		public string getState()
		{
			return m_state;
		}

		public string getBankApprovalCode()
		{
			return m_bankApprovalCode;
		}
	}
}
