namespace Renvitix {
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;

    /**
     * This is the extension of the TransactionRequest object with all the request specific to the Interac Card Transaction.
     */
    public class InteracCardRequest : TransactionRequest {

        /// <summary>
        /// The charge type constants are the only values setChargeType accepts. Their text is what
        /// is sent as charge_type.
        /// </summary>
        public static readonly string PURCHASE = "PURCHASE";
        public static readonly string REFUND = "REFUND";
        public static readonly string QUERY_PURCHASE = "QUERY_PURCHASE";
        public static readonly string QUERY_REFUND = "QUERY_REFUND";
        public static readonly string REVERSE_PURCHASE = "REVERSE_PURCHASE";
        public static readonly string REVERSE_REFUND = "REVERSE_REFUND";
        public static readonly string KEY_CHANGE = "KEY_CHANGE";
        public static readonly string ADJUSTMENT = "ADJUSTMENT";
        /// <summary>
        /// These are transaction condition codes for setTransactionConditionCode. They are
        /// documented values only; the setter does not check against them.
        /// </summary>
        public static readonly int TCC_CARDHOLDER_PRESENT_SWIPED_PIN_SUPPLIED = 60;
        public static readonly int TCC_EMV_CHIP_AND_PIN = 16;
        public static readonly int TCC_EMV_CHIP_AND_SIGNATURE = 17;
        public static readonly int TCC_NFC_CONTACTLESS_CHIP_READ = 18;
        public static readonly int TCC_NFC_CONTACTLESS_MAGSTRIPE_READ = 19;
        /// <summary>
        /// These are the only values setDuplicateCheck accepts.
        /// </summary>
        public static readonly string CHECK = "CHECK";
        public static readonly string OVERRIDE = "OVERRIDE";
        public static readonly string NO_CHECK = "NO_CHECK";
        /// <summary>
        /// The account type codes are sent as given. setAccountType does not restrict input to
        /// these two values.
        /// </summary>
        public static readonly string ACCOUNTTYPE_CHEQUING = "1";
        public static readonly string ACCOUNTTYPE_SAVINGS = "0";
        /// <summary>
        /// The language codes are not enforced; setLanguage stores any non-null string.
        /// </summary>
        public static readonly string LANUGAGE_ENGLISH = "EN";
        public static readonly string LANUGAGE_FRENCH = "FR";
        /// <summary>
        /// These are the only values setReversalReason accepts.
        /// </summary>
        public static readonly string REVERSAL_CONNECTION_DROPPED = "CONNECTION_DROPPED";
        public static readonly string REVERSAL_CONNECTION_TIMEOUT = "CONNECTION_TIMEOUT";
        public static readonly string REVERSAL_MAC_VERIFICATION_FAILURE = "MAC_VERIFICATION_FAILURE";
        public static readonly string REVERSAL_CUSTOMER_CANCELLATION = "CUSTOMER_CANCELLATION";
        public static readonly string REVERSAL_CHIP_TERMINAL_DECLINED = "CHIP_TERMINAL_DECLINED";

        /// <summary>
        /// Integer fields default to 0 and have no validation in their setters.
        /// </summary>
        private int tcc = 0;
        private int posSequenceNumber = 0;
        private int catLevelIndicator = 0;
        private bool fallBackFlag = false;

        /// <summary>
        /// String fields start as "" and the setters turn null into "". Getters and the post string
        /// therefore see null only for emvData, whose setter stores its argument as given.
        /// </summary>
        private string chargeType = "";
        private string orderId = "";
        private string orderDescription = "";
        private string orderUserId = "";
        private string purchaseOrderNumber = "";
        private string orderCustomerId = "";
        private string track2 = "";
        private string taxExempt = "";
        private string buyerCode = "";
        private string invoiceNumber = "";
        private string duplicateCheck = "";
        private string accountType = "";
        private string deviceTerminalId = "";
        private string encryptedPin = "";
        private string language = "";
        private string messageAuthenticationCode = "";
        private string reversalReason = "";

        /// <summary>
        /// Amounts start at -1, which marks them as "not set". The double setters reject negative
        /// values, so -1 can only return through a null argument to a string setter.
        /// </summary>
        private double taxAmount = -1;
        private double tipAmount = -1;
        private double shippingCharge = -1;
        private double cashBackAmount = -1;
        private double userFeeAmount = -1;
        private double chargeTotal = -1;

        private string billFirstName = "";
        private string billLastName = "";
        private string billMiddleName = "";
        private string billCustomerTitle = "";
        private string billCompany = "";
        private string billAddressOne = "";
        private string billAddressTwo = "";
        private string billCity = "";
        private string billStateOrProvince = "";
        private string billPostalCode = "";
        private string billCountryCode = "";
        private string billEmail = "";
        private string billPhone = "";
        private string billFax = "";
        private string billNote = "";

        private string shipFirstName = "";
        private string shipLastName = "";
        private string shipMiddleName = "";
        private string shipCustomerTitle = "";
        private string shipCompany = "";
        private string shipAddressOne = "";
        private string shipAddressTwo = "";
        private string shipCity = "";
        private string shipStateOrProvince = "";
        private string shipPostalCode = "";
        private string shipCountryCode = "";
        private string shipEmail = "";
        private string shipPhone = "";
        private string shipFax = "";
        private string shipNote = "";
        private string emvData = "";

        /**
         * Creates a new InteracCardRequest object.
         */
        public InteracCardRequest() {
        }

        /**
         * Gets the charge type.
         *  
         * @return the charge type.
         */
        public String getChargeType() {
            return chargeType;
        }

        /**
         * Gets the order id.
         *  
         * @return the order id.
         */
        public String getOrderId() {
            return orderId;
        }

        /**
         * Gets line 1 of the billing address information.
         *  
         * @return line 1 of the billing address information.
         */
        public String getBillAddressOne() {
            return billAddressOne;
        }

        /**
         * Gets line 2 of the billing address information.
         *  
         * @return line 2 of the billing address information.
         */
        public String getBillAddressTwo() {
            return billAddressTwo;
        }

        /**
         * Gets the city (of the billing address information).
         *  
         * @return the city (of the billing address information).
         */
        public String getBillCity() {
            return billCity;
        }

        /**
         * Gets the company name (on the billing address information).
         *  
         * @return the company name (on the billing address information).
         */
        public String getBillCompany() {
            return billCompany;
        }

        /**
         * Gets the country code (of the billing address information).
         *  
         * @return the country code (of the billing address information).
         */
        public String getBillCountryCode() {
            return billCountryCode;
        }

        /**
         * Gets the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         *  
         * @return the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         */
        public String getBillCustomerTitle() {
            return billCustomerTitle;
        }

