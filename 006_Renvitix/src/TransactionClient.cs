using System;
using System.Collections;
using System.IO;
using System.Net;

namespace Renvitix
{
	/// <summary>
	/// The client to perform the transactions.
	/// </summary>
	public class TransactionClient
	{
		/// <summary>
		/// These proxy settings are static, so they apply to every transaction in the process until
		/// set again.
		/// </summary>
		private static string proxyHost;
		private static int    proxyPort;
		private static string proxyUserName;
		private static string proxyPassword;

		internal static string GetUrl(ConnectionType connectionType, string host, int port, string path)
		{
            // Any connection type other than HTTP gives https.
            var protocol = connectionType == ConnectionType.HTTP ? "http" : "https";
            return protocol + "://" + host + ":" + port + path;
		}

        /// <summary>
        /// Sets the host name and port number of the proxy host.
        /// </summary>
        public static void setProxy(String host, int port)
        {
            setProxy(host, port, null, null);
        }

        /// <summary>
        /// Sets the host name, port number, username and password for the proxy host.
        /// </summary>
        public static void setProxy(String host, int port, String username, String password)
        {
            proxyHost = host;
            proxyPort = port;
            proxyUserName = username;
            proxyPassword = password;
        }

        /// <summary>
        /// Send, receive and process the transaction with the specified default timeout.
        /// Override the default timeout of the reqired request object to adjust the timeout.
        /// </summary>
        /// <param name="transReq">TransactionRequest derived object.</param>
        /// <returns>TransactionResponse derived object.</returns>
        public static TransactionResponse doTransaction(TransactionRequest transReq, String accountToken)
        {
            return doTransaction(transReq, accountToken, transReq.DefaultTimeout);
        }

        /// <summary>
        /// Send, receive and process the transaction with the specified timeout in milliseconds.
        /// </summary>
        /// <param name="transReq">TransactionRequest derived object.</param>
        /// <param name="accountToken">Account token</param>
        /// <param name="timeout">Timeout in milliseconds.
        /// The timeout must be between 5000 and 600000 milliseconds.
        /// </param>
        /// <returns>TransactionResponse derived object.</returns>
        public static TransactionResponse doTransaction(TransactionRequest transReq, String accountToken, int timeout)
        {
            // Gift card requests in pre-integration mode go to the mock before the range checks,
            // so their timeout is never rejected here.
            if (Configuration.PreIntegration == true)
            {
                if (transReq is GiftCardRequest)
                {
                    return MockTransactionClient.doTransaction(transReq, accountToken, timeout);
                }
            }

            // Range faults use code 3 and connection or parsing faults use code 5.
            if (timeout < 5000)
            { throw new TransactionProtocolException("Timeout value of " + timeout + "ms does not meet " + 5000 + "ms minimum.", 3); }

            if (timeout > 600000)
            {
                throw new TransactionProtocolException("Timeout value of " + timeout + "ms exceeds the " + 600000 + "ms maximum.", 3);
            }

            Hashtable responseFetched = null;
            try
            {
                string postString = GetPostString (transReq, accountToken);

                var httpRequest = HttpRequestFactory.CreateInstance(Configuration.ConnectionType, Configuration.Host, Configuration.Port, Configuration.Path, UseProxy());
                httpRequest.SetProxy(proxyHost, proxyPort, proxyUserName, proxyPassword);
                var response = httpRequest.Post(timeout, postString);
                responseFetched = ConvertToNameValuePair(response);
            }
            catch (WebException e)
            {
                throw new TransactionProtocolException("Error in connecting to Transaction Server: " + e.ToString(), ResponseCodes.TRANSACTION_SERVER_ERROR, e);
            }
            catch (Exception e)
            {
                throw new TransactionProtocolException("General Exception while connecting to Transaction Server: " + e.ToString(), ResponseCodes.TRANSACTION_SERVER_ERROR, e);
            }

            // responseFetched is never null here, because every failure in the try block rethrows.
            return transReq.getTransResponseObject(responseFetched);
        }

        /// <summary>
        /// Tells whether to use proxy.
        /// </summary>
        /// <returns> true or false </returns>
        private static bool UseProxy()
        {
            // A null or empty host means no proxy.
            return ((false == String.Equals(proxyHost, null)) &&
                (false == String.Equals(proxyHost, String.Empty)));
        }

        /// <summary>
        /// Converts the response string into Name-Value Pairs.
        /// </summary>
        /// <returns> Hashtable</returns>
		private static Hashtable ConvertToNameValuePair(string response)
		{
			Hashtable nameValuePairs = null;
			StringReader reader = new StringReader(response);
			nameValuePairs = new Hashtable();

			string line = null;

			while ((line = reader.ReadLine()) != null)
			{
				// A line with no "=" makes IndexOf return -1 and Substring throw; that throw is
				// inside the caller's try, so it surfaces as a TransactionProtocolException with
				// code 5.
				int pos = line.IndexOf("=");
				string name = line.Substring(0, pos);
				// Everything after the first "=" is the value, so "a=b=c" gives name "a" and value
				// "b=c".
				string value = line.Substring(pos + 1, (line.Length - pos - 1));
				if (!value.Equals(""))
				{
					// Hashtable.Add throws on a repeated name, so a reply that repeats a field
					// also ends as a code 5 exception. Fields with empty values are left out.
					nameValuePairs.Add(name, value);
				}
			}

			reader.Close();
			return nameValuePairs;
		}

        private static string GetPostString(TransactionRequest transReq, string accountToken)
        {
    	    // With token "T" and request string "x=1", this gives "account_token=T&x=1".
    	    return "account_token=" + accountToken + "&" + transReq.getPostString();
        }
	}
}
