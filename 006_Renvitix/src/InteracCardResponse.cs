using System;
using System.Text;
using System.Collections;

namespace Renvitix
{
	/// <summary>
	/// Debit reply built from the gateway's key/value table. Every string field starts as "", so a
	/// getter never returns null unless the table itself held a null value.
	/// </summary>
	public class InteracCardResponse : TransactionResponse
	{
		//constructor
		internal InteracCardResponse(Hashtable hashin):base(hashin)
		{
		    // Response codes 5 and 7 skip every field read below, so each string field keeps its
		    // "" default and incrementPosSequenceNumber stays false. A null table is treated the
		    // same way, so the reads below never run against null.
		    if(getResponseCode() != Response.RESPONSE_CODE_COMMUNICATIONS_ERROR && getResponseCode() != Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED && hashin != null)
		    {
				string tempval;

				// Each key is read the same way: a missing key leaves the "" default. The cast
				// assumes every value is a string, and any other type throws InvalidCastException
				// here.
				tempval = (string)hashin["remote_transaction_time"];
				if(tempval!=null)
					remoteTransactionTime = tempval;
			    
				tempval = (string)hashin["order_id"];
				if(tempval!=null)
					orderId = tempval;
			    
				tempval = (string)hashin["batch_id"];
				if(tempval!=null)
					batchId = tempval;
			    
				tempval = (string)hashin["state"];
				if(tempval!=null)
					state = tempval;
			    
				tempval = (string)hashin["message_authentication_code"];
				if(tempval!=null)
					messageAuthenticationCode = tempval;

				tempval = (string)hashin["message_authentication_code_key"];
				if(tempval!=null)
					messageAuthenticationCodeKey = tempval;

 				tempval = (string)hashin["personal_identification_number_key"];
				if(tempval!=null)
					personalIdentificationNumberKey = tempval;

				tempval = (string)hashin["field_key"];
				if(tempval!=null)
					fieldKey = tempval;

				tempval = (string)hashin["charge_type"];
				if(tempval!=null)
					chargeType = tempval;

				tempval = (string)hashin["account_type"];
				if(tempval!=null)
					accountType = tempval;

				tempval = (string)hashin["language"];
				if(tempval!=null)
					language = tempval;

				tempval = (string)hashin["primary_account_number"];
				if(tempval!=null)
					primaryAccountNumber = tempval;

				tempval = (string)hashin["retrieval_reference_number"];
				if(tempval!=null)
					retrievalReferenceNumber = tempval;

				tempval = (string)hashin["pos_sequence_number"];
				if(tempval!=null)
					posSequenceNumber = tempval;
			    
				tempval = (string)hashin["device_terminal_id"];
				if(tempval!=null)
					deviceTerminalId = tempval;
			    
				tempval = (string)hashin["bank_approval_code"];
				if(tempval!=null)
					bankApprovalCode = tempval;
			    
				tempval = (string)hashin["bank_response_code"];
				if(tempval!=null)
					bankResponseCode = tempval;

				tempval = (string)hashin["transaction_condition_code"];
				if(tempval!=null)
					transactionConditionCode = tempval;
			    
				tempval = (string)hashin["user_fee_amount"];
				if(tempval!=null)
					userFeeAmount = tempval;
			    
				tempval = (string)hashin["tip_amount"];
				if(tempval!=null)
					tipAmount = tempval;

				tempval = (string)hashin["tax_amount"];
				if(tempval!=null)
					taxAmount = tempval;

				tempval = (string)hashin["cash_back_amount"];
				if(tempval!=null)
					cashBackAmount = tempval;

				tempval = (string)hashin["charge_total"];
				if(tempval!=null)
					chargeTotal = tempval;

				tempval = (string)hashin["verbiage_french"];
				if(tempval!=null)
					verbiageFrench = tempval;

				tempval = (string)hashin["verbiage_english"];
				if(tempval!=null)
					verbiageEnglish = tempval;

				tempval = (string)hashin["iso_response_code"];
				if(tempval!=null)
					ISOResponseCode = tempval;

				// Unlike the other keys, this flag is always assigned. Only the exact lowercase
				// "true" sets it, so "True", "1" or a missing key all give false.
				tempval = (string)hashin["increment_pos_sequence_number"];
				incrementPosSequenceNumber = "true".Equals(tempval);

				tempval = (string)hashin["emv_data"];
				if(tempval!=null)
					emvData = tempval;

				tempval = (string)hashin["system_trace_number"];
				if(tempval!=null)
					systemTraceNumber = tempval;

				tempval = (string)hashin["network_response_code"];
				if(tempval!=null)
					networkResponseCode = tempval;
			}
		}

