namespace Renvitix
{

using System;
using System.Collections;
using System.Text;

/// <summary>
/// An ACHBatchResponse is an object containing get/set methods representing all
/// possible fields in a response from the Renvitix.<p>
/// 
/// Every TransactionController instance has the getTransactionResponse method which
/// is used to send a TransactionResponse object.  The TransactionResponse object
/// instance can be used to query the server response for specific field results.
/// </summary>
public class AchBatchResponse: TransactionResponse
{
	/// <summary>
	/// Batch ID
	/// </summary>
	private String m_batchId = "";

	/// <summary>
	/// Number of Debits in a Batch
	/// </summary>
	private String m_numberOfDebits = "";

	/// <summary>
	/// Total value of debits in a batch
	/// </summary>
	private String m_debitTotal = "";

	/// <summary>
	/// Number of Credits in Batch
	/// </summary>
	private String m_numberOfCredits = "";

	/// <summary>
	/// Total value of credits in a batch
	/// </summary>
	private String m_creditTotal = "";

	/// <summary>
	/// Number of Voids in a Batch
	/// </summary>
	private String m_numberOfVoids = "";

	/// <summary>
	/// Total value of voids in Batch
	/// </summary>
	private String m_voidTotal = "";

	/// <summary>
	/// Number of declines in a Batch
	/// </summary>
	private String m_numberOfDeclines = "";

	/// <summary>
	/// Total value of declines in a batch
	/// </summary>
	private String m_declineTotal = "";


	/// <summary>
	/// State of the batch.
	/// </summary>
	private String m_batchState = "";

	/// <summary>
	/// State of the batchbalanced or out of balance.
	/// </summary>
	private String m_batchBalanceState = "";

	/// <summary>
	/// Indicates Batch Not Yet Balanced
	/// </summary>
	public static readonly String BATCH_NOT_YET_BALANCED = "batch_not_yet_balanced";

	/// <summary>
	/// Indicates batch balanced
	/// </summary>
	public static readonly String BATCH_BALANCED = "batch_balanced";

	/// <summary>
	/// Indicates Batch Out of Balance
	/// </summary>
	public static readonly String BATCH_OUT_OF_BALANCE = "batch_out_of_balance";

	/// <summary>
    /// Indicates the batch is opening
	/// </summary>
	public static readonly String BATCH_OPENING = "batch_opening";

	/// <summary>
	/// Indicates the batch is open
    /// </summary>
	public static readonly String BATCH_OPEN = "batch_open";

	/// <summary>
	/// Indicates the batch is closing
	/// </summary>
	public static readonly String BATCH_CLOSING = "batch_closing";

	/// <summary>
	/// Indicates Batch is closed
	/// </summary>
	public static readonly String BATCH_CLOSED = "batch_closed";



	internal AchBatchResponse(Hashtable hashin): base (hashin)
	{   
		// Codes 5 and 7 carry no batch details, so the batch fields keep their empty-string
		// defaults.
		if (getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR || getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED)
			return;

		// Batch keys are read without a prefix, matching the base constructor called with no
		// prefix.
		String tempString = (String)hashin["batch_id"];
		// Each batch field is optional in the reply; a missing key leaves the empty-string default
		// so the getters never return null.
		if (tempString != null)
			setBatchId(tempString);

		// Counts and totals are kept as the gateway's raw strings; no numeric parsing or
		// validation is done here.
		tempString = (String)hashin["number_of_debits"];
		if (tempString != null)
			setNumberOfDebits(tempString);

		tempString = (String)hashin["debit_total"];
		if (tempString != null)
			setDebitTotal(tempString);

		tempString = (String)hashin["number_of_credits"];
		if (tempString != null)
			setNumberOfCredits(tempString);

		tempString = (String)hashin["credit_total"];
		if (tempString != null)
			setCreditTotal(tempString);

		tempString = (String)hashin["number_of_voids"];
		if (tempString != null)
			setNumberOfVoids(tempString);

		tempString = (String)hashin["void_total"];
		if (tempString != null)
			setVoidTotal(tempString);

		tempString = (String)hashin["number_of_declines"];
		if (tempString != null)
			setNumberOfDeclines(tempString);

		tempString = (String)hashin["decline_total"];
		if (tempString != null)
			setDeclineTotal(tempString);

		// The batch state is expected to be one of the BATCH_OPENING, BATCH_OPEN, BATCH_CLOSING or
		// BATCH_CLOSED values, but any string is stored as received.
		tempString = (String)hashin["batch_state"];
		if (tempString != null)
			setBatchState(tempString);

		// The balance state is expected to match BATCH_NOT_YET_BALANCED, BATCH_BALANCED or
		// BATCH_OUT_OF_BALANCE, though it is not checked.
		tempString = (String)hashin["batch_balance_state"];
		if (tempString != null)
			setBatchBalanceState(tempString);

	}