        /**
         * Gets the email address (for the billing address information).
         *  
         * @return the email address (for the billing address information).
         */
        public String getBillEmail() {
            return billEmail;
        }

        /**
         * Gets the fax number information (for the billing address information).
         *  
         * @return the fax number information (for the billing address information).
         */
        public String getBillFax() {
            return billFax;
        }

        /**
         * Gets the first name (on the billing address information).
         *  
         * @return the first name (on the billing address information).
         */
        public String getBillFirstName() {
            return billFirstName;
        }

        /**
         * Gets the last name (on the billing address information).
         *  
         * @return the last name (on the billing address information).
         */
        public String getBillLastName() {
            return billLastName;
        }

        /**
         * Gets the cardholder's middle initial or name (on the billing address information).
         *  
         * @return the cardholder's middle initial or name (on the billing address information).
         */
        public String getBillMiddleName() {
            return billMiddleName;
        }

        /**
         * Gets the billing note (free format field).
         *  
         * @return the billing note (free format field).
         */
        public String getBillNote() {
            return billNote;
        }

        /**
         * Gets the phone number (for the billing address information).
         *  
         * @return the phone number (for the billing address information).
         */
        public String getBillPhone() {
            return billPhone;
        }

        /**
         * Gets the postal code (of the billing address information).
         *  
         * @return the postal code (of the billing address information).
         */
        public String getBillPostalCode() {
            return billPostalCode;
        }

        /**
         * Gets the state or province code (of the billing address information).
         *  
         * @return the state or province code (of the billing address information).
         */
        public String getBillStateOrProvince() {
            return billStateOrProvince;
        }

        /**
         * Gets the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         *  
         * @return the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         */
        public double getChargeTotal() {
            return chargeTotal;
        }

        /**
         * Gets the order description (ie. purchased goods, services rendered, etc.).
         *  
         * @return the order description (ie. purchased goods, services rendered, etc.).
         */
        public String getOrderDescription() {
            return orderDescription;
        }

        /**
         * Gets the order user id.
         *  
         * @return the order user id.
         */
        public String getOrderUserId() {
            return orderUserId;
        }

        /**
         * Gets line 1 of the shipping address information.
         *  
         * @return line 1 of the shipping address information.
         */
        public String getShipAddressOne() {
            return shipAddressOne;
        }

        /**
         * Gets line 2 of the shipping address information.
         *  
         * @return line 2 of the shipping address information.
         */
        public String getShipAddressTwo() {
            return shipAddressTwo;
        }

        /**
         * Gets the city (on the shipping address information).
         *  
         * @return the city (on the shipping address information).
         */
        public String getShipCity() {
            return shipCity;
        }

        /**
         * Gets the company name (on the shipping address information).
         *  
         * @return the company name (on the shipping address information).
         */
        public String getShipCompany() {
            return shipCompany;
        }

        /**
         * Gets the country code (on the shipping address information).
         *  
         * @return the country code (on the shipping address information).
         */
        public String getShipCountryCode() {
            return shipCountryCode;
        }

        /**
         * Gets the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         *  
         * @return the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         */
        public String getShipCustomerTitle() {
            return shipCustomerTitle;
        }

        /**
         * Gets the email address (for the shipping address information).
         *  
         * @return the email address (for the shipping address information).
         */
        public String getShipEmail() {
            return shipEmail;
        }

        /**
         * Gets the fax number (for the shipping address information).
         *  
         * @return the fax number (for the shipping address information).
         */
        public String getShipFax() {
            return shipFax;
        }

        /**
         * Gets the first name (on the shipping address information).
         *  
         * @return the first name (on the shipping address information).
         */
        public String getShipFirstName() {
            return shipFirstName;
        }

        /**
         * Gets the last name (on the shipping address information).
         *  
         * @return the last name (on the shipping address information).
         */
        public String getShipLastName() {
            return shipLastName;
        }

        /**
         * Gets the cardholder's middle initial or name (on the shipping address information).
         *  
         * @return the cardholder's middle initial or name (on the shipping address information).
         */
        public String getShipMiddleName() {
            return shipMiddleName;
        }

        /**
         * Gets the shipping note (free format field).
         *  
         * @return the shipping note (free format field).
         */
        public String getShipNote() {
            return shipNote;
        }

        /**
         * Gets the phone number (for the shipping address information).
         *  
         * @return the phone number (for the shipping address information).
         */
        public String getShipPhone() {
            return shipPhone;
        }

        /**
         * Gets the purchase shipping charge.
         *  
         * @return the purchase shipping charge.
         */
        private double getShippingCharge() {
            return shippingCharge;
        }

        /**
         * Gets the postal code (on the shipping address information).
         *  
         * @return the postal code (on the shipping address information).
         */
        public String getShipPostalCode() {
            return shipPostalCode;
        }

        /**
         * Gets the state or province code (on the shipping address information).
         *  
         * @return the state or province code (on the shipping address information).
         */
        public String getShipStateOrProvince() {
            return shipStateOrProvince;
        }

        /**
         * Gets the tax amount incurred as part of the transaction.
         *  
         * @return the tax amount incurred as part of the transaction.
         */
        public double getTaxAmount() {
            return taxAmount;
        }

        /**
         * Gets the tip amount.
         *  
         * @return the tip amount.
         */
        public double getTipAmount() {
            return tipAmount;
        }

        /**
         * Gets the purchase order number.
         *  
         * @return the purchase order number.
         */
        public String getPurchaseOrderNumber() {
            return purchaseOrderNumber;
        }

        /**
         * Gets the physical POS Interac sequence number. Must be unique for each Interac transaction.
         *  
         * @return POS sequence number. This value must be unique within a range of 1 to 99.
         */
        public int getPosSequenceNumber() {
            return posSequenceNumber;
        }

        /**
         * Gets the transaction condition code. This determines how the card was read.
         *  
         * @return the transaction condition code.
         */
        public int getTransactionConditionCode() {
            return tcc;
        }

        /**
         * Gets the customer id.
         *  
         * @return the customer id.
         */
        public String getOrderCustomerId() {
            return orderCustomerId;
        }

        /**
         * Gets the card track data. Because special characters may be part of the track data, it is recommended to pass the track data as an encoded string.
         *  
         * @return the card track data.
         */
        public String getTrack2() {
            return track2;
        }

        /**
         * Gets the tax exempt identification number.
         *  
         * @return the tax exempt identification number.
         */
        public String getTaxExempt() {
            return taxExempt;
        }

        /**
         * Gets the buyer code.
         *  
         * @return the buyer code.
         */
        public String getBuyerCode() {
            return buyerCode;
        }

        /**
         * Gets the invoice number.
         *  
         * @return the invoice number.
         */
        public String getInvoiceNumber() {
            return invoiceNumber;
        }

