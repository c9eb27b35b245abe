/*
 * Produces canned gift card responses in-process, with no network call. doTransaction hands a
 * GiftCardRequest to mockGiftCardResponse, which rejects an empty account token or charge type and
 * then picks one handler per charge type by comparing ChargeType with the GiftCardRequest
 * constants. Every handler starts from initResponseFields, where the request's purchase order
 * number selects the response code the test wants back. Only scenario "1" reaches field validation
 * in checkRequestFields and, in most handlers, one of the two card-source checks. Each failed
 * check overwrites the code and text, marks the transaction FAILED, and skips later steps through
 * the shared success flag. The static m_balance is the only state kept between calls, so the order
 * of requests in a test run changes what activate, issue and reverse report.
 */
using System;

namespace Renvitix
{
    /**
	 * MockTransactionClient contains internal methods that mock transaction requests
	 * and responses for testing of non-card gift programs and virtual gift card
	 * issue only. It will be used by TransactionClient for testing against a known
	 * set of inputs and corresponding outputs to ensure prod certification success
	 * for these programs.
	 * 
	 * This internal class should never be distributed.
	 * 
	 */
    public class MockTransactionClient
    {
        /// <summary>
        /// Names the request properties checkRequestFields can test. Every value has a case in the
        /// required-field switch. The prohibited-field switch has cases only for PIN, PAN,
        /// CHARGE_TOTAL, TRACK1 and TRACK2, so any other value in a prohibited list is passed over.
        /// Among the handlers here, the required lists use only CHARGE_TOTAL, TRANSACTION_ID,
        /// DEVICE_TERMINAL_ID and PAN.
        /// </summary>
        private enum Request_Fields {
        PREVIOUS_CHARGE_TYPE, CHARGE_TOTAL, TRANSACTION_ID, TRACK1, TRACK2, PAN, DEVICE_TERMINAL_ID, ORDER_ID, PURCHASE_ORDER_NUM, PIN};
	
		/// <summary>
		/// Card balance shared by every call in the process, starting at 0.0. doActivate sets it to
		/// 50 or to a number parsed from OrderId, and doIssue sets it from ChargeTotal. doActivate,
		/// doIssue and doReverse write it into approved_amount or remaining_balance. Because it is
		/// static, a reverse reports whatever the most recent successful activate or issue left
		/// behind, so tests that rely on it must send those requests first.
		/// </summary>
		internal static double m_balance = 0.0D;
	