		/// <summary>
		/// Writes the base lines first, then one "key=value" line per field, each ending in "\n".
		/// Newlines inside a value become spaces so that one value can never break into two lines.
		/// For example, a language of "EN\nFR" is written as "language=EN FR".
		/// </summary>
		internal string getResponseString()
		{
			StringBuilder outgoingString = new StringBuilder();
			
			// Base lines come first, and this class's keys follow in this fixed order.
			outgoingString.Append(base.getResponseString());
			// Every getter here is dereferenced with Replace. That relies on each field keeping a
			// non-null value, which the "" defaults and the null checks in the constructor ensure.
			outgoingString.Append("charge_type=" + getChargeType().Replace('\n',' ') + "\n");
			outgoingString.Append("account_type=" + getAccountType().Replace('\n',' ') + "\n");
			outgoingString.Append("message_authentication_code=" + getMessageAuthenticationCode().Replace('\n',' ') + "\n");
			outgoingString.Append("language=" + getLanguage().Replace('\n',' ') + "\n");
			outgoingString.Append("retrieval_reference_number=" + getRetrievalReferenceNumber().Replace('\n',' ') + "\n");
			outgoingString.Append("primary_account_number=" + getPrimaryAccountNumber().Replace('\n',' ') + "\n");
			outgoingString.Append("pos_sequence_number=" + getPosSequenceNumber().Replace('\n',' ') + "\n");
			outgoingString.Append("device_terminal_id=" + getDeviceTerminalId().Replace('\n',' ') + "\n");
			outgoingString.Append("bank_approval_code=" + getBankApprovalCode().Replace('\n',' ') + "\n");
			outgoingString.Append("bank_response_code=" + getBankResponseCode().Replace('\n',' ') + "\n");
			outgoingString.Append("cash_back_amount=" + getCashBackAmount().Replace('\n',' ') + "\n");
			outgoingString.Append("tip_amount=" + getTipAmount().Replace('\n',' ') + "\n");
			outgoingString.Append("user_fee_amount=" + getUserFeeAmount().Replace('\n',' ') + "\n");
			outgoingString.Append("state=" + getState().Replace('\n',' ') + "\n");
			outgoingString.Append("message_authentication_code_key=" + getMessageAuthenticationCodeKey().Replace('\n',' ') + "\n");
			outgoingString.Append("personal_identification_number_key=" + getPersonalIdentificationNumberKey().Replace('\n',' ') + "\n");
			outgoingString.Append("field_key=" + getFieldKey().Replace('\n',' ') + "\n");
			outgoingString.Append("iso_response_code=" + getISOResponseCode().Replace('\n',' ') + "\n");
			outgoingString.Append("verbiage_english=" + getVerbiageEnglish().Replace('\n',' ') +"\n");
			outgoingString.Append("verbiage_french=" + getVerbiageFrench().Replace('\n',' ') +"\n");
			// remote_transaction_time, order_id, batch_id, transaction_condition_code, tax_amount,
			// charge_total and increment_pos_sequence_number are read in but never written out
			// here. Text built from this output will not contain them.
			outgoingString.Append("emv_data=" + getEmvData().Replace('\n',' ') + "\n");
			outgoingString.Append("system_trace_number=" + getSystemTraceNumber().Replace('\n',' ') + "\n");
			outgoingString.Append("network_response_code=" + getNetworkResponseCode().Replace('\n',' ') + "\n");

			return outgoingString.ToString();
		}