        /**
         * Gets the value of the duplicate check field.
         *  
         * @return the value of the duplicate check field.
         */
        public String getDuplicateCheck() {
            return duplicateCheck;
        }

        /**
         * Gets the reversal reason to identify the reason for the reversal. Request to reverse a purchase as a result of a declined response from payment server, payment server is not known, payment server is known but response was not received within a given time period, cancellation by the cardholder or overseas EMV response declined and is to be sent to payment server for logging purposes only.
         *  
         * @return the reversal reason.
         */
        public String getReversalReason() {
            return reversalReason;
        }

        /**
         * Gets the account type.
         *  
         * @return the account type.
         */
        public String getAccountType() {
            return accountType;
        }

        /**
         * Gets the language preference for the cardholder.
         *  
         * @return the language preference for the cardholder.
         */
        public String getLanguage() {
            return language;
        }

        /**
         * Gets the cash back amount.
         *  
         * @return the cash back amount.
         */
        public double getCashBackAmount() {
            return cashBackAmount;
        }

        /**
         * Gets the user fee amount.
         *  
         * @return the user fee amount.
         */
        public double getUserFeeAmount() {
            return userFeeAmount;
        }

        /**
         * Gets the device terminal ID.
         *  
         * @return the device terminal ID.
         */
        public String getDeviceTerminalId() {
            return deviceTerminalId;
        }

        /**
         * Gets the message authentication code (MAC). It should be an eight bytes value represented in hex digits.
         *  
         * @return the message authentication code (MAC).
         */
        public String getMessageAuthenticationCode() {
            return messageAuthenticationCode;
        }

        /**
         * Gets the encrypted personal identification number. This should be an encrypted value represented in hex digits.
         *  
         * @return the encrypted personal identification number.
         */
        public String getEncryptedPin() {
            return encryptedPin;
        }

        /**
         * Gets an InteracCardResponse instance containing values associated with an Interac card transaction.
         *  
         * @param etransResponse a Hashtable parameter containing Interac card response values.
         * @return an InteracCardResponse containing response fields.
         */
        internal override TransactionResponse getTransResponseObject(Hashtable etransResponse) {
            // The gateway's response table is wrapped in an InteracCardResponse, so callers of
            // this request receive that type.
            return new InteracCardResponse(etransResponse);
        }

        /**
         * Sets the buyer code.
         *  
         * @param buyerCode The buyerCode to set.
         */
        public void setBuyerCode(String buyerCode) {
            if (null == buyerCode) {
                this.buyerCode = "";
            } else {
                this.buyerCode = buyerCode;
            }
        }

        /**
         * Sets line 1 of the billing address information.
         *  
         * @param billAddressOne the line 1 of the billing address information.
         */
        public void setBillAddressOne(String billAddressOne) {
            if (null == billAddressOne) {
                this.billAddressOne = "";
            } else {
                this.billAddressOne = billAddressOne;
            }
        }

        /**
         * Sets line 2 of the billing address information.
         *  
         * @param billAddressTwo the line 2 of the billing address information.
         */
        public void setBillAddressTwo(String billAddressTwo) {
            if (null == billAddressTwo) {
                this.billAddressTwo = "";
            } else {
                this.billAddressTwo = billAddressTwo;
            }
        }

        /**
         * Sets the city (of the billing address information).
         *  
         * @param billCity the city (of the billing address information).
         */
        public void setBillCity(String billCity) {
            if (null == billCity) {
                this.billCity = "";
            } else {
                this.billCity = billCity;
            }
        }

        /**
         * Sets the company name (on the billing address information).
         *  
         * @param billCompany the company name (on the billing address information).
         */
        public void setBillCompany(String billCompany) {
            if (null == billCompany) {
                this.billCompany = "";
            } else {
                this.billCompany = billCompany;
            }
        }

        /**
         * Sets the country code (on the billing address information).
         *  
         * @param billCountryCode the country code (on the billing address information).
         */
        public void setBillCountryCode(String billCountryCode) {
            // Both null and "" clear the country code without a lookup. Any other value must pass
            // CountryCodes.isValidCountryCode, or the field is left unchanged and an exception is
            // thrown.
            if (null == billCountryCode || ("".Equals(billCountryCode))) {
                this.billCountryCode = "";
            } else if (CountryCodes.isValidCountryCode(billCountryCode)) {
                this.billCountryCode = billCountryCode;
            } else {
                throw new TransactionProtocolException("Invalid request field: country code (for billing address) is not one of the specified country codes.", ResponseCodes.INVALID_REQUEST_FIELD);
            }
        }

        /**
         * Sets the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         *  
         * @param billCustomerTitle the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         */
        public void setBillCustomerTitle(String billCustomerTitle) {
            if (null == billCustomerTitle) {
                this.billCustomerTitle = "";
            } else {
                this.billCustomerTitle = billCustomerTitle;
            }
        }

        /**
         * Sets the email address (for the billing address information).
         *  
         * @param billEmail the email address (for the billing address information).
         */
        public void setBillEmail(String billEmail) {
            if (null == billEmail) {
                this.billEmail = "";
            } else {
                this.billEmail = billEmail;
            }
        }

        /**
         * Sets the fax number information (for the billing address).
         *  
         * @param billFax the fax number (for the billing address information).
         */
        public void setBillFax(String billFax) {
            if (null == billFax) {
                this.billFax = "";
            } else {
                this.billFax = billFax;
            }
        }

        /**
         * Sets the first name of the card holder. (from the billing address information).
         *  
         * @param billFirstName the first name of the card holder. (from the billing address information).
         */
        public void setBillFirstName(String billFirstName) {
            if (null == billFirstName) {
                this.billFirstName = "";
            } else {
                this.billFirstName = billFirstName;
            }
        }

        /**
         * Sets the last name of the card holder (from the billing address information).
         * *  
         * @param billLastName the last name of the card holder (from the billing address information).
         */
        public void setBillLastName(String billLastName) {
            if (null == billLastName) {
                this.billLastName = "";
            } else {
                this.billLastName = billLastName;
            }
        }

        /**
         * Sets the cardholder's middle initial or name (from the billing address information).
         *  
         * @param billMiddleName the cardholder's middle initial or name (from the billing address information).
         */
        public void setBillMiddleName(String billMiddleName) {
            if (null == billMiddleName) {
                this.billMiddleName = "";
            } else {
                this.billMiddleName = billMiddleName;
            }
        }

        /**
         * Sets the billing note (free format field).
         *  
         * @param billNote the billing note (free format field).
         */
        public void setBillNote(String billNote) {
            if (null == billNote) {
                this.billNote = "";
            } else {
                this.billNote = billNote;
            }
        }

