namespace Renvitix
{

using System;
using System.Collections;
using System.Text;


/// <summary>
/// A TransactionResponse is an object containing get/set methods representing all
/// possible fields in a response from the Renvitix.<p>
/// 
/// Every TransactionController instance has the getTransactionResponse method which
/// is used to send a TransactionResponse object.  The TransactionResponse object
/// instance can be used to query the server response for specific field results.
/// </summary>
public class TransactionResponse
{
	/// <summary>
	/// Code of a request field fault, as the request classes throw it (3).
	/// </summary>
	public const int RESPONSE_CODE_FATAL_ERROR = 3;

	//------Instance Variables-------//

	// required fields

	private int responseCode;
	private int secondaryResponseCode;
	private String responseCodeText;
	private DateTime timeStamp;
	private bool retryRecommended;


	/// <summary>
	/// Take responses from the gateway and put them in the proper String member fields
	/// </summary>
	internal TransactionResponse(Hashtable hashin): this(hashin, "") {}

	/// <summary>
	/// Take responses from the gateway and put them in the proper String member fields
	/// this version includes a prefix field that is used with the batch id.
	/// </summary>
	internal TransactionResponse(Hashtable hashin, String prefix)
	{
		// A null table leaves every field at its default: code 0, null text, DateTime.MinValue,
		// retry false.
		if (hashin == null)
		{
			return;
		}
		// Null prefix is treated as no prefix; batch replies pass a prefix so the same keys can be
		// read per batch.
		if (prefix == null)
		{
			prefix = "";
		}
		try 
		{
		    // Convert.ToInt32 of a null string gives 0, so a missing response code yields 0
		    // instead of throwing; only a malformed value reaches the catch.
		    responseCode = Convert.ToInt32((String)hashin[prefix + "response_code"]);
		} 
		catch(Exception) 
		{
			throw new TransactionProtocolException("Invalid response field: response code is not one of the specified response codes.", ResponseCodes.INVALID_RESPONSE_FIELD);
		}

		responseCodeText = (String) hashin[prefix + "response_code_text"];

		try
		{
		    // The secondary code is optional; when absent it stays 0.
		    if (((String) hashin[prefix + "secondary_response_code"]) != null)
		    {
				secondaryResponseCode = Convert.ToInt32((String)hashin[prefix + "secondary_response_code"]);
		    }
		}
		catch (Exception)
		{
			throw new TransactionProtocolException("Invalid response field: response code is not one of the specified response codes.", ResponseCodes.INVALID_RESPONSE_FIELD);
		}

		try
		{
		    // The gateway time stamp is milliseconds since the Unix epoch; for example "1000"
		    // gives 00:00:01 on 1 January 1970, then converted to local time.
		    DateTime epoch = Convert.ToDateTime("01/01/1970 00:00:00");
		    // A null time stamp converts to 0 ms, i.e. the epoch itself; a non-numeric one raises
		    // FormatException, which the InvalidCastException catch does not cover.
		    DateTime stamp = epoch.AddMilliseconds(Convert.ToDouble((String) hashin[prefix + "time_stamp"]));

		    // Convert to local time by default
		    timeStamp = stamp.ToLocalTime();
		}
		catch (InvalidCastException)
		{
			throw new TransactionProtocolException("Invalid response field: time stamp.", ResponseCodes.INVALID_RESPONSE_FIELD);
		}

		// The flag must be exactly "true" or "false"; any other value throws, and a missing one
		// raises NullReferenceException at Equals.
		String flagstring = (String) hashin[prefix + "retry_recommended"];
		if (flagstring.Equals("true"))
		{
			retryRecommended = true;
		}
		else if (flagstring.Equals("false"))
		{
			retryRecommended = false;
		}
		else
		{
			throw new TransactionProtocolException("Invalid response field: retry flag.", ResponseCodes.INVALID_RESPONSE_FIELD);
		}
	}

	/// <summary>
	/// Used to construct a response locally only
	/// </summary>
	internal TransactionResponse(int responseCode, String responseCodeText, DateTime timeStamp, bool retryRecommended)
	{
		// Local responses need a positive code and non-null text; the secondary code stays 0.
		if (responseCode < 1 || responseCodeText == null)
		{
			throw new ArgumentOutOfRangeException("invalid parameters passed to TransactionResponse constructor");
		}
		this.responseCode = responseCode;
		this.responseCodeText = responseCodeText;
		this.timeStamp = timeStamp;
		this.retryRecommended = retryRecommended;
	}


	// get methods
	public int getResponseCode()
	{
		return responseCode;
	}
	
	public int getSecondaryResponseCode()
	{
		return secondaryResponseCode;
	}
	
	public String getResponseCodeText()
	{
		return responseCodeText;
	}
	
	public DateTime getTimeStamp()
	{
		return timeStamp;
	}
	
	public bool getRetryRecommended()
	{
		return retryRecommended;
	}
	
	/// <summary>
    /// For internal debugging use only
    /// </summary>
	internal String getResponseString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("response_code=" + responseCode.ToString() + "\n");
		// Newlines in the text are flattened so each field stays on one line of the debug output.
		sb.Append("response_code_text=" + responseCodeText.Replace('\n', ' ') + "\n");
		sb.Append("secondary_response_code=" + secondaryResponseCode.ToString() + "\n");
		// The time stamp is shown in UTC even though it is held as local time.
		sb.Append("time_stamp=" + timeStamp.ToUniversalTime().ToString() + "\n");
		if (retryRecommended)
		{
			sb.Append("retry_recommended=true\n");
		}
		else
		{
			sb.Append("retry_recommended=false\n");
		}

		return sb.ToString();

	}

}   // end class TransactionResponse

}  // namespace Renvitix
