/*
 * Holds the data read from a magnetic-stripe card swipe and turns it into card fields. A caller
 * sets RawData and calls SplitRawIntoTracks to cut it into three track strings. The ParseTrack
 * methods then fill the account, name and expiry, and, when track 3 starts with '|', the encrypted
 * reader fields behind the E-prefixed properties. ParseTrackI and ParseTrackII both write Account,
 * ExpDate, FirstFour and LastFour, so whichever runs later wins wherever its fields are present.
 * CardValid applies the Luhn check to the account, GetCardType and CardType map its leading digits
 * to a card brand, and DebitCard adds PIN data to the same contract.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// Serialized as a data contract, and the private backing fields are marked DataMember too, so
    /// the reader fields are carried by their fields even though most E-prefixed setters discard
    /// their value.
    /// </summary>
    [KnownType(typeof(DebitCard))]
    [Serializable]
    [DataContract]
    public class CreditCard
    {
        /// <summary>
        /// ParseTrackIII sets this to true when track 3 begins with '|' and resets it to false when
        /// that parse throws.
        /// </summary>
        [DataMember]
        private bool _IsEncrypted = false;
        /// <summary>
        /// Assignments through this property are discarded, so the flag is read back from the
        /// private field.
        /// </summary>
        [DataMember]
        public bool IsEncrypted
        {
            get { return _IsEncrypted; }
            set { }
        }
        /// <summary>
        /// Like the other E-prefixed properties up to ESessionID, the setter drops its value, and
        /// the getter reads back a field that ParseTrackIII fills from track 3.
        /// </summary>
        [DataMember]
        public string EReaderStatus
        {
            get { return this._ReaderStatus; }
            set { }
        }
        [DataMember]
        public string ETrackI
        {
            get { return this._ETrackI; }
            set { }
        }
        [DataMember]
        public string ETrackII
        {
            get { return this._ETrackII; }
            set { }
        }
        [DataMember]
        public string ETrackIII
        {
            get { return this._ETrackIII; }
            set { }
        }
        [DataMember]
        public string EMagnaPrintStatus
        {
            get { return this._MagnaPrintStatus; }
            set { }
        }
        [DataMember]
        public string EMagnaPrintData
        {
            get { return this._MagnaPrintData; }
            set { }
        }
        [DataMember]
        public string EDeviceSerialNumber
        {
            get { return this._DeviceSerialNumber; }
            set { }
        }
        [DataMember]
        public string ESessionID
        {
            get { return this._SessionID; }
            set { }
        }
        /// <summary>
        /// Unlike the other E-prefixed properties, this one can be assigned directly, and
        /// ParseTrackIII overwrites it from split[9] of an encrypted track 3.
        /// </summary>
        [DataMember]
        public string EDUKPTKeySerialNumber
        {
            get { return this._DUKPTKeySerialNumber; }
            set { this._DUKPTKeySerialNumber = value; }
        }

        [DataMember]
        private string _ReaderStatus = string.Empty;
        [DataMember]
        private string _ETrackI = string.Empty;
        [DataMember]
        private string _ETrackII = string.Empty;
        [DataMember]
        private string _ETrackIII = string.Empty;
        [DataMember]
        private string _MagnaPrintStatus = string.Empty;
        [DataMember]
        private string _MagnaPrintData = string.Empty;
        [DataMember]
        private string _DeviceSerialNumber = string.Empty;
        [DataMember]
        private string _SessionID = string.Empty;
        [DataMember]
        private string _DUKPTKeySerialNumber = string.Empty;
        /// <summary>
        /// Filled from the last element, split[10], of an encrypted track 3, and it has no public
        /// accessor.
        /// </summary>
        [DataMember]
        private string _CRC = string.Empty;
        /// <summary>
        /// Account, FirstFour, LastFour and ExpDate are written by ParseTrackI and ParseTrackII,
        /// and ExpDate is stored month first, as MMYY.
        /// </summary>
        [DataMember]
        public string Account = string.Empty;
        [DataMember]
        public string FirstFour = string.Empty;
        [DataMember]
        public string LastFour = string.Empty;
        [DataMember]
        public string ExpDate = string.Empty;
        /// <summary>
        /// The whole swipe string, which SplitRawIntoTracks cuts into TrackI, TrackII and TrackIII
        /// at each '?'.
        /// </summary>
        [DataMember]
        public string RawData = string.Empty;
        [DataMember]
        public string TrackI = string.Empty;
        [DataMember]
        public string TrackII = string.Empty;
        [DataMember]
        public string TrackIII = string.Empty;
        [DataMember]
        public string FirstName = string.Empty;
        [DataMember]
        public string LastName = string.Empty;
        [DataMember]
        public string Address = string.Empty;
        [DataMember]
        public string Zip = string.Empty;
        [DataMember]
        public string CVV2 = string.Empty;
        [DataMember]
        public string Name = string.Empty;
        [DataMember]
        public string PayerIdentifierToken = string.Empty;
        /// <summary>
        /// Starts as an empty array, not null.
        /// </summary>
        [DataMember]
        public byte[] Signature = new byte[0];
        [DataMember]
        public string ReceiptInfo = string.Empty;
        /// <summary>
        /// When this is anything other than Unknown, GetCardType returns it instead of reading the
        /// account prefix.
        /// </summary>
        [DataMember]
        public CardType CardTypeFromDevice = Processing.CardType.Unknown;
        public CreditCard()
        {

        }
        /// <summary>
        /// Works on the trimmed account and needs at least four characters, so a null or shorter
        /// account gives an empty string. Example: " 4111111111111111 " gives "4111" here and
        /// "1111" from AccountLastFour.
        /// </summary>
        public string AccountFirstFour()
        {
            string retValue = string.Empty;
            if (Account != null && Account.Trim().Length > 3)
            {
                retValue = Account.Trim().Substring(0, 4);
            }
            return retValue;
        }
        /// <summary>
        /// Same rule as AccountFirstFour, taking the last four characters of the trimmed account
        /// instead.
        /// </summary>
        public string AccountLastFour()
        {
            string retValue = string.Empty;
            if (Account != null && Account.Trim().Length > 3)
            {
                retValue = Account.Trim().Substring(Account.Trim().Length - 4);
            }
            return retValue;
        }
        /// <summary>
        /// Splits on '?' and keeps at most the first three pieces, and a track with no matching
        /// piece keeps its previous value. Example: "%B...?;...?" gives TrackI "%B...", TrackII
        /// ";..." and TrackIII "", the empty text after the final '?'.
        /// </summary>
        public void SplitRawIntoTracks()
        {
            string[] split = RawData.Split(Convert.ToChar("?"));
            if (split.Length > 0)
            {
                TrackI = split[0];
            }
            if (split.Length > 1)
            {
                TrackII = split[1];
            }
            if (split.Length > 2)
            {
                TrackIII = split[2];
            }
        }
        /// <summary>
        /// Track 1 fields are separated by '^': account, then a name as LAST/FIRST, then data
        /// beginning with the expiry as YYMM. The first two characters of the account field are
        /// dropped, so "%B4111111111111111" gives Account "4111111111111111", and the name field
        /// "LAST/FIRST" gives Name "FIRST LAST".
        /// </summary>
        public void ParseTrackI()
        {
            string[] split = TrackI.Split(Convert.ToChar("^"));
            if (split.Length > 0 && split[0].Length > 1)
            {
                Account = split[0].Substring(2);
            }
            if (!string.IsNullOrEmpty(Account) && Account.Length > 3)
            {
                FirstFour = Account.Substring(0, 4);
                LastFour = Account.Substring(Account.Length - 4, 4);
            }
            if (split.Length > 1)
            {
                string[] name = split[1].Split(Convert.ToChar("/"));
                if (name.Length > 0) { LastName = name[0].Trim(); }
                if (name.Length > 1) { FirstName = name[1].Trim(); }
                // With no '/' in the name field, FirstName keeps its previous value, which is
                // empty by default, so Name then starts with a space.
                Name = FirstName + " " + LastName;
                // The expiry is read only from a third field of at least four characters.
                // Example: "2512" gives "1225".
                if (split.Length > 2 && split[2].Length > 3)
                {
                    ExpDate = split[2].Substring(2, 2) + split[2].Substring(0, 2);
                }
            }
        }
        /// <summary>
        /// Track 2 is laid out as start sentinel plus account, then '=', then expiry as YYMM.
        /// Fields that are missing or too short are skipped.
        /// </summary>
        public void ParseTrackII()
        {
            string[] split = TrackII.Split(Convert.ToChar("="));
            // Split always returns at least one element, so split[0] exists even when there is no
            // '='. In that case the whole string after the first character becomes Account.
            if (split[0].Length > 0)
            {
                // Substring(1) drops the start sentinel, and an empty part before '=' leaves any
                // Account set by ParseTrackI in place. Example: ";4111111111111111=2512..." gives
                // Account "4111111111111111", ExpDate "1225", FirstFour "4111" and LastFour
                // "1111".
                Account = split[0].Substring(1);
            }
            if (split.Length > 1 && split[1].Length > 3)
            {
                ExpDate = split[1].Substring(2, 2) + split[1].Substring(0, 2);
            }
            if (!string.IsNullOrEmpty(Account) && Account.Length > 3)
            {
                FirstFour = Account.Substring(0, 4);
                LastFour = Account.Substring(Account.Length - 4, 4);
            }
        }

        /// <summary>
        /// Only a track 3 that starts with '|' is treated as encrypted reader output, and any other
        /// value leaves the existing fields as they are. Splitting on '|' leaves an empty element
        /// before the first pipe, so the fields sit at split[1] to split[10].
        /// </summary>
        public void ParseTrackIII()
        {
            try
            {
                if (TrackIII[0] == '|')
                {
                    this._IsEncrypted = true;
                    string[] split = TrackIII.Split(Convert.ToChar("|"));
                    this._ReaderStatus = split[1];
                    this._ETrackI = split[2];
                    this._ETrackII = split[3];
                    this._ETrackIII = split[4];
                    this._MagnaPrintStatus = split[5];
                    this._MagnaPrintData = split[6];
                    this._DeviceSerialNumber = split[7];
                    this._SessionID = split[8];
                    this._DUKPTKeySerialNumber = split[9];
                    this._CRC = split[10];
                }
            }
            catch (Exception)
            {
                // An empty or null TrackIII, or one with fewer than eleven pipe-separated
                // elements, throws inside the try, and every reader field is then cleared. A short
                // record therefore never leaves some fields newly set and others stale.
                this._IsEncrypted = false;
                this._ReaderStatus = "";
                this._ETrackI = "";
                this._ETrackII = "";
                this._ETrackIII = "";
                this._MagnaPrintStatus = "";
                this._MagnaPrintData = "";
                this._DeviceSerialNumber = "";
                this._SessionID = "";
                this._DUKPTKeySerialNumber = "";
                this._CRC = "";
            }
        }
        /// <summary>
        /// Runs the Luhn check on the stored Account as it is, without trimming.
        /// </summary>
        public bool CardValid()
        {
            return CardValid(Account);
        }
        /// <summary>
        /// Accepts only 13 to 16 characters and returns false for any other length. Walking from
        /// the right, the 1st, 3rd and later alternate digits are added as they are, and the others
        /// are doubled, with a two-digit result counted as 1 plus its last digit. Each pass moves
        /// two places, through the loop's i-- and the one inside. Example: "4111111111111111" sums
        /// 8 from the undoubled ones, 14 from seven doubled ones and 8 from the doubled leading 4,
        /// giving 30, which is valid.
        /// </summary>
        public static bool CardValid(string sAccount)
        {
            Boolean bReturn = false;
            int[] iNum = new int[16];
            int iCardLength = sAccount.Length;
            int iSum = 0;
            if (iCardLength > 16)
            {
                return bReturn;
            }
            if (iCardLength >= 13)
            {
                for (int i = iCardLength - 1; i >= 0; i--)
                {
                    // Subtracting 48, the character code of '0', turns a digit character into its
                    // value.
                    iNum[i] = Convert.ToChar(sAccount.Substring(i, 1)) - 48;
                    if (iNum[i] > 9)
                    {
                        iSum = iSum + 1 + (iNum[i] - 10);
                    }
                    else
                    {
                        iSum = iSum + iNum[i];
                    }
                    i--;
                    if (i >= 0)
                    {
                        iNum[i] = (Convert.ToChar(sAccount.Substring(i, 1)) - 48) * 2;
                        if (iNum[i] > 9)
                        {
                            iSum = iSum + 1 + (iNum[i] - 10);
                        }
                        else { iSum = iSum + iNum[i]; }
                    }
                }
                if (iSum % 10 == 0)
                {
                    bReturn = true;
                }
            }
            return bReturn;
        }
        /// <summary>
        /// A type reported by the device wins, and otherwise the first four characters of the
        /// trimmed account are classified.
        /// </summary>
        public CardType GetCardType()
        {
            if (CardTypeFromDevice != Processing.CardType.Unknown)
            {
                return CardTypeFromDevice;
            }
            return GetCardType(AccountFirstFour());
        }
        /// <summary>
        /// Only the prefixes in the switch are recognised, and null, strings under four characters
        /// and all other prefixes return Unknown. The numeric checks use Convert.ToInt16, which
        /// throws FormatException if those characters are not digits. Examples: "3012" has 301 in
        /// the 300 to 305 range and gives DinersCarteBlanche, "3528" falls through to JCB, "5412"
        /// gives MasterCard and "5012" gives Unknown.
        /// </summary>
        public CardType GetCardType(string firstfour)
        {
            if (firstfour != null && firstfour.Length >= 4)
            {
                switch (firstfour.Substring(0, 1))
                {
                    case "1":
                        if (firstfour == "1800")
                        {
                            return Processing.CardType.JCB;
                        }
                        break;
                    case "2":
                        //JCB, enRoute
                        if (firstfour == "2131")
                        {
                            return Processing.CardType.JCB;
                        }
                        if (firstfour == "2014" || firstfour == "2149")
                        {
                            return Processing.CardType.enRoute;
                        }
                        break;
                    case "3":
                        //American Express, Diners, JCB
                        if (firstfour.Substring(0, 2) == "34" || firstfour.Substring(0, 2) == "37")
                        {
                            return Processing.CardType.AmericanExpress;
                        }
                        if ((Convert.ToInt16(firstfour.Substring(0, 3)) > 299 && Convert.ToInt16(firstfour.Substring(0, 3)) < 306) || firstfour.Substring(0, 2) == "36" || firstfour.Substring(0, 2) == "38")
                        {
                            return Processing.CardType.DinersCarteBlanche;
                        }
                        // Any prefix starting with 3 that is neither American Express nor Diners
                        // is reported as JCB.
                        return Processing.CardType.JCB;
                    case "4":
                        //Visa
                        return Processing.CardType.Visa;
                    case "5":
                        //MasterCard
                        if (Convert.ToInt16(firstfour.Substring(0, 2)) > 50 && Convert.ToInt16(firstfour.Substring(0, 2)) < 56)
                        {
                            return Processing.CardType.MasterCard;
                        }
                        break;
                    case "6":
                        //Discover
                        if (firstfour == "6011")
                        {
                            return Processing.CardType.Discover;
                        }
                        break;
                }
            }
            return Processing.CardType.Unknown;
        }
        /// <summary>
        /// Passes the untrimmed Account, a string, so this resolves to the static string overload
        /// rather than the enum one and returns that overload's names.
        /// </summary>
        public string CardType()
        {
            return CardType(Account);
        }
        /// <summary>
        /// Maps the enum to display names. DinersClub and DinersCarteBlanche both give "Diners
        /// Club", and any value not listed, including Unknown, gives "Unknown".
        /// </summary>
        public string CardType(Processing.CardType card)
        {
            switch (card)
            {
                case Processing.CardType.AmericanExpress:
                    return "American Express";
                case Processing.CardType.DinersClub:
                case Processing.CardType.DinersCarteBlanche:
                    return "Diners Club";
                case Processing.CardType.Discover:
                    return "Discover";
                case Processing.CardType.enRoute:
                    return "enRoute";
                case Processing.CardType.JCB:
                    return "JCB";
                case Processing.CardType.MasterCard:
                    return "MasterCard";
                case Processing.CardType.RevolutionCard:
                    return "Revolution";
                case Processing.CardType.Visa:
                    return "Visa";
            }
            return "Unknown";
        }
        /// <summary>
        /// Classifies the untrimmed account by prefix and returns a display name, staying "Unknown"
        /// when no case matches or the string is null or under four characters. Its Diners name is
        /// "Diners/Carte Blanche", which differs from the enum overload's "Diners Club".
        /// </summary>
        public static string CardType(string sAccount)
        {
            string sCardType = "Unknown";
            if (sAccount != null && sAccount.Length >= 4)
            {
                switch (sAccount.Substring(0, 1))
                {
                    case "1":
                        if (sAccount.Substring(0, 4) == "1800" || sAccount.Substring(0, 4) == "2131")
                        {
                            sCardType = "JCB";
                        }
                        break;
                    case "2":
                        //enRoute
                        if (sAccount.Substring(0, 4) == "2014" || sAccount.Substring(0, 4) == "2149")
                        {
                            sCardType = "enRoute";
                        }
                        break;
                    case "3":
                        //American Express, Diners, JCB
                        if (sAccount.Substring(0, 2) == "34" || sAccount.Substring(0, 2) == "37")
                        {
                            sCardType = "American Express";
                        }
                        else if ((Convert.ToInt16(sAccount.Substring(0, 3)) > 299 && Convert.ToInt16(sAccount.Substring(0, 3)) < 306) || sAccount.Substring(0, 2) == "36" || sAccount.Substring(0, 2) == "38")
                        {
                            sCardType = "Diners/Carte Blanche";
                        }
                        else
                        {
                            sCardType = "JCB";
                        }
                        break;
                    case "4":
                        //Visa
                        sCardType = "Visa";
                        break;
                    case "5":
                        //MasterCard
                        if (Convert.ToInt16(sAccount.Substring(0, 2)) > 50 && Convert.ToInt16(sAccount.Substring(0, 2)) < 56)
                        {
                            sCardType = "MasterCard";
                        }
                        break;
                    case "6":
                        //Discover
                        if (sAccount.Substring(0, 4) == "6011")
                        {
                            sCardType = "Discover";
                        }
                        break;
                }
            }
            return sCardType;
        }

    }

    /// <summary>
    /// A CreditCard that also carries PIN data. CreditCard's KnownType lets a contract that declares
    /// the base type carry this subtype as well.
    /// </summary>
    [KnownType(typeof(CreditCard))]
    [Serializable]
    [DataContract]
    public class DebitCard : Processing.CreditCard
    {
        /// <summary>
        /// This key serial number is kept apart from the inherited EDUKPTKeySerialNumber, which
        /// ParseTrackIII fills from track 3.
        /// </summary>
        [DataMember]
        private string _keySerialNumber = string.Empty;
        [DataMember]
        public string KeySerialNumber
        {
            get
            {
                return this._keySerialNumber;
            }
            set
            {
                this._keySerialNumber = value;
            }
        }

        /// <summary>
        /// Stored exactly as the caller sets it, and this class does not transform or check it.
        /// </summary>
        [DataMember]
        private string _encryptedPin = string.Empty;
        [DataMember]
        public string EncryptedPin
        {
            get
            {
                return this._encryptedPin;
            }
            set
            {
                this._encryptedPin = value;
            }
        }

        public DebitCard()
        {

        }
    }
}
