using System;
using System.Collections;

namespace Renvitix 
{
	
	/// <summary>
	/// Request used to make ach batch transactions.
	/// This class is inherited from TransactionRequest
	/// </summary>
	public class AchBatchRequest : TransactionRequest
	{
		/// <summary>
		/// Overridden so replies to this request are wrapped as an AchBatchResponse.
		/// </summary>
		internal override TransactionResponse getTransResponseObject(Hashtable hashin)
		{
			return new AchBatchResponse(hashin);
		}

		/// <summary>
		/// This method returns the batch Id.
		/// </summary>
        /// <returns>
		/// the batch id string or "" if not set.
		/// </returns>
		public System.String getBatchId()
		{
			return m_batchId;
		}
		
		/// <summary>
		/// This method returns the string that specifies the action being used.
		/// </summary>
		/// <returns>
		/// string variable that represents the type of action performed by
		/// the batch call. Currently two actions are supported: settle and totals.
		/// validity upon insertion checked with setAction.
		/// </returns>
		public System.String getAction()
		{
			return m_action;
		}
		
		
		///
		/// <summary>
		/// This method sets the batch id.
		/// </summary>
		/// <param name="batchId">
		/// string describing a valid id for the Gateway batch
		/// </param>
		/// <seealso cref="getBatchId()">
		///
		public void  setBatchId(System.String batchId)
		{
			
			// A null id is ignored and the previous value, initially "", is kept, so the post
			// string never encodes null.
			if (batchId == null)
			{
				return ;
			}
			m_batchId = batchId;
		}
		
		/// <summary>
		/// This method is used to set the action.
		/// </summary>
		/// <param name="action">
		/// string that denotes which action is to be performed, possible values
		/// are:
		/// </param>
        /// <remarks>
		/// SETTLE     -> settle the batch with the given batch_id
		/// TOTALS     -> returns the batch total for the given batch_id
        /// </remarks>
		/// <seealso cref="getAction()">
		/// 
		public static readonly System.String SETTLE_ACTION = "SETTLE";
		public static readonly System.String TOTALS_ACTION = "TOTALS";
		public void  setAction(System.String action)
		{
			// Equals here is ordinal and case-sensitive, so "settle" is rejected, and a null
			// action fails both checks and throws rather than clearing the field.
			if (!SETTLE_ACTION.Equals(action) && !TOTALS_ACTION.Equals(action))
				throw new TransactionProtocolException("Invalid request field: action is not one of the specified actions.", ResponseCodes.INVALID_REQUEST_FIELD);
			m_action = action;
		}
		
		/// <summary>
		/// This method converts the stored values into a string used by the HTTP POST transaction
		/// Will only be returned when the current transaction is an ach batch
		/// </summary>
		/// <returns>
		/// the query string used by the http post transaction
		/// </returns>
		internal override System.String getPostString()
		{			
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();			
			
			// Base fields come first, then the batch fields in a fixed order: transaction_type,
			// action, batch_id.
			tempStr.Append(base.getPostString());
			
			
			tempStr.Append("transaction_type=" + "ACH_BATCH");
			
			tempStr.Append(TransactionRequest.paramSeparator);
			tempStr.Append("action=");
			// If setAction was never called, action is still "" and is posted empty; the value is
			// checked only in setAction.
			tempStr.Append(HttpUtility.UrlEncode(getAction()));

			tempStr.Append(TransactionRequest.paramSeparator);
			tempStr.Append("batch_id=");
			tempStr.Append(HttpUtility.UrlEncode(getBatchId()));		
			
			return tempStr.ToString();
		}	
		
		/// <summary>
        /// Gets the default number of milliseconds that an ach batch request will time out after if not set by the user.
		/// </summary>
		/// <returns>
		/// int with number of milliseconds before the HTTP POST transaction times out
		/// </returns>
		public override int DefaultTimeout
		{
			get
			{
				// 600000 ms is ten minutes (600000 / 1000 / 60).
				return 600000;
			}
		}
		
		/// <summary>
		/// string representing the batch_id for the batch intersted in
		/// </summary>
		private System.String m_batchId = "";

        /// <summary>
        /// the action for the batch request.
        /// </summary>
		private System.String m_action = "";				
	}	
}