		//public accessors
		/// <summary>
		/// Date and time of the transaction in GMT(Greenwich Mean Time) Format: HHMMDDMMYY
		/// </summary>
		public string getRemoteTransactionTime()
		{
			return remoteTransactionTime;
		}
		/// <summary>
		/// orderId required for debit TransArmor transactions
		/// </summary>
		public string getOrderId()
		{
			return orderId;
		}
		/// <summary>
		/// batchId required for debit TransArmor transactions
		/// </summary>
		public string getBatchID()
		{
			return batchId;
		}
		/// <summary>
		/// state (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions.
		/// </summary>
		public string getState()
		{
			return state;
		}
		/// <summary>
		/// messageAuthenticationCode (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions (MAC for MAC encrypted debit transactions in the response). Not currently supported.
		/// </summary>
		public string getMessageAuthenticationCode()
		{
			return messageAuthenticationCode;
		}
		/// <summary>
		/// messageAuthenticationCodeKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions. Not currently supported.
		/// </summary>
		public string getMessageAuthenticationCodeKey()
		{
			return messageAuthenticationCodeKey;
		}
		/// <summary>
		/// personalIdentificationNumberKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		public string getPersonalIdentificationNumberKey()
		{
			return personalIdentificationNumberKey;
		}
		/// <summary>
		/// fieldKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		public string getFieldKey()
		{
			return fieldKey;
		}
		/// <summary>
		/// moneris specific codes "P" for purchase or "R" for return or "SV" for void
		/// </summary>
		public string getChargeType()
		{
			return chargeType;
		}
		/// <summary>
		/// account type on debit transactions: chequing | savings
		/// </summary>
		public string getAccountType()
		{
			return accountType;
		}
		/// <summary>
		/// Language settings for terminal: EN | FR
		/// </summary>
		public string getLanguage()
		{
			return language;
		}
		/// <summary>
		/// primaryAccountNumber on all debit TransArmor Transactions and returns or refunds against card based transactions in plain text
		/// </summary>
		public string getPrimaryAccountNumber()
		{
			return primaryAccountNumber;
		}
		/// <summary>
		/// retrievalReferenceNumber on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		public string getRetrievalReferenceNumber()
		{
			return retrievalReferenceNumber;
		}
		/// <summary>
		/// posSequenceNumber moneris usage
		/// </summary>
		public string getPosSequenceNumber()
		{
			return posSequenceNumber;
		}
		/// <summary>
		/// deviceTerminalId should contain the Payment Express ID assigned to Renvitix Terminal
		/// </summary>
		public string getDeviceTerminalId()
		{
			return deviceTerminalId;
		}
		/// <summary>
		/// bankApprovalCode on all debit TransArmor Transactions and returns or refunds against card based transactions : optional
		/// </summary>
		public string getBankApprovalCode()
		{
			return bankApprovalCode;
		}
		/// <summary>
		/// bankResponseCode on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		public string getBankResponseCode()
		{
			return bankResponseCode;
		}
		/// <summary>
		/// transactionConditionCode moneris specific
		/// </summary>
		public string getTransactionConditionCode()
		{
			return transactionConditionCode;
		}
		/// <summary>
		/// userFeeAmount on debit or credit card TransArmor transactions.
		/// </summary>
		public string getUserFeeAmount()
		{
			return userFeeAmount;
		}
		/// <summary>
		/// tipAmount on debit or credit card TransArmor transactions
		/// </summary>
		public string getTipAmount()
		{
			return tipAmount;
		}
		/// <summary>
		/// tax amount on debit or credit card TransArmor transactions
		/// </summary>
		public string getTaxAmount()
		{
			return taxAmount;
		}
		/// <summary>
		/// Amount entered for cash back by cardholder @ POS Terminal
		/// </summary>
		public string getCashBackAmount()
		{
			return cashBackAmount;
		}
		/// <summary>
		/// sum of purchase amount, userFeeAmount, cashBackAmount and orTipAmount on debit or credit card TransArmor transactions.
		/// </summary>
		public string getChargeTotal()
		{
			return chargeTotal;
		}
		/// <summary>
		/// the ISO response code. Not currently supported
		/// </summary>
		public string getISOResponseCode()
		{
			return ISOResponseCode;
		}
		/// <summary>
		/// verbiageEnglish on French Canadian Debit
		/// </summary>
		public string getVerbiageEnglish()
		{
			return verbiageEnglish;
		}
		/// <summary>
		/// verbiageFrench on French Canadian Debit
		/// </summary>
		public string getVerbiageFrench()
		{
			return verbiageFrench;
		}
		/// <summary>
		/// indicator to increment posSequenceNumber
		/// </summary>
		public bool getIncrementPosSequenceNumber()
		{
			return incrementPosSequenceNumber;
		}
		/// <summary>
		/// emvData emv data
		/// </summary>
		public string getEmvData()
		{
			return emvData;
		}
		/// <summary>
		/// systemTraceNumber
		/// </summary>
		public string getSystemTraceNumber()
		{
			return systemTraceNumber;
		}
		/// <summary>
		/// networkResponseCode
		/// </summary>
		public string getNetworkResponseCode()
		{
			return networkResponseCode;
		}
		
