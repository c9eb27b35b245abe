using System;
using System.Collections;

namespace Renvitix
{
	/// <summary>
	/// Reply to a GiftCardRequest, built from the key/value table of the gateway or of
	/// MockTransactionClient. Every string field starts as "", so a getter never returns null.
	/// </summary>
	public class GiftCardResponse : TransactionResponse
	{
		private string m_transactionState = "";
		private string m_approvedAmount = "";
		private string m_remainingBalance = "";
		private string m_accountCurrency = "";
		private string m_primaryAccountNumber = "";
		private string m_personalIdentificationNumber = "";

		internal GiftCardResponse(Hashtable hashin) : base(hashin)
		{
			// Codes 5 and 7 and a null table carry no gift card details, so every field keeps its
			// default.
			if (getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR || getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED || hashin == null)
				return;

			string element;

			element = (string)hashin["transaction_state"];
			if (element != null)
				m_transactionState = element;

			element = (string)hashin["approved_amount"];
			if (element != null)
				m_approvedAmount = element;

			element = (string)hashin["remaining_balance"];
			if (element != null)
				m_remainingBalance = element;

			element = (string)hashin["account_currency"];
			if (element != null)
				m_accountCurrency = element;

			element = (string)hashin["primary_account_number"];
			if (element != null)
				m_primaryAccountNumber = element;

			element = (string)hashin["personal_identification_number"];
			if (element != null)
				m_personalIdentificationNumber = element;
		}

		public string getTransactionState()
		{
			return m_transactionState;
		}

		public string getApprovedAmount()
		{
			return m_approvedAmount;
		}

		public string getRemainingBalance()
		{
			return m_remainingBalance;
		}

		public string getAccountCurrency()
		{
			return m_accountCurrency;
		}

		public string getPrimaryAccountNumber()
		{
			return m_primaryAccountNumber;
		}

		public string getPersonalIdentificationNumber()
		{
			return m_personalIdentificationNumber;
		}
	}
}