	/// <summary>
	/// For internal debugging use only
	/// </summary>
	internal String getResponseString()
	{
		StringBuilder sb = new StringBuilder();
		// Base fields come first, then the batch fields in the same order as parsed.
		sb.Append(base.getResponseString());

		// Replace is safe to call here because the setters never store null, so every getter
		// returns at least an empty string.
		sb.Append("batch_id=" + getBatchId().Replace('\n', ' ') + "\n");
		sb.Append("number_of_debits=" + getNumberOfDebits().Replace('\n', ' ') + "\n" );
		sb.Append("debit_total=" + getDebitTotal().Replace('\n', ' ') + "\n");
		sb.Append("number_of_credits=" + getNumberOfCredits().Replace('\n', ' ') + "\n");
		sb.Append("credit_total=" + getCreditTotal().Replace('\n', ' ') + "\n");
		sb.Append("number_of_voids=" + getNumberOfVoids().Replace('\n', ' ') + "\n");
		sb.Append("void_total=" + getVoidTotal().Replace('\n', ' ') + "\n");
		sb.Append("number_of_declines=" + getNumberOfDeclines().Replace('\n', ' ') + "\n");
		sb.Append("decline_total=" + getDeclineTotal().Replace('\n', ' ') + "\n");
		sb.Append("batch_state=" + getBatchState().Replace('\n', ' ') + "\n");
		sb.Append("batch_balance_state=" + getBatchBalanceState().Replace('\n', ' ') + "\n");

		return sb.ToString();
	}

	/// <summary>
	/// Gets the batch ID.
	/// </summary>
	public String getBatchId()
	{
		return m_batchId;
	}

	/// <summary>
	/// Sets the batch ID; null is ignored.
	/// </summary>
	public void setBatchId(String batchId) 
	{
		// Ignoring null keeps the field non-null, which the debug output relies on.
		if (batchId == null)
			return;

		m_batchId=batchId;
	}

	/// <summary>
	/// Gets the state of the batch.
	/// </summary>
	public String getBatchState()
	{
		return m_batchState;
	}

	/// <summary>
	/// Sets the state of the batch; null is ignored.
	/// </summary>
	public void setBatchState(String batchState) 
	{
		if (batchState == null)
			return;

		m_batchState = batchState;
	}

	/// <summary>
	/// Gets the balance state of the batch.
	/// </summary>
	public String getBatchBalanceState()
	{
		return m_batchBalanceState;
	}

	/// <summary>
	/// Sets the balance state of the batch; null is ignored.
	/// </summary>
	public void setBatchBalanceState(String batchBalanceState) 
	{
		if (batchBalanceState == null)
			return;

		m_batchBalanceState = batchBalanceState;
	}

	/// <summary>
	/// Returns the total debit amount for the batch
	/// </summary>
	public String getDebitTotal()
	{
		return m_debitTotal;
	}

	/// <summary>
	/// Sets the total debit amount for the batch; null is ignored.
	/// </summary>
	public void setDebitTotal(String debitTotal) 
	{
		if (debitTotal == null)
			return;

		m_debitTotal = debitTotal;
	}

	/// <summary>
	/// Returns the total credit amount for the batch
	/// </summary>
	public String getCreditTotal()
	{
		return m_creditTotal;
	}

	/// <summary>
	/// Sets the total credit amount for the batch; null is ignored so the empty default stays.
	/// </summary>
	public void setCreditTotal(String creditTotal) 
	{
		if (creditTotal == null)
			return;

		m_creditTotal = creditTotal;
	}

	/// <summary>
	/// Gets the number of voids in the batch.
	/// </summary>
	public String getNumberOfVoids()
	{
		return m_numberOfVoids;
	}

	/// <summary>
	/// Sets the number of voids in the batch; null is ignored.
	/// </summary>
	public void setNumberOfVoids(String numberOfVoids) 
	{
		if (numberOfVoids == null)
			return;

		m_numberOfVoids = numberOfVoids;
	}
       
	/// <summary>
	/// Gets the total value of voids in the batch.
	/// </summary>
	public String getVoidTotal()
	{
		return m_voidTotal;
	}

	/// <summary>
	/// Sets the total value of voids in the batch; null is ignored.
	/// </summary>
	public void setVoidTotal(String voidTotal) 
	{
		if (voidTotal == null)
			return;

		m_voidTotal = voidTotal;
	}

	/// <summary>
	/// Gets the number of declines in the batch.
	/// </summary>
	public String getNumberOfDeclines()
	{
		return m_numberOfDeclines;
	}

	/// <summary>
	/// Sets the number of declines in the batch; null is ignored.
	/// </summary>
	public void setNumberOfDeclines(String numberOfDeclines) 
	{
		if (numberOfDeclines == null)
			return;

		m_numberOfDeclines = numberOfDeclines;
	}

	/// <summary>
	/// Gets the total value of declines in the batch.
	/// </summary>
	public String getDeclineTotal()
	{
		return m_declineTotal;
	}

	/// <summary>
	/// Sets the total value of declines in the batch; null is ignored.
	/// </summary>
	public void setDeclineTotal(String declineTotal) 
	{
		if (declineTotal == null)
			return;

		m_declineTotal = declineTotal;
	}

	/// <summary>
	/// Gets the number of credits in the batch.
	/// </summary>
	public String getNumberOfCredits()
	{
		return m_numberOfCredits;
	}

	/// <summary>
	/// Sets the number of credits in the batch; null is ignored.
	/// </summary>
	public void setNumberOfCredits(String numberOfCredits) 
	{
		if (numberOfCredits == null)
			return;

		m_numberOfCredits = numberOfCredits;
	}
	
	/// <summary>
	/// Gets the number of debits in the batch.
	/// </summary>
	public String getNumberOfDebits()
	{
		return m_numberOfDebits;
	}

	/// <summary>
	/// Sets the number of debits in the batch; null is ignored.
	/// </summary>
	public void setNumberOfDebits(String numberOfDebits) 
	{
		if (numberOfDebits == null)
			return;

		m_numberOfDebits = numberOfDebits;
	}

}   // end class AchBatchResponse

}  // namespace Renvitix
