namespace Renvitix
{

using System;
using System.Collections;
using System.Text;
using System.Web;

/// <summary>
/// A TransactionRequest is an object containing method properties representing all
/// allowable fields and data for a transaction request. <p>
/// 
/// There are three major steps to building a valid transaction Request: 
/// 
/// 1) Assign values to the global and specific request field set mehods as appropriate
///    for Transaction.  Check the documentation for required and optional request fields
///    for each transaction type.
/// 
/// 2) Assign values to the desired HTML form field names.
/// 
/// 3) Use a TransactionController method to process the TransactionRequest object.  The
///    TransactionController returns a TransactionResponse object.
/// </summary>
public abstract class TransactionRequest
{
	/// <summary>
	/// Encoding used to URL-encode the values of the POST string
	/// </summary>
	internal static System.Text.Encoding encoding8859;
	
	/// <summary>
	/// Separates the parameters of the POST string
	/// </summary>
	internal static readonly String paramSeparator = "&";
	
	/// <summary>
    /// Cardrige type field used internally in post
	/// </summary>
	private String m_cartridgeType = "";

	/// <summary>
	/// The protocol specifies that additional fields can be configured
	///  by the merchant for their own use
	/// </summary>
	internal Hashtable additionalFields; 


	// Constructor
	protected TransactionRequest() {}
	
	/// <summary>
	/// Runs once before first use, so every request shares one encoding for URL-encoding POST
	/// values.
	/// </summary>
	static TransactionRequest() 
	{
		try
		{
			// ISO-8859-1 is tried first; where the platform lacks it, Windows-1252 is used
			// instead, which encodes the same characters in most of the printable range.
			encoding8859 = System.Text.Encoding.GetEncoding("ISO-8859-1");
		}
		catch (PlatformNotSupportedException)  
		{
			encoding8859 = System.Text.Encoding.GetEncoding("Windows-1252");
		}
	}	

	/// <summary>
	/// AdditionalField is used to collect additional merchant-defined fields.
	/// </summary>
	public void setAdditionalField(AdditionalField additionalField)
	{
		// The table is created lazily, so getAdditionalFields returns null until a field has been
		// added.
		if (additionalFields == null) 
		{
			additionalFields = new Hashtable();
		}
		// Fields are kept under their names, so a name can be used once and getAdditionalField
		// finds it.
		if (additionalFields.Contains(additionalField.getName()))
		{
			throw new TransactionProtocolException("Invalid request field: additional field name already used.", ResponseCodes.INVALID_REQUEST_FIELD);
		}
		additionalFields.Add(additionalField.getName(), additionalField);
	}
	
	/// <summary>
	/// AdditionalFields is used to collect additional merchant-defined fields.
	/// </summary>
	public void setAdditionalFields(Hashtable additionalFields)
	{
        
		// A null or empty table is rejected with code 3 rather than treated as "no fields".
		if (additionalFields == null || additionalFields.Count < 1)
		{
			throw new TransactionProtocolException("Invalid request field: invalid additional fields.", ResponseCodes.INVALID_REQUEST_FIELD);
		}
		
		// Only the values are read; keys of the caller's table are ignored, and each value passes
		// through setAdditionalField one at a time.
		for (IDictionaryEnumerator myenum=additionalFields.GetEnumerator(); myenum.MoveNext();)
		{
			Object value = myenum.Value;
            
			// A non-AdditionalField value throws partway through, leaving any earlier values
			// already added.
			if (!(value is AdditionalField))
				throw new TransactionProtocolException("Invalid request field:  additional field not properly specified.", ResponseCodes.INVALID_REQUEST_FIELD);
			setAdditionalField((AdditionalField)value);
		}
	}

	/// <summary>
	/// Returns the AdditionalField with name "name"
	/// </summary>
	public AdditionalField getAdditionalField(String name)
	{
		// No fields have ever been set, so there is nothing to look up.
		if (additionalFields == null)
		{
			return null;
		}

		try 
		{
			// Hashtable returns null for a missing key, so an unknown name yields null; a stored
			// value of another type throws InvalidCastException, which this catch does not handle.
			return (AdditionalField) additionalFields[name];
		} 
		catch(TransactionProtocolException)
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the additionalFields Hashtable
	/// </summary>
	public Hashtable getAdditionalFields()
	{
		return additionalFields;
	}
	
	/// <summary>
	/// Constructs the POST string sent to the Renvitix.
	/// </summary>
	internal virtual String getPostString()
	{
		// The fixed header fields always come first, each followed by "&", so the string ends with
		// a separator before any additional fields.
		StringBuilder sb = new StringBuilder();
		sb.Append("version_id=");
		sb.Append(HttpUtility.UrlEncode(PlugInfo.VersionID, encoding8859));
		sb.Append(paramSeparator);
		sb.Append("protocol_version=");
		sb.Append(HttpUtility.UrlEncode(PlugInfo.ProtocolVersion, encoding8859));
		sb.Append(paramSeparator);
		sb.Append("cartridge_type=");
		sb.Append(HttpUtility.UrlEncode(getCartridgeType(), encoding8859));
		sb.Append(paramSeparator);
		// Additional fields are appended via their ToString, in Hashtable order, which is not
		// insertion order.
		if (additionalFields != null  && additionalFields.Count > 0) 
		{
			for (IDictionaryEnumerator myenum=additionalFields.GetEnumerator(); myenum.MoveNext();)
			{
				sb.Append((AdditionalField)myenum.Value);
			}
		}

		return sb.ToString();
	}


	/// <summary>
	/// for TransactionController use only
	/// </summary>
	public String CartridgeType 
	{    
		get 
		{
			return getCartridgeType();
		}
		set 
		{
			setCartridgeType(value);
		}
	}
    
	public String getCartridgeType()
	{
		return m_cartridgeType;
	}

	public void setCartridgeType(String cartridgeType)
	{
		// Null is stored as empty so getPostString never URL-encodes a null cartridge type.
		if (cartridgeType == null)
		{
			m_cartridgeType = "";
		} 
		else
		{
			m_cartridgeType = cartridgeType;
		}
	}

	/// <summary>
	/// Each concrete request supplies the response type that parses the gateway reply for it.
	/// </summary>
	internal abstract TransactionResponse getTransResponseObject(Hashtable hashin);

	/// <summary>
	/// Default timeout
	/// </summary>
	public virtual int DefaultTimeout
	{
		get 
		{
			// 270000 ms = 270 s = 4.5 minutes; subclasses may override.
			return 270000; // 4.5 minutes
		}
	}


}   // end class TransactionRequest

}  // namespace Renvitix