        /**
         * Sets the phone number (for the billing address information).
         *  
         * @param billPhone the phone number (for the billing address information).
         */
        public void setBillPhone(String billPhone) {
            if (null == billPhone) {
                this.billPhone = "";
            } else {
                this.billPhone = billPhone;
            }
        }

        /**
         * Sets the postal code (of the billing address information).
         *  
         * @param billPostalCode the postal code (of the billing address information).
         */
        public void setBillPostalCode(String billPostalCode) {
            if (null == billPostalCode) {
                this.billPostalCode = "";
            } else {
                this.billPostalCode = billPostalCode;
            }
        }

        /**
         * Sets the state or province code (of the billing address information).
         *  
         * @param billStateOrProvince the state or province code (of the billing address information).
         */
        public void setBillStateOrProvince(String billStateOrProvince) {
            if (null == billStateOrProvince) {
                this.billStateOrProvince = "";
            } else {
                this.billStateOrProvince = billStateOrProvince;
            }
        }

        /**
         * Sets the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         *  
         * @param chargeTotal the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         */
        public void setChargeTotal(double chargeTotal) {
            // Zero is allowed and only negative values are rejected. A rejected call leaves the
            // previous total in place.
            if (chargeTotal < 0) {
                throw new TransactionProtocolException("Invalid request field: charge total cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.chargeTotal = chargeTotal;
            }
        }

        /**
         * Sets the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         *  
         * @param chargeTotal the total amount to be charged. This value will be denominated in the same currency as the terminal. The charge total includes any taxes, fees, tips, and shipping charges (etc.) incurred as part of the transaction.
         */
        public void setChargeTotal(String chargeTotal) {
            // A null string resets the total to the -1 "not set" sentinel, which the double
            // overload itself would refuse.
            if (null == chargeTotal) {
                this.chargeTotal = -1;
            } else {
                try {
                    // This parses with Double.Parse and then routes through the double overload,
                    // so negatives are still rejected. Any failure, including the negative-value
                    // exception, is caught below and rethrown as a "numeric value" error.
                    this.setChargeTotal(Double.Parse(chargeTotal, CultureInfo.InvariantCulture));
                } catch (Exception e) {
                    // The inner exception's text is appended to the message, so a negative input
                    // such as "-5" yields a "must be a numeric value" message that contains the
                    // "cannot be negative" text.
                    throw new TransactionProtocolException("Invalid request field: charge total must be a numeric value." + e.ToString(),
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the charge type.
         *  
         * @param chargeType the charge type.
         */
        public void setChargeType(String chargeType) {
            // Null clears the charge type, but an empty string is an error. These two cases are
            // handled differently on purpose.
            if (null == chargeType) {
                this.chargeType = "";
            } else if (chargeType.Equals("")) {
                throw new TransactionProtocolException("Invalid request field: charge type.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                // Interning maps the argument to the same string instance as the matching
                // constant, so the reference comparisons below succeed for any equal text,
                // including strings built at run time. Without this step, a value that matches a
                // constant but is a different instance would fail the == test and be rejected.
                chargeType = String.Intern(chargeType);
                // Only the eight charge type constants of this class are accepted. The comparison
                // is case-sensitive, so "purchase" is rejected.
                if (!(chargeType == PURCHASE || chargeType == REFUND || chargeType == QUERY_PURCHASE
                            || chargeType == QUERY_REFUND || chargeType == REVERSE_PURCHASE || chargeType == REVERSE_REFUND
                            || chargeType == KEY_CHANGE || chargeType == ADJUSTMENT)) {
                    throw new TransactionProtocolException("Invalid request field: charge type is not one of the specified charge types.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                } else {
                    this.chargeType = chargeType;
                }
            }
        }

        /**
         * Sets the order description (ie. purchased goods, services rendered, etc.).
         *  
         * @param orderDescription the order description (ie. purchased goods, services rendered, etc.).
         */
        public void setOrderDescription(String orderDescription) {
            if (null == orderDescription) {
                this.orderDescription = "";
            } else {
                this.orderDescription = orderDescription;
            }
        }

        /**
         * Sets the order id.
         *  
         * @param orderId the order id.
         */
        public void setOrderId(String orderId) {
            if (null == orderId) {
                this.orderId = "";
            } else {
                this.orderId = orderId;
            }
        }

        /**
         * Sets the user id (of the person responsible for the order).
         *  
         * @param orderUserId the user id (of the person responsible for the order).
         */
        public void setOrderUserId(String orderUserId) {
            if (null == orderUserId) {
                this.orderUserId = "";
            } else {
                this.orderUserId = orderUserId;
            }
        }

        /**
         * Sets line 1 of the shipping address information.
         *  
         * @param shipAddressOne the line 1 of the shipping address information.
         */
        public void setShipAddressOne(String shipAddressOne) {
            if (null == shipAddressOne) {
                this.shipAddressOne = "";
            } else {
                this.shipAddressOne = shipAddressOne;
            }
        }

        /**
         * Sets line 2 of the shipping address information.
         *  
         * @param shipAddressTwo the line 2 of the shipping address information.
         */
        public void setShipAddressTwo(String shipAddressTwo) {
            if (null == shipAddressTwo) {
                this.shipAddressTwo = "";
            } else {
                this.shipAddressTwo = shipAddressTwo;
            }
        }

        /**
         * Sets the city (of the shipping address information).
         *  
         * @param shipCity the city (of the shipping address information).
         */
        public void setShipCity(String shipCity) {
            if (null == shipCity) {
                this.shipCity = "";
            } else {
                this.shipCity = shipCity;
            }
        }

        /**
         * Sets the company name (on the shipping address information).
         *  
         * @param shipCompany the company name (on the shipping address information).
         */
        public void setShipCompany(String shipCompany) {
            if (null == shipCompany) {
                this.shipCompany = "";
            } else {
                this.shipCompany = shipCompany;
            }
        }

        /**
         * Sets the country code (of the shipping address information).
         *  
         * @param shipCountryCode the country code (of the shipping address information).
         */
        public void setShipCountryCode(String shipCountryCode) {
            // Both null and "" clear the shipping country code. Any other value must pass the
            // country code check, or the old value stays and an exception is thrown.
            if (null == shipCountryCode || "".Equals(shipCountryCode)) {
                this.shipCountryCode = "";
            } else if (CountryCodes.isValidCountryCode(shipCountryCode)) {
                this.shipCountryCode = shipCountryCode;
            } else {
                throw new TransactionProtocolException("Invalid request field: country code (for shipping address) is not one of the specified country codes.",
                        ResponseCodes.INVALID_REQUEST_FIELD);
            }
        }

        /**
         * Sets the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         *  
         * @param shipCustomerTitle the title (eg Professor, Corporal, Chief Executive Officer) for the cardholder.
         */
        public void setShipCustomerTitle(String shipCustomerTitle) {
            if (null == shipCustomerTitle) {
                this.shipCustomerTitle = "";
            } else {
                this.shipCustomerTitle = shipCustomerTitle;
            }
        }

        /**
         * Sets the email address (for the shipping address information).
         *  
         * @param shipEmail the email address (for the shipping address information).
         */
        public void setShipEmail(String shipEmail) {
            if (null == shipEmail) {
                this.shipEmail = "";
            } else {
                this.shipEmail = shipEmail;
            }
        }

        /**
         * Sets the fax number information (for the shipping address).
         *  
         * @param shipFax the fax number (for the shipping address information).
         */
        public void setShipFax(String shipFax) {
            if (null == shipFax) {
                this.shipFax = "";
            } else {
                this.shipFax = shipFax;
            }
        }

        /**
         * Sets the first name of the card holder (from the shipping address information).
         *  
         * @param shipFirstName the first name of the card holder (from the shipping address information).
         */
        public void setShipFirstName(String shipFirstName) {
            if (null == shipFirstName) {
                this.shipFirstName = "";
            } else {
                this.shipFirstName = shipFirstName;
            }
        }

        /**
         * Sets the last name of the card holder (from the shipping address information)
         * *  
         * @param shipLastName the last name of the card holder (from the shipping address information).
         */
        public void setShipLastName(String shipLastName) {
            if (null == shipLastName) {
                this.shipLastName = "";
            } else {
                this.shipLastName = shipLastName;
            }
        }

        /**
         * Sets the cardholder's middle initial or name (from the shipping address information).
         *  
         * @param shipMiddleName the cardholder's middle initial or name (from the shipping address information).
         */
        public void setShipMiddleName(String shipMiddleName) {
            if (null == shipMiddleName) {
                this.shipMiddleName = "";
            } else {
                this.shipMiddleName = shipMiddleName;
            }
        }

        /**
         * Sets the shipping note (free format field).
         *  
         * @param shipNote the shipping note (free format field).
         */
        public void setShipNote(String shipNote) {
            if (null == shipNote) {
                this.shipNote = "";
            } else {
                this.shipNote = shipNote;
            }
        }

        /**
         * Sets the phone number (for the shipping address information).
         *  
         * @param shipPhone the phone number (for the shipping address information).
         */
        public void setShipPhone(String shipPhone) {
            if (null == shipPhone) {
                this.shipPhone = "";
            } else {
                this.shipPhone = shipPhone;
            }
        }

        /**
         * Sets the shipping charge.
         *  
         * @param shippingCharge the total shipping charge.
         */
        public void setShippingCharge(double shippingCharge) {
            // Zero shipping is accepted. A negative value throws and keeps the previous value.
            if (shippingCharge < 0) {
                throw new TransactionProtocolException("Invalid request field: shipping charge cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.shippingCharge = shippingCharge;
            }
        }

        /**
         * Sets the total shipping charge.
         *  
         * @param shippingCharge the total shipping charge.
         */
        public void setShippingCharge(String shippingCharge) {
            if (null == shippingCharge) {
                // Null resets the field to the -1 sentinel. Otherwise the double overload
                // validates the parsed value.
                this.shippingCharge = -1;
            } else {
                try {
                    this.setShippingCharge(Double.Parse(shippingCharge, CultureInfo.InvariantCulture));
                } catch (Exception) {
                    // A negative parsed value lands here as well, so it is reported as non-numeric
                    // rather than negative.
                    throw new TransactionProtocolException("Invalid request field: shipping charge must be a numeric value.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the postal code (of the shipping address information).
         *  
         * @param shipPostalCode the postal code (of the shipping address information).
         */
        public void setShipPostalCode(String shipPostalCode) {
            if (null == shipPostalCode) {
                this.shipPostalCode = "";
            } else {
                this.shipPostalCode = shipPostalCode;
            }
        }

        /**
         * Sets the state or province code (of the shipping address information).
         *  
         * @param shipStateOrProvince the state or province code (of the shipping address information).
         */
        public void setShipStateOrProvince(String shipStateOrProvince) {
            if (null == shipStateOrProvince) {
                this.shipStateOrProvince = "";
            } else {
                this.shipStateOrProvince = shipStateOrProvince;
            }
        }

        /**
         * Sets the tax amount incurred as part of the transaction.
         *  
         * @param taxAmount the tax amount incurred as part of the transaction.
         */
        public void setTaxAmount(double taxAmount) {
            // Zero tax is accepted. A negative value throws and keeps the previous value.
            if (taxAmount < 0) {
                throw new TransactionProtocolException("Invalid request field: tax amount cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.taxAmount = taxAmount;
            }
        }

        /**
         * Sets the tax amount incurred as part of the transaction.
         *  
         * @param taxAmount the tax amount incurred as part of the transaction.
         */
        public void setTaxAmount(String taxAmount) {
            if (null == taxAmount) {
                // Null resets the tax to -1 ("not set").
                this.taxAmount = -1;
            } else {
                try {
                    setTaxAmount(Double.Parse(taxAmount, CultureInfo.InvariantCulture));
                } catch (Exception) {
                    // The catch also covers the negative check in the double overload, so "-1" is
                    // reported as non-numeric.
                    throw new TransactionProtocolException("Invalid request field: tax amount must be a numeric value.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the tip amount. This value will be denominated in the same currency as the terminal.
         *  
         * @param tipAmount the tip amount. This value will be denominated in the same currency as the terminal.
         */
        public void setTipAmount(double tipAmount) {
            // Zero tip is accepted. A negative value throws and keeps the previous value.
            if (tipAmount < 0) {
                throw new TransactionProtocolException("Invalid request field: tip amount cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.tipAmount = tipAmount;
            }
        }

        /**
         * Sets the tip amount. This value will be denominated in the same currency as the terminal.
         *  
         * @param tipAmount the tip amount. This value will be denominated in the same currency as the terminal.
         */
        public void setTipAmount(String tipAmount) {
            if (null == tipAmount) {
                // Null resets the tip to -1 ("not set").
                this.tipAmount = -1;
            } else {
                try {
                    setTipAmount(Double.Parse(tipAmount, CultureInfo.InvariantCulture));
                } catch (Exception) {
                    // Both parse failures and negative values surface with this one message.
                    throw new TransactionProtocolException("Invalid request field: tip amount must be a numeric value.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the value of the duplicate check field. One of the following values is valid:
         * Duplicate Check: 
         * CHECK: Check for a duplicate transaction.
         * Override: Override duplicate check. 
         * No Check: No duplicate check.
         *  
         * @param duplicateCheck the duplicate check value.
         */
        public void setDuplicateCheck(String duplicateCheck) {
            // Null clears the field, while "" is rejected below.
            if (duplicateCheck == null) {
                this.duplicateCheck = "";
            } else if (duplicateCheck.Equals("")) {
                throw new TransactionProtocolException("Invalid request field: duplicate check.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                // Interning lets the == tests below compare by reference against the interned
                // literals behind CHECK, OVERRIDE and NO_CHECK. Removing it would make equal text
                // from another source fail the test.
                duplicateCheck = String.Intern(duplicateCheck);
                if (!(duplicateCheck == CHECK || duplicateCheck == OVERRIDE || duplicateCheck == NO_CHECK)) {
                    throw new TransactionProtocolException("Invalid request field: duplicate check is not one of the specified values.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                } else {
                    this.duplicateCheck = duplicateCheck;
                }
            }
        }

        /**
         * Sets the reversal reason to identify the reason for the reversal. One of the following values is valid:
         * CONNECTION_DROPPED: Request to reverse a purchase as a result of a declined response from payment server.
         * CONNECTION_TIMEOUT: Request to reverse a purchase as a result of payment server is not known. 
         * MAC_VERIFICATION_FAILURE: Request to reverse a purchase as a result of payment server is known but response was not received within a given time period. 
         * CUSTOMER_CANCELLATION: Request to reverse a purchase as a result of cancellation by the cardholder.
         * CHIP_TERMINAL_DECLINED: Request to reverse a purchase as a result of overseas EMV response declined and is to be sent to payment server for logging purposes only.
         *  
         * @param reversalReason the reason for the reversal.
         */
        public void setReversalReason(String reversalReason) {
            // Null clears the reason, while an empty string is rejected.
            if (reversalReason == null) {
                this.reversalReason = "";
            } else if ("".Equals(reversalReason)) {
                throw new TransactionProtocolException("Invalid request field: reversal reason.",
                        ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                // Interning here lets the == tests below compare by reference against the five
                // REVERSAL_ constants. Without it, equal text that was not interned would be
                // rejected.
                reversalReason = String.Intern(reversalReason);
                // Only the five REVERSAL_ values are accepted, with exact case.
                if (!(reversalReason == REVERSAL_CONNECTION_DROPPED
                            || reversalReason == REVERSAL_CONNECTION_TIMEOUT
                            || reversalReason == REVERSAL_MAC_VERIFICATION_FAILURE
                            || reversalReason == REVERSAL_CUSTOMER_CANCELLATION || reversalReason == REVERSAL_CHIP_TERMINAL_DECLINED)) {
                    throw new TransactionProtocolException("Invalid request field: reversal reason is not one of the specified values.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                } else {
                    this.reversalReason = reversalReason;
                }
            }
        }

        /**
         * Sets the account type.
         *  
         * @param accountType the account type. 1-Chequing and 0-Savings.
         */
        public void setAccountType(String accountType) {
            // Any non-null text is stored. Nothing limits it to ACCOUNTTYPE_CHEQUING or
            // ACCOUNTTYPE_SAVINGS.
            if (null == accountType) {
                this.accountType = "";
            } else {
                this.accountType = accountType;
            }
        }

        /**
         * Sets the language preference for the cardholder. 
         * Valid values are:
         * <pre>
         * LANUGAGE_ENGLISH (EN) - English
         * LANUGAGE_FRENCH (FR) - French
         * </pre>
         *  
         * @param language the language preference for the cardholder.
         */
        public void setLanguage(String language) {
            // Any non-null text is stored. EN and FR are not enforced.
            if (null == language) {
                this.language = "";
            } else {
                this.language = language;
            }
        }

        /**
         * Sets the user fee amount.
         *  
         * @param userFeeAmount the user fee amount.
         */
        public void setUserFeeAmount(double userFeeAmount) {
            // Zero fee is accepted. A negative value throws and keeps the previous value.
            if (userFeeAmount < 0) {
                throw new TransactionProtocolException("Invalid request field: user fee amount cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.userFeeAmount = userFeeAmount;
            }
        }

        /**
         * Sets the user fee amount.
         *  
         * @param userFeeAmount the user fee amount.
         */
        public void setUserFeeAmount(String userFeeAmount) {
            if (null == userFeeAmount) {
                // Null resets the user fee to -1 ("not set").
                this.userFeeAmount = -1;
            } else {
                try {
                    this.setUserFeeAmount(Double.Parse(userFeeAmount, CultureInfo.InvariantCulture));
                } catch (Exception) {
                    // Negative parsed values are also caught here and reported with this message.
                    throw new TransactionProtocolException("Invalid request field: user fee amount must be a numeric value.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the cash back amount.
         *  
         * @param cashBackAmount the cash back amount.
         */
        public void setCashBackAmount(double cashBackAmount) {
            // Zero cash back is accepted. A negative value throws and keeps the previous value.
            if (cashBackAmount < 0) {
                throw new TransactionProtocolException("Invalid request field: cash back amount cannot be negative.",
                        ResponseCodes.INVALID_REQUEST_FIELD);
            } else {
                this.cashBackAmount = cashBackAmount;
            }
        }

        /**
         * Sets the cash back amount.
         *  
         * @param cashBackAmount the cash back amount.
         */
        public void setCashBackAmount(String cashBackAmount) {
            if (null == cashBackAmount) {
                // Null resets the cash back amount to -1 ("not set").
                this.cashBackAmount = -1;
            } else {
                try {
                    this.setCashBackAmount(Double.Parse(cashBackAmount, CultureInfo.InvariantCulture));
                } catch (Exception) {
                    // A negative parsed value is also reported through this message.
                    throw new TransactionProtocolException("Invalid request field: cash back amount must be a numeric value.",
                            ResponseCodes.INVALID_REQUEST_FIELD);
                }
            }
        }

        /**
         * Sets the device terminal ID.
         *  
         * @param deviceTerminalId the device terminal ID.
         */
        public void setDeviceTerminalId(String deviceTerminalId) {
            if (null == deviceTerminalId) {
                this.deviceTerminalId = "";
            } else {
                this.deviceTerminalId = deviceTerminalId;
            }
        }

        /**
         * Sets the message authentication code (MAC). It should be an eight bytes value represented in hex digits.
         *  
         * @param messageAuthenticationCode the message authentication code (MAC).
         */
        public void setMessageAuthenticationCode(String messageAuthenticationCode) {
            // Neither the length nor the hex form of the MAC is checked; any non-null text is
            // stored.
            if (null == messageAuthenticationCode) {
                this.messageAuthenticationCode = "";
            } else {
                this.messageAuthenticationCode = messageAuthenticationCode;
            }
        }

        /**
         * Sets the encrypted personal identification number. This should be an encrypted value represented in hex digits.
         *  
         * @param encryptedPin the encrypted personal identification number.
         */
        public void setEncryptedPin(String encryptedPin) {
            // The PIN block is stored as given, and its format is not checked. It is URL-encoded
            // only when the post string is built.
            if (null == encryptedPin) {
                this.encryptedPin = "";
            } else {
                this.encryptedPin = encryptedPin;
            }
        }

        /**
         * Gets all the mandatory and optional attributes as a string.
         *  
         * @return the attribute string.
         */
        internal override String getPostString() {
            // The pairs are written in a fixed order with paramSeparator between them. Every field
            // is always present except pos_sequence_number, even when its value is empty or -1.
            StringBuilder post = new StringBuilder();

            // The base request's fields come first. This class's own pairs are appended right
            // after them, starting with transaction_type, and no separator is added between the
            // two parts here.
            post.Append(base.getPostString());

            // The transaction type is always INTERAC for this request, whatever charge type is
            // set.
            post.Append("transaction_type=INTERAC");

            post.Append(paramSeparator);
            post.Append("charge_type=");
            // String fields hold "" rather than null, because the setters normalise null, so unset
            // fields are sent as empty values such as charge_type=.
            post.Append(HttpUtility.UrlEncode(getChargeType(), encoding8859));

            post.Append(paramSeparator);
            post.Append("charge_total=");
            // An amount that was never set still holds the -1 sentinel, so the pair is sent as
            // charge_total=-1. The same applies to the other amount fields below.
            post.Append(getChargeTotal().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("order_id=");
            // String values are URL-encoded in ISO-8859-1, so characters outside that set cannot
            // be represented as they are.
            post.Append(HttpUtility.UrlEncode(getOrderId(), encoding8859));

            post.Append(paramSeparator);
            post.Append("order_description=");
            post.Append(HttpUtility.UrlEncode(getOrderDescription(), encoding8859));

            post.Append(paramSeparator);
            post.Append("order_user_id=");
            post.Append(HttpUtility.UrlEncode(getOrderUserId(), encoding8859));

            post.Append(paramSeparator);
            post.Append("tax_amount=");
            post.Append(getTaxAmount().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("tip_amount=");
            post.Append(getTipAmount().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("shipping_charge=");
            // The shipping charge has only a private getter, and this is where it is read. An
            // unset charge is sent as -1.
            post.Append(getShippingCharge().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("bill_first_name=");
            post.Append(HttpUtility.UrlEncode(getBillFirstName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_middle_name=");
            post.Append(HttpUtility.UrlEncode(getBillMiddleName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_last_name=");
            post.Append(HttpUtility.UrlEncode(getBillLastName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_customer_title=");
            post.Append(HttpUtility.UrlEncode(getBillCustomerTitle(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_company=");
            post.Append(HttpUtility.UrlEncode(getBillCompany(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_address_one=");
            post.Append(HttpUtility.UrlEncode(getBillAddressOne(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_address_two=");
            post.Append(HttpUtility.UrlEncode(getBillAddressTwo(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_city=");
            post.Append(HttpUtility.UrlEncode(getBillCity(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_state_or_province=");
            post.Append(HttpUtility.UrlEncode(getBillStateOrProvince(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_postal_code=");
            post.Append(HttpUtility.UrlEncode(getBillPostalCode(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_country_code=");
            post.Append(HttpUtility.UrlEncode(getBillCountryCode(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_email=");
            post.Append(HttpUtility.UrlEncode(getBillEmail(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_phone=");
            post.Append(HttpUtility.UrlEncode(getBillPhone(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_fax=");
            post.Append(HttpUtility.UrlEncode(getBillFax(), encoding8859));

            post.Append(paramSeparator);
            post.Append("bill_note=");
            post.Append(HttpUtility.UrlEncode(getBillNote(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_first_name=");
            post.Append(HttpUtility.UrlEncode(getShipFirstName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_middle_name=");
            post.Append(HttpUtility.UrlEncode(getShipMiddleName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_last_name=");
            post.Append(HttpUtility.UrlEncode(getShipLastName(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_customer_title=");
            post.Append(HttpUtility.UrlEncode(getShipCustomerTitle(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_company=");
            post.Append(HttpUtility.UrlEncode(getShipCompany(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_address_one=");
            post.Append(HttpUtility.UrlEncode(getShipAddressOne(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_address_two=");
            post.Append(HttpUtility.UrlEncode(getShipAddressTwo(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_city=");
            post.Append(HttpUtility.UrlEncode(getShipCity(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_state_or_province=");
            post.Append(HttpUtility.UrlEncode(getShipStateOrProvince(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_postal_code=");
            post.Append(HttpUtility.UrlEncode(getShipPostalCode(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_country_code=");
            post.Append(HttpUtility.UrlEncode(getShipCountryCode(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_email=");
            post.Append(HttpUtility.UrlEncode(getShipEmail(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_phone=");
            post.Append(HttpUtility.UrlEncode(getShipPhone(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_fax=");
            post.Append(HttpUtility.UrlEncode(getShipFax(), encoding8859));

            post.Append(paramSeparator);
            post.Append("ship_note=");
            post.Append(HttpUtility.UrlEncode(getShipNote(), encoding8859));

            post.Append(paramSeparator);
            post.Append("purchase_order_number=");
            post.Append(HttpUtility.UrlEncode(getPurchaseOrderNumber(), encoding8859));

            post.Append(paramSeparator);
            post.Append("transaction_condition_code=");
            // The condition code is sent as a plain integer and is never range-checked. The
            // default is 0.
            post.Append(getTransactionConditionCode());

            post.Append(paramSeparator);
            post.Append("order_customer_id=");
            post.Append(HttpUtility.UrlEncode(getOrderCustomerId(), encoding8859));

            post.Append(paramSeparator);
            post.Append("track2=");
            post.Append(HttpUtility.UrlEncode(getTrack2(), encoding8859));

            post.Append(paramSeparator);
            post.Append("buyer_code=");
            post.Append(HttpUtility.UrlEncode(getBuyerCode(), encoding8859));

            post.Append(paramSeparator);
            post.Append("invoice_number=");
            post.Append(HttpUtility.UrlEncode(getInvoiceNumber(), encoding8859));

            post.Append(paramSeparator);
            post.Append("tax_exempt=");
            // This value is URL-encoded like the other string fields.
            post.Append(HttpUtility.UrlEncode(getTaxExempt(), encoding8859));

            post.Append(paramSeparator);
            post.Append("duplicate_check=");
            post.Append(HttpUtility.UrlEncode(getDuplicateCheck(), encoding8859));

            post.Append(paramSeparator);
            post.Append("reversal_reason=");
            post.Append(HttpUtility.UrlEncode(getReversalReason(), encoding8859));

            post.Append(paramSeparator);
            post.Append("account_type=");
            // The account type is sent as stored; it has no validation beyond null normalisation.
            post.Append(HttpUtility.UrlEncode(getAccountType(), encoding8859));

            post.Append(paramSeparator);
            post.Append("cash_back_amount=");
            // An unset cash back amount is sent as -1.
            post.Append(getCashBackAmount().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("user_fee_amount=");
            // An unset user fee is sent as -1.
            post.Append(getUserFeeAmount().ToString(CultureInfo.InvariantCulture));

            post.Append(paramSeparator);
            post.Append("device_terminal_id=");
            post.Append(HttpUtility.UrlEncode(getDeviceTerminalId(), encoding8859));

            post.Append(paramSeparator);
            post.Append("personal_identification_number=");
            // The encrypted PIN travels under the field name personal_identification_number.
            post.Append(HttpUtility.UrlEncode(getEncryptedPin(), encoding8859));

            post.Append(paramSeparator);
            post.Append("language=");
            // The language is sent as stored, and it may be any text, not only EN or FR.
            post.Append(HttpUtility.UrlEncode(getLanguage(), encoding8859));

            post.Append(paramSeparator);
            post.Append("message_authentication_code=");
            // The MAC is URL-encoded like the other string fields.
            post.Append(HttpUtility.UrlEncode(getMessageAuthenticationCode(), encoding8859));

            // For a KEY_CHANGE request the pos_sequence_number pair is left out of the post string
            // entirely, not sent as 0. Every other charge type, including an unset ("") one, sends
            // the stored number.
            if (!KEY_CHANGE.Equals(getChargeType())) {
                post.Append(paramSeparator);
                post.Append("pos_sequence_number=");
                // The default of 0 is sent if the sequence number was never set.
                post.Append(getPosSequenceNumber());
            }

            post.Append(paramSeparator);
            post.Append("emv_data=");
            // If setEmvData was given null, this encodes a null value. Every other string field
            // always holds at least "".
            post.Append(HttpUtility.UrlEncode(getEmvData(), encoding8859));

            post.Append(paramSeparator);
            post.Append("cat_level_indicator=");
            // The default CAT level indicator is 0 and is always sent.
            post.Append(getCatLevelIndicator().ToString());

            post.Append(paramSeparator);
            post.Append("fall_back_flag=");
            // A bool appends as "True" or "False".
            post.Append(hasFallBackFlag());

            return post.ToString();
        }

        /**
         * Sets the purchase order number.
         *  
         * @param purchaseOrderNumber the purchase order number.
         */
        public void setPurchaseOrderNumber(String purchaseOrderNumber) {
            if (null == purchaseOrderNumber) {
                this.purchaseOrderNumber = "";
            } else {
                this.purchaseOrderNumber = purchaseOrderNumber;
            }
        }

        /**
         * Sets the transaction condition code. This should be one of the following values:
         *  
         * 60 : Card holder present, at Merchant location.
         * 16 : Card holder present, EMV chip and PIN entered. 
         * 17 : Card holder present, EMV chip and signature.
         * 18 : Card holder present, NFC contact less chip read. 
         * 19 : Card holder present, NFC contact less magnetic stripe read.
         *  
         * @param tcc the transaction condition code.
         */
        public void setTransactionConditionCode(int tcc) {
            // No range check is done here, so any int is stored and sent, including codes outside
            // the TCC_ constants.
            this.tcc = tcc;
        }

        /**
         * Sets the physical POS Interac sequence number. Must be unique for each Interac transaction.
         *  
         * @param posSequenceNumber POS sequence number to use for the transaction. This value must be unique within a range of 1 to 99.
         */
        public void setPosSequenceNumber(int posSequenceNumber) {
            // The 1 to 99 range and uniqueness described above are not enforced here. The value is
            // sent as given for every charge type except KEY_CHANGE.
            this.posSequenceNumber = posSequenceNumber;
        }

        /**
         * Sets the customer Id.
         *  
         * @param orderCustomerId the customer id.
         */
        public void setOrderCustomerId(String orderCustomerId) {
            if (null == orderCustomerId) {
                this.orderCustomerId = "";
            } else {
                this.orderCustomerId = orderCustomerId;
            }
        }

        /**
         * Sets the card track data. Because special characters may be part of the track data, it is recommended to pass the track data as an encoded string.
         *  
         * @param track2 the card track data.
         */
        public void setTrack2(String track2) {
            // Track data is stored unchanged. URL encoding happens in getPostString, so callers
            // that pre-encode it will have it encoded a second time.
            if (null == track2) {
                this.track2 = "";
            } else {
                this.track2 = track2;
            }
        }

        /**
         * Sets the tax exempt identification number.
         *  
         * @param taxExempt the taxExempt to set.
         */
        public void setTaxExempt(String taxExempt) {
            if (null == taxExempt) {
                this.taxExempt = "";
            } else {
                this.taxExempt = taxExempt;
            }
        }

        /**
         * Sets the invoice number.
         *  
         * @param invoiceNumber the last invoice number used
         */
        public void setInvoiceNumber(String invoiceNumber) {
            if (null == invoiceNumber) {
                this.invoiceNumber = "";
            } else {
                this.invoiceNumber = invoiceNumber;
            }
        }

        /**
         * Gets EMV data. This field will be set only when it is read off the chip.
         *  
         * @return the emvData.
         */
        public String getEmvData() {
            return emvData;
        }

        /**
         * Sets EMV data. This field will be set only when it is read off the chip.
         *  
         * @param emvData the emvData to set.
         */
        public void setEmvData(String emvData) {
            // Unlike the other string setters, null is not replaced with "".
            this.emvData = emvData;
        }

        /**
         * Gets the CAT level indicator.
         *  
         * @return the CAT level indicator.
         */
        public int getCatLevelIndicator() {
            return this.catLevelIndicator;
        }

        /**
         * Sets the CAT level indicator.
         *  
         * @param catLevelIndicator the CAT level indicator to set.
         */
        public void setCatLevelIndicator(int catLevelIndicator) {
            // This is stored without validation and always sent in the post string.
            this.catLevelIndicator = catLevelIndicator;
        }

        /**
         * Gets the fall back flag.
         *  
         * @return the fall back flag.
         */
        public bool hasFallBackFlag() {
            return fallBackFlag;
        }

        /**
         * Sets the fall back flag.
         *  
         * @param fallBackFlag the fall back flag to set.
         */
        public void setFallBackFlag(bool fallBackFlag) {
            // This is sent as "True" or "False" in fall_back_flag.
            this.fallBackFlag = fallBackFlag;
        }
    }
}