		/// <summary>
		/// Walks requiredFields in order and fails on the first one whose request value is empty.
		/// It then walks prohibitedFields and fails on the first one that carries a value. A
		/// request that is missing one field and also carries a banned one therefore reports only
		/// the missing field. A missing field gives response code 2 naming that field, and a banned
		/// field gives code 100 DECLINED. Either way the state becomes FAILED, retry is
		/// recommended, and the method returns false at once. It returns true and leaves
		/// errorResponse untouched when every check passes, including when both arrays are empty.
		/// </summary>
		private static bool checkRequestFields(GiftCardRequest giftCardRequest, Request_Fields[] requiredFields,
				Request_Fields[] prohibitedFields, ref PPIHash errorResponse) {
			bool success = true;
			
			for (int i = 0; i < requiredFields.Length; i++) {
				// Each case reads the request property matching the enum value. Only emptiness is
				// tested; the content is not validated.
				switch (requiredFields[i]) {
				case Request_Fields.PREVIOUS_CHARGE_TYPE:
					if (giftCardRequest.PreviousChargeType.Length == 0) {
						success = false;
						// Replace is used on keys that initResponseFields has already put in the
						// response. transaction_state is added with Add because nothing before
						// this point sets it.
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field PREVIOUS_CHARGE_TYPE");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			// Returning here leaves the remaining required fields unchecked, so the
	        			// caller sees only the first gap, in the order its array lists the fields.
	        			return success;
					}
					break;
				case Request_Fields.CHARGE_TOTAL:
					if (giftCardRequest.ChargeTotal.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field CHARGE_TOTAL");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.TRANSACTION_ID:
					if (giftCardRequest.TransactionId.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field TRANSACTION_ID");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.TRACK1:
					if (giftCardRequest.Track1.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field TRACK1");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.TRACK2:
					if (giftCardRequest.Track2.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field TRACK2");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.PAN:
					if (giftCardRequest.Pan.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field PAN");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.DEVICE_TERMINAL_ID:
					if (giftCardRequest.DeviceTerminalId.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field DEVICE_TERMINAL_ID");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.ORDER_ID:
					if (giftCardRequest.OrderId.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field ORDER_ID");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.PURCHASE_ORDER_NUM:
					if (giftCardRequest.PurchaseOrderNumber.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field PURCHASE_ORDER_NUM");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.PIN:
					if (giftCardRequest.PersonalIdentificationNumber.Length == 0) {
						success = false;
						errorResponse.Replace("response_code", "2");
						errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field PIN");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				}
			}
			
			// Runs only after every required field is present. Its decline uses code 100 rather
			// than the missing-field code 2.
			for (int i = 0; i < prohibitedFields.Length; i++) {
				switch (prohibitedFields[i]) {
				case Request_Fields.PIN:
					if (giftCardRequest.PersonalIdentificationNumber.Length > 0) {
						success = false;
						errorResponse.Replace("response_code", "100");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED PIN NOT ALLOWED");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.PAN:
					if (giftCardRequest.Pan.Length > 0) {
						success = false;
						errorResponse.Replace("response_code", "100");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED PAN NOT ALLOWED");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.CHARGE_TOTAL:
					if (giftCardRequest.ChargeTotal.Length > 0) {
						success = false;
						errorResponse.Replace("response_code", "100");
						errorResponse.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED CHARGE_TOTAL NOT ALLOWED");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.TRACK1:
					if (giftCardRequest.Track1.Length > 0) {
						success = false;
						errorResponse.Replace("response_code", "100");
	            		errorResponse.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED TRACK1 NOT ALLOWED");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				case Request_Fields.TRACK2:
					if (giftCardRequest.Track2.Length > 0) {
						success = false;
						errorResponse.Replace("response_code", "100");
						errorResponse.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED TRACK2 NOT ALLOWED");
	        			errorResponse.Add("transaction_state", "FAILED");
						errorResponse.Replace("retry_recommended", "true");
	        			return success;
					}
					break;
				}
			}
			return success;
		}
	
		/// <summary>
		/// Requires exactly one card source among Track1, Track2 and Pan, plus a PIN whenever Pan
		/// is used alone. Pan plus PIN with both tracks empty counts 1 and passes. Pan without PIN
		/// counts 1 and fails with PAN AND PIN REQUIRED. Track2 plus Pan counts 2 and fails with
		/// ONLY 1 allowed. Nothing at all counts 0 and fails as required. Every failure writes code
		/// 100 and FAILED and returns false.
		/// </summary>
		private static bool checkPANPINTrack1Track2(GiftCardRequest giftCardRequest, ref PPIHash response) {
			bool success = true;
			int count = 0;
			if (giftCardRequest.Track1.Length > 0) { 
				count++;
			}
			if (giftCardRequest.Track2.Length > 0) { 
				count++;
			}
			if (giftCardRequest.Pan.Length > 0) {
				count++;
				// count is 1 here only when neither track was set, so the PIN rule applies only to
				// Pan used alone. When a track is also present, the count > 1 branch below reports
				// the conflict instead.
				if (count == 1 && giftCardRequest.PersonalIdentificationNumber.Length == 0) {
					success = false;
					response.Replace("response_code", "100");
	            	response.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED PAN AND PIN REQUIRED");
	        		response.Add("transaction_state", "FAILED");
					response.Replace("retry_recommended", "true");
				}
			} 
			// Runs even after the PIN failure above. With count at 1 neither branch fires, so that
			// earlier message stands.
			if (count > 1) {
				success = false;
				response.Replace("response_code", "100");
	            response.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED ONLY 1 of PAN, TRACK1 OR TRACK2 ALLOWED");
	        	response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			} else if (count == 0) {
				success = false;
				response.Replace("response_code", "100");
	            response.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED 1 of PAN, TRACK1 OR TRACK2 IS REQUIRED");
	        	response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			}
			return success;
		}
	
		/// <summary>
		/// Requires exactly one of Track1 and Track2 and ignores Pan and PIN. Its callers here also
		/// list PAN and PIN as prohibited in checkRequestFields, so between the two checks the card
		/// must come from a single track. Both tracks set, or neither, gives code 100 and FAILED.
		/// </summary>
		private static bool checkTrack1Track2(GiftCardRequest giftCardRequest, ref PPIHash response) {
			bool success = true;
			int count = 0;
			if (giftCardRequest.Track1.Length > 0) { 
				count++;
			}
			if (giftCardRequest.Track2.Length > 0) { 
				count++;
			}
			if (count == 2) {
				success = false;
				response.Replace("response_code", "100");
	            response.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED ONLY 1 of TRACK1 OR TRACK2 ALLOWED");
	        	response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			} else if (count == 0) {
				success = false;
				response.Replace("response_code", "100");
	            response.Replace("response_code_text", "Pre-Integration - TRANSACTION DECLINED 1 of TRACK1 OR TRACK2 IS REQUIRED");
	        	response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			}
			return success;
		}
	
		/// <summary>
		/// Only GiftCardRequest is simulated; any other TransactionRequest raises a plain
		/// Exception. The account token and timeout are handed on unchanged.
		/// </summary>
		internal static TransactionResponse doTransaction(TransactionRequest transReq, String accountToken, int timeOut) {
			if (transReq is GiftCardRequest) {
				return mockGiftCardResponse((GiftCardRequest)transReq, accountToken, timeOut);
			}
			throw new System.Exception("The method or operation is not implemented.");
		}
	
		/// <summary>
		/// Turns the request's PurchaseOrderNumber into the scenario a test wants back. It builds a
		/// fresh response holding that code, its text with a Pre-Integration prefix, a secondary
		/// code, retry false, a time stamp of 0 and the request's Pan. Every handler calls it first
		/// and runs its own checks only when success comes back true. A test therefore selects a
		/// failure code simply by putting that code in the purchase order number.
		/// </summary>
		private static PPIHash initResponseFields(GiftCardRequest giftCardRequest, ref bool success) {
			string responseCode=null;
			string responseCodeText=null;
			string secondaryResponseCode=null;
			// Cleared first so that every case except "1" reports failure to the caller, even when
			// the caller passes it in holding true.
			success=false;
			switch(giftCardRequest.PurchaseOrderNumber) {
				case "1":
					responseCode = "1";
					responseCodeText = "SUCCESSFUL TRANSACTION";
					secondaryResponseCode = "0";
					success = true;
					break;
				case "2":
					responseCode = "2";
					responseCodeText = "MISSING REQUIRED REQUEST FIELD: UNSPECIFIED";
					secondaryResponseCode = "0";
					break;
				case "3":
					responseCode = "3";
					responseCodeText = "INVALID REQUEST FIELD: UNSPECIFIED";
					secondaryResponseCode = "0";	
					break;
				case "4":
					responseCode = "4";
					responseCodeText = "ILLEGAL TRANSACTION REQUEST";
					secondaryResponseCode = "0";
					break;
				case "5":
					responseCode = "5";
					responseCodeText = "TRANSACTION SERVER ERROR";
					secondaryResponseCode = "0";
					break;
				case "6":
					responseCode = "6";
					responseCodeText = "TRANSACTION NOT POSSIBLE";
					secondaryResponseCode = "0";
					break;
				case "7":
					responseCode = "7";
					responseCodeText = "INVALID VERSION";
					secondaryResponseCode = "0";	
					break;
				case "8":
					responseCode = "8";
					responseCodeText = "MISSING REQUIRED RESPONSE FIELD: UNSPECIFIED";
					secondaryResponseCode = "0";
					break;
				case "9":
					responseCode = "9";
					responseCodeText = "INVALID RESPONSE FIELD: UNSPECIFIED";
					secondaryResponseCode = "0";
					break;
				case "10":
					responseCode = "10";
					responseCodeText = "TRANSACTION CLIENT ERROR";
					secondaryResponseCode = "0";	
					break;
				case "99":
					responseCode = "99";
					responseCodeText = "TRANSACTION REJECTED";
					secondaryResponseCode = "0";
					break;
				case "100":
					responseCode = "100";
					responseCodeText = "REQUEST DECLINED";
					secondaryResponseCode = "0";
					break;
				// Decline scenarios with a sub-code: the part after the hyphen becomes the
				// secondary response code, so "100-11" gives code 100 with secondary 11. Only 9
				// through 23 are listed, so "100-8" or "100-24" falls to the default branch.
				case "100-9":
				case "100-10":
				case "100-11":
				case "100-12":
				case "100-13":
				case "100-14":
				case "100-15":
				case "100-16":
				case "100-17":
				case "100-18":
				case "100-19":
				case "100-20":
				case "100-21":
				case "100-22":
				case "100-23":
					responseCode = "100";
					responseCodeText = "REQUEST DECLINED";
					char[] delim = new char[] {'-'};
					// Splitting on the single hyphen gives two parts; for example "100-17" becomes
					// "100" and "17", and parts[1] is used as it stands.
					String[] parts = giftCardRequest.PurchaseOrderNumber.Split(delim);
					secondaryResponseCode = parts[1];
					break;
				case "101":
					responseCode = "101";
					responseCodeText = "ACQUIRER GATEWAY ERROR";
					secondaryResponseCode = "0";
					break;
				case "102":
					responseCode = "102";
					responseCodeText = "PAYMENT ENGINE ERROR";
					secondaryResponseCode = "0";	
					break;
				// Throws instead of returning, so the caller of doTransaction receives a
				// TransactionProtocolException carrying 3 and no response. The message speaks of a
				// timeout limit, but nothing waits.
				case "999":
					//testing timeout
					throw new TransactionProtocolException("Timeout value exceeds the 600000ms maximum.", 3);
				// Any unlisted purchase order number, the empty string included, gives the same
				// result as "101".
				default:
					responseCode = "101";
					responseCodeText = "ACQUIRER GATEWAY ERROR";
					secondaryResponseCode = "0";
					break;
			}
			PPIHash response = new PPIHash();
			response.Add("response_code", responseCode);
            // The text is stored with a Pre-Integration prefix and no hyphen. Validation failures
            // written by later steps replace it with texts starting "Pre-Integration -".
            response.Add("response_code_text", "Pre-Integration " + responseCodeText);
            response.Add("secondary_response_code", secondaryResponseCode);
        	response.Add("retry_recommended", "false");
        	response.Add("time_stamp", "0");
        	// Pan is echoed as the account number on every response; it is empty when the card
        	// came from a track.
        	response.Add("primary_account_number", giftCardRequest.Pan);
			return response;
		}
	
		/// <summary>
		/// Rejects an empty account token first, then an empty charge type, then dispatches on
		/// ChargeType. Each rejection builds its own response through initResponseFields and is
		/// reported only in scenario "1". With any other purchase order number the flow goes on to
		/// the dispatch, where the chosen handler builds and returns its own response.
		/// </summary>
		private static TransactionResponse mockGiftCardResponse(GiftCardRequest giftCardRequest, String accountToken, int timeOut) {
			TransactionResponse response = null;
			bool success = true;
			if (accountToken.Length == 0) {
				PPIHash errorResponse = initResponseFields(giftCardRequest, ref success);
				if (success) {
					errorResponse.Replace("response_code", "2");
	            	errorResponse.Replace("response_code_text", "Pre-Integration - Missing Request Field ACCOUNT_TOKEN");
	        		errorResponse.Add("transaction_state", "FAILED");
					errorResponse.Replace("retry_recommended", "true");
					response = new GiftCardResponse(errorResponse);
					return response;
				}
			}
			if (giftCardRequest.ChargeType.Length == 0) {
				PPIHash errorResponse = initResponseFields(giftCardRequest, ref success);
				if (success) {
					errorResponse.Replace("response_code", "2");
	            	errorResponse.Replace("response_code_text", "Pre-Integration - MISSING_REQUEST_FIELD: CHARGE_TYPE");
	        		errorResponse.Add("transaction_state", "FAILED");
					errorResponse.Replace("retry_recommended", "true");
					response = new GiftCardResponse(errorResponse);
					return response;
				}
			}
			// ChargeType is compared by string equality with the GiftCardRequest constants. Each
			// handler calls initResponseFields again, so its response shares nothing with the ones
			// built above.
			if (giftCardRequest.ChargeType == GiftCardRequest.CANCEL) {
				response = doCancel(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.AUTH) {
				response = doAuth(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.CAPTURE) {
				response = doCapture(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.REVERSE) {
				response = doReverse(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.CASH_OUT) {
				response = doCashOut(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.BALANCE_INQUIRY) {
				response = doBalanceInquiry(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.REDEEM) {
				response = doRedeem(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.TIP) {
				response = doTip(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.ISSUE_VIRTUAL) {
				response = doIssueVirtual(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.ISSUE) {
				response = doIssue(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.RELOAD) {
				response = doReload(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.MERCHANDISE_RETURN) {
				response = doMerchandiseReturn(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.ACTIVATE) {
				response = doActivate(giftCardRequest);
			}  else if (giftCardRequest.ChargeType == GiftCardRequest.QUERY) {
				response = doQuery(giftCardRequest);
			}  else {
				// An unrecognised charge type is reported as code 3 INVALID REQUEST FIELD, built
				// the same way as the two rejections above.
				PPIHash errorResponse = initResponseFields(giftCardRequest, ref success);
				if (success) {
					errorResponse.Replace("response_code", "3");
	            	errorResponse.Replace("response_code_text", "Pre-Integration - INVALID REQUEST FIELD: CHARGE_TYPE");
	        		errorResponse.Add("transaction_state", "FAILED");
					errorResponse.Replace("retry_recommended", "true");
					response = new GiftCardResponse(errorResponse);
				}
			}
			return response;
		}
	
		/// <summary>
		/// Simulates activating a card read from exactly one track. It needs a transaction id and a
		/// device terminal id, refuses a charge total, Pan and PIN, and on success sets the shared
		/// m_balance. The reported amounts come from m_balance even when validation failed, so a
		/// failed activate shows the balance left by an earlier call.
		/// </summary>
		private static TransactionResponse doActivate(GiftCardRequest giftCardRequest) {
			bool success = true;
			double tempBalance = 0.0D;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.PAN, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				// Default opening balance. An OrderId that parses as a number replaces it; for
				// example "75.5" gives 75.5, parsed with the current culture rather than the
				// invariant culture used elsewhere. An OrderId that does not parse leaves 50.
				m_balance = 50.0D;
				if (giftCardRequest.OrderId.Length > 0) {
					try {
						tempBalance = Double.Parse(giftCardRequest.OrderId);
						m_balance = tempBalance;
					} catch (Exception) 
					{
                        //do nothing, invalid value passed in OrderId.
					}
				}
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
				// The PIN echoed here is always empty, because PIN was prohibited and that check
				// passed.
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
			}
			// String concatenation formats the double in the current culture, so 50.0 is written
			// as 50.
			response.Add("approved_amount", "" + m_balance);
			response.Add("remaining_balance", "" + m_balance);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Looks up a card identified by Pan with PIN or by one track. Only the device terminal id
		/// is required, and nothing is prohibited. On success the request's ChargeTotal, which no
		/// check requires, is echoed as both approved amount and remaining balance. On failure only
		/// the currency is added to the error response.
		/// </summary>
		private static TransactionResponse doQuery(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				response.Add("approved_amount", giftCardRequest.ChargeTotal);
				response.Add("remaining_balance", giftCardRequest.ChargeTotal);
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Cancels an earlier operation named by PreviousChargeType. That field is checked before
		/// the scenario result is consulted, so a missing previous charge type overrides whatever
		/// code initResponseFields chose with the missing-field code 2. On success the remaining
		/// balance is the fixed value 100, independent of m_balance and of the amount cancelled.
		/// </summary>
		private static TransactionResponse doCancel(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (giftCardRequest.PreviousChargeType.Length == 0) {
				success = false;
				response.Replace("response_code", "2");
				response.Replace("response_code_text", "Pre-Integration - Missing Request Field PREVIOUS_CHARGE_TYPE");
				response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			}
			if (success) {
				Request_Fields[] requiredFields = null;
				Request_Fields[] prohibitedFields = null;
				// The two field lists differ only in CHARGE_TOTAL: it is required for every
				// previous type except CASH_OUT, where it is prohibited instead.
				if (giftCardRequest.PreviousChargeType == GiftCardRequest.CASH_OUT) {
					Request_Fields[] tmpRequiredFields = {Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
					requiredFields = tmpRequiredFields;
					Request_Fields[] tmpProhibitedFields = {Request_Fields.CHARGE_TOTAL};
					prohibitedFields = tmpProhibitedFields;
				} else {
					Request_Fields[] tmpRequiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
					requiredFields = tmpRequiredFields;
					Request_Fields[] tmpProhibitedFields = {};
					prohibitedFields = tmpProhibitedFields;
				}
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("remaining_balance", "100");
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Applies the same checks as doCancel, in the same order. It differs in reporting
		/// remaining_balance from the shared m_balance, and it adds that balance whether or not the
		/// checks passed.
		/// </summary>
		private static TransactionResponse doReverse(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (giftCardRequest.PreviousChargeType.Length == 0) {
				success = false;
				response.Replace("response_code", "2");
	            response.Replace("response_code_text", "Pre-Integration - Missing Request Field PREVIOUS_CHARGE_TYPE");
	        	response.Add("transaction_state", "FAILED");
				response.Replace("retry_recommended", "true");
			}
			if (success) {
				Request_Fields[] requiredFields = null;
				Request_Fields[] prohibitedFields = null;
				if (giftCardRequest.PreviousChargeType == GiftCardRequest.CASH_OUT) {
					Request_Fields[] tmpRequiredFields = {Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
					requiredFields = tmpRequiredFields;
					Request_Fields[] tmpProhibitedFields = {Request_Fields.CHARGE_TOTAL};
					prohibitedFields = tmpProhibitedFields;
				} else {
					Request_Fields[] tmpRequiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
					requiredFields = tmpRequiredFields;
					Request_Fields[] tmpProhibitedFields = {};
					prohibitedFields = tmpProhibitedFields;
				}
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
			}
			response.Add("remaining_balance", "" + m_balance);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Pays out the whole of a fixed balance of 22. On success approved_amount is 22 and
		/// remaining_balance 0. On any failure approved_amount is 0 and remaining_balance stays 22.
		/// A charge total is prohibited, and m_balance is neither read nor changed.
		/// </summary>
		private static TransactionResponse doCashOut(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			double balance = 22.0D;
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.CHARGE_TOTAL};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				response.Add("approved_amount", "" + balance);
				// Zeroed after 22 has been written as the approved amount, so the remaining
				// balance written below is 0.
				balance = 0.0D;
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
			} else {
				response.Add("approved_amount", "0");
			}
			response.Add("remaining_balance", "" + balance);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Reports a fixed balance of 50 on success, whatever card is sent; the shared m_balance is
		/// not read. Its requirements match doCashOut: transaction id, device terminal id, no
		/// charge total, and one card source.
		/// </summary>
		private static TransactionResponse doBalanceInquiry(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.CHARGE_TOTAL};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("remaining_balance", "50");
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Spends ChargeTotal from a fixed 100 balance. The amount is parsed with the invariant
		/// culture, so the decimal separator must be a period. Any amount of 100 or more, 100
		/// itself included, is declined as insufficient funds with code 100. The balance is local
		/// to the call, so repeated redeems each start again from 100.
		/// </summary>
		private static TransactionResponse doRedeem(GiftCardRequest giftCardRequest) {
			bool success = true;
			double redeemAmount = 0.0D;
			double cardBalance = 100.0D;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				try {
					redeemAmount = Double.Parse(giftCardRequest.ChargeTotal, System.Globalization.CultureInfo.InvariantCulture);
				} catch (Exception) {
					success = false;
				}
				if (success) { 
					if (redeemAmount >= 100) {
						response.Replace("response_code", "100");
			            response.Replace("response_code_text", "Pre-Integration - Insufficent Funds");
			        	response.Add("transaction_state", "FAILED");
						response.Replace("retry_recommended", "true");
					} else {
						// For example, "25.5" leaves 100 - 25.5 = 74.5, written in the current
						// culture's number format.
						cardBalance = cardBalance - redeemAmount;
						response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
						response.Add("transaction_state", "SETTLED");
						response.Replace("retry_recommended", "false");
						response.Add("approved_amount", giftCardRequest.ChargeTotal);
						response.Add("remaining_balance", "" + cardBalance);
					}
				}
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Adds a tip for a card given by Pan with PIN or by one track. The charge total is echoed
		/// as approved amount and remaining balance whether or not validation passed.
		/// </summary>
		private static TransactionResponse doTip(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
			}
			response.Add("approved_amount", giftCardRequest.ChargeTotal);
			response.Add("remaining_balance", giftCardRequest.ChargeTotal);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
		
		/// <summary>
		/// Because PAN and PIN are prohibited before checkPANPINTrack1Track2 runs, the card must
		/// come from exactly one track. retry_recommended is left as initResponseFields set it,
		/// which is false on the success path. The charge total is echoed as both amounts.
		/// </summary>
		private static TransactionResponse doCapture(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.PAN, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				// The echoed PIN is always empty, since PIN was prohibited and that check passed.
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				response.Add("approved_amount", giftCardRequest.ChargeTotal);
				response.Add("remaining_balance", giftCardRequest.ChargeTotal);
				response.Add("transaction_state", "SETTLED");
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Authorises ChargeTotal for a card from Pan with PIN or from one track, echoing the
		/// charge total as approved amount and remaining balance. No balance limit is applied, so
		/// any amount is approved once the fields pass.
		/// </summary>
		private static TransactionResponse doAuth(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				response.Add("approved_amount", giftCardRequest.ChargeTotal);
				response.Add("remaining_balance", giftCardRequest.ChargeTotal);
				response.Add("transaction_state", "SETTLED");
			}
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}

		/// <summary>
		/// Issues a card read from one track with an opening balance equal to ChargeTotal. The
		/// balance is stored in the shared m_balance, so later reverse responses report it.
		/// ChargeTotal is parsed with the invariant culture; for "40.25", m_balance becomes 40.25
		/// and both amounts read 40.25.
		/// </summary>
		private static TransactionResponse doIssue(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.PAN, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				try {
					// Double.Parse throws before the assignment, so a charge total that does not
					// parse leaves m_balance at its previous value. That older value is what the
					// response shows.
					m_balance = Double.Parse(giftCardRequest.ChargeTotal, System.Globalization.CultureInfo.InvariantCulture);
				} catch (Exception) {
					success = false;
				}
				if (success) { 
					response.Add("transaction_state", "SETTLED");
					response.Replace("retry_recommended", "false");
					response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				} else {
					response.Add("transaction_state", "FAILED");
					response.Replace("retry_recommended", "true");
				}
			}
			response.Add("approved_amount", "" + m_balance);
			response.Add("remaining_balance", "" + m_balance);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Issues a virtual card that exists only as a Pan. PAN is required alongside charge total,
		/// transaction id and device terminal id, while TRACK1, TRACK2 and PIN are prohibited, so
		/// no separate card-source check follows. The charge total is echoed as both amounts, and
		/// m_balance is not changed.
		/// </summary>
		private static TransactionResponse doIssueVirtual(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID, Request_Fields.PAN};
				Request_Fields[] prohibitedFields = {Request_Fields.TRACK1, Request_Fields.TRACK2, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				response.Replace("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
			}
			response.Add("approved_amount", giftCardRequest.ChargeTotal);
			response.Add("remaining_balance", giftCardRequest.ChargeTotal);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Adds ChargeTotal to a card read from one track; PAN and PIN are prohibited before the
		/// card-source check. The OrderId value "99" turns on a card-limit test, and any other
		/// OrderId reloads without a limit.
		/// </summary>
		private static TransactionResponse doReload(GiftCardRequest giftCardRequest) {
			bool success = true;
			double tempCharge = 0.0D;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.PAN, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkPANPINTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				// Plain string comparison, so "099" or " 99" does not trigger the limit test.
				if (giftCardRequest.OrderId == "99") {
					try {
						tempCharge = Double.Parse(giftCardRequest.ChargeTotal, System.Globalization.CultureInfo.InvariantCulture);
						// Amounts above 401 are declined with code 100 and secondary code 11; for
						// example "401.01" is declined, while exactly "401" passes. A charge total
						// that does not parse with the invariant culture gives code 3 instead.
						if (tempCharge > 401) {
							success = false;
							response.Replace("response_code", "100");
							response.Replace("response_code_text", "Pre-Integration - Over card limit");
							response.Replace("secondary_response_code", "11");
				        	response.Add("transaction_state", "FAILED");
							response.Replace("retry_recommended", "true");
						} else {
							success = true;
						}
					} catch (Exception) {
						success = false;
						response.Replace("response_code", "3");
			            response.Replace("response_code_text", "Pre-Integration - Invalid Request Field Charge Total");
			        	response.Add("transaction_state", "FAILED");
						response.Replace("retry_recommended", "true");
					}
				}
				// Reached with success still true when OrderId is not "99" or when the amount is
				// within the limit.
				if (success) {
					response.Add("transaction_state", "SETTLED");
					response.Replace("retry_recommended", "false");
					response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
				}
			}
			// Both amounts echo the requested charge total, even when the limit test declined it.
			response.Add("approved_amount", giftCardRequest.ChargeTotal);
			response.Add("remaining_balance", giftCardRequest.ChargeTotal);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
	
		/// <summary>
		/// Credits a return to a card read from exactly one track, with PAN and PIN prohibited.
		/// Like doTip, it echoes the charge total as both amounts whatever the outcome, and it
		/// neither reads nor changes m_balance.
		/// </summary>
		private static TransactionResponse doMerchandiseReturn(GiftCardRequest giftCardRequest) {
			bool success = true;
			PPIHash response = initResponseFields(giftCardRequest, ref success);
			if (success) {
				Request_Fields[] requiredFields = {Request_Fields.CHARGE_TOTAL, Request_Fields.TRANSACTION_ID, Request_Fields.DEVICE_TERMINAL_ID};
				Request_Fields[] prohibitedFields = {Request_Fields.PAN, Request_Fields.PIN};
				success = checkRequestFields(giftCardRequest, requiredFields, prohibitedFields, ref response);
			}
			if (success) {
				success = checkTrack1Track2(giftCardRequest, ref response);
			}
			if (success) {
				response.Add("transaction_state", "SETTLED");
				response.Replace("retry_recommended", "false");
				response.Add("personal_identification_number", giftCardRequest.PersonalIdentificationNumber);
			}
			response.Add("approved_amount", giftCardRequest.ChargeTotal);
			response.Add("remaining_balance", giftCardRequest.ChargeTotal);
			response.Add("account_currency", "USD");
			return new GiftCardResponse(response);
		}
    }
}