		//variables
		/// <summary>
		/// indicator to increment posSequenceNumber
		/// </summary>
		private bool incrementPosSequenceNumber;
		/// <summary>
		/// Date and time of the transaction in GMT(Greenwich Mean Time) Format: HHMMDDMMYY
		/// </summary>
		private string remoteTransactionTime = "";
		/// <summary>
		/// orderId required for debit TransArmor transactions
		/// </summary>
		private string orderId = "";
		/// <summary>
		/// batchId required for debit TransArmor transactions
		/// </summary>
		private string batchId = "";
		/// <summary>
		/// state (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions.
		/// </summary>
		private string state = "";
		/// <summary>
		/// messageAuthenticationCode (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions (MAC for MAC encrypted debit transactions in the response). Not currently supported.
		/// </summary>
		private string messageAuthenticationCode = "";
		/// <summary>
		/// messageAuthenticationCodeKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions. Not currently supported.
		/// </summary>
		private string messageAuthenticationCodeKey = "";
		/// <summary>
		/// personalIdentificationNumberKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		private string personalIdentificationNumberKey = "";
		/// <summary>
		/// fieldKey (Used with bank code 000) on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		private string fieldKey = "";
		/// <summary>
		/// moneris specific codes "P" for purchase or "R" for return or "SV" for void
		/// </summary>
		private string chargeType = "";
		/// <summary>
		/// account type on debit transactions: chequing | savings
		/// </summary>
		private string accountType = "";
		/// <summary>
		///  Language settings for terminal: EN | FR
		/// </summary>
		private string language = "";
		/// <summary>
		/// primaryAccountNumber on all debit TransArmor Transactions and returns or refunds against card based transactions in plain text
		/// </summary>
		private string primaryAccountNumber = "";
		/// <summary>
		/// retrievalReferenceNumber on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		private string retrievalReferenceNumber = "";
		/// <summary>
		/// posSequenceNumber moneris usage
		/// </summary>
		private string posSequenceNumber = "";
		/// <summary>
		/// deviceTerminalId should contain the Payment Express ID assigned to Renvitix Terminal
		/// </summary>
		private string deviceTerminalId = "";
		/// <summary>
		/// bankApprovalCode on all debit TransArmor Transactions and returns or refunds against card based transactions : optional
		/// </summary>
		private string bankApprovalCode = "";
		/// <summary>
		/// bankResponseCode on all debit TransArmor Transactions and returns or refunds against card based transactions
		/// </summary>
		private string bankResponseCode = "";
		/// <summary>
		/// transactionConditionCode moneris specific
		/// </summary>
		private string transactionConditionCode = "";
		/// <summary>
		/// userFeeAmount on debit or credit card TransArmor transactions.
		/// </summary>
		private string userFeeAmount = "";
		/// <summary>
		/// tipAmount on debit or credit card TransArmor transactions
		/// </summary>
		private string tipAmount = "";
		/// <summary>
		/// tax amount on debit or credit card TransArmor transactions
		/// </summary>
		private string taxAmount = "";
		/// <summary>
		/// Amount entered for cash back by cardholder @ POS Terminal
		/// </summary>
		private string cashBackAmount = "";
		/// <summary>
		/// sum of purchase amount, userFeeAmount, cashBackAmount and orTipAmount on debit or credit card TransArmor transactions.
		/// </summary>
		private string chargeTotal = "";
		/// <summary>
		/// the ISO response code. Not currently supported
		/// </summary>
		private string ISOResponseCode = "";
		/// <summary>
		/// verbiageFrench on French Canadian Debit
		/// </summary>
		private string verbiageFrench = "";
		/// <summary>
		/// verbiageEnglish on French Canadian Debit
		/// </summary>
		private string verbiageEnglish = "";
		/// <summary>
		/// emvData emv data
		/// </summary>
		private string emvData = "";
		/// <summary>
		/// systemTraceNumber
		/// </summary>
		private string systemTraceNumber = "";
		/// <summary>
		/// networkResponseCode
		/// </summary>
		private string networkResponseCode = "";
    }
}
