/*
 * Maps two-letter uppercase country codes to an uppercase country name and to a three-digit
 * numeric code, and reports whether a code is known. Each code is held in a public static readonly
 * string field. getCountry and getNumericCountryCode each run one long chain of if-tests against
 * those fields, returning at the first match and null when nothing matches. isValidCountryCode
 * just checks getCountry's result, so the codes getCountry recognises are exactly the codes this
 * class treats as valid. No state changes after type initialisation, no call order is needed, and
 * the region headings only group the fields for reading.
 */
using System;

namespace Renvitix
{
	/// <summary>
	/// Summary description for CountryCodes.
	/// </summary>
	public class CountryCodes
	{
		// AFRICA

		public static readonly string ALGERIA = "DZ";

		/// <summary>
		/// Every code field is static readonly rather than const. Its value is set when the type
		/// initialises and cannot serve as a case label in a switch elsewhere, so callers compare
		/// against it at run time, as both lookups here do. Codes are stored in upper case, and
		/// string == compares ordinally and case-sensitively. So "bj" or " BJ" will not match this
		/// field, and both lookups return null for them.
		/// </summary>
		public static readonly string BENIN = "BJ";

		/// <summary>
		/// Field names and code letters need not match: this field is "BW", GERMANY is "DE" and
		/// SWITZERLAND is "CH". Callers should take codes from these fields rather than build them
		/// from a country's name.
		/// </summary>
		public static readonly string BOTSWANA = "BW";

		public static readonly string BURKINA_FASO = "BF";

		public static readonly string BURUNDI = "BI";

		public static readonly string CAMEROON = "CM";

		public static readonly string CAPE_VERDE = "CV";

		public static readonly string CENTRAL_AFRICAN_REPUBLIC = "CF";

		public static readonly string CHAD = "TD";

		public static readonly string COMOROS = "KM";

		/// <summary>
		/// "CG" is separate from the "ZR" and "CD" codes declared later. It resolves to "CONGO" and
		/// "178", while those two resolve to a different name and to "180".
		/// </summary>
		public static readonly string CONGO = "CG";

		/// <summary>
		/// getCountry returns "COTE DIVOIRE" for this code. Returned names hold only uppercase
		/// letters and spaces, so punctuation that a display might expect is not present.
		/// </summary>
		public static readonly string COTE_DIVOIRE = "CI";

		public static readonly string DJIBOUTI = "DJ";

		public static readonly string EGYPT = "EG";

		public static readonly string EQUATORIAL_GUINEA = "GQ";

		public static readonly string ERITREA = "ER";

		public static readonly string ETHIOPIA = "ET";

		public static readonly string GABON= "GA";

		public static readonly string GAMBIA = "GM";

		public static readonly string GHANA = "GH";

		public static readonly string GUINEA = "GN";

		public static readonly string GUINEA_BISSAU = "GW";

		public static readonly string KENYA = "KE";

		public static readonly string LESOTHO = "LS";

		public static readonly string LIBERIA = "LR";

		public static readonly string MADAGASCAR = "MG";

		public static readonly string MALAWI = "MW";

		public static readonly string MALI = "ML";

		public static readonly string MAURITANIA = "MR";

		public static readonly string MAYOTTE = "YT";

		public static readonly string MOROCCO = "MA";

		public static readonly string MOZAMBIQUE = "MZ";

		public static readonly string NAMIBIA = "NA";

		public static readonly string NIGER = "NE";

		public static readonly string NIGERIA = "NG";

		public static readonly string REUNION = "RE";

		public static readonly string SAO_TOME_AND_PRINCIPE = "ST";

		public static readonly string SENEGAL = "SN";

		public static readonly string SIERRA_LEONE = "SL";

		public static readonly string SOMALIA = "SO";

		public static readonly string SOUTH_AFRICA = "ZA";

		/// <summary>
		/// Fields named with a ST_ prefix come back from getCountry with the abbreviation kept, for
		/// example "ST HELENA". Code that matches on the returned name has to use that exact form.
		/// </summary>
		public static readonly string ST_HELENA = "SH";

		public static readonly string SUDAN = "SD";

		public static readonly string SWAZILAND = "SZ";

		public static readonly string TANZANIA = "TZ";

		public static readonly string TOGO = "TG";

		public static readonly string TUNISIA = "TN";

		public static readonly string UGANDA = "UG";

		public static readonly string WESTERN_SAHARA = "EH";

		//Also know as Congo, The democratic republic of,
		//now D.R. Congo.
		public static readonly string ZAIRE = "ZR";

		/// <summary>
		/// "ZR" above and DEMOCRATIC_REPUBLIC_OF_THE_CONGO ("CD") near the end are two distinct
		/// codes. Both lookups fold them into one entry, so both pass isValidCountryCode and both
		/// yield the same name and numeric code.
		/// </summary>
		public static readonly string ZAMBIA = "ZM";

		public static readonly string ZIMBABWE = "ZW";

		// ASIA

		public static readonly string ANTARCTICA = "AQ";

		/// <summary>
		/// The section headings have no effect on lookups. ANTARCTICA sits under the ASIA heading
		/// and BAHRAIN under OTHER, but a code's result depends only on its value.
		/// </summary>
		public static readonly string AFGHANISTAN= "AF";

		public static readonly string BANGLADESH = "BD";

		public static readonly string BHUTAN = "BT";

		public static readonly string BRUNEI = "BN";

		public static readonly string CAMBODIA = "KH";

		public static readonly string CHINA = "CN";

		public static readonly string HONG_KONG = "HK";

		public static readonly string INDIA = "IN";

		public static readonly string INDONESIA = "ID";

		public static readonly string JAPAN = "JP";

		public static readonly string KAZAKHSTAN = "KZ";

		public static readonly string KYRGYZSTAN = "KG";

		public static readonly string LAOS = "LA";

		public static readonly string MACAU = "MO";

		public static readonly string MALAYSIA = "MY";

		public static readonly string MALDIVES = "MV";

		public static readonly string MONGOLIA = "MN";

		public static readonly string NEPAL = "NP";

		public static readonly string PAKISTAN = "PK";

		public static readonly string PHILIPPINES = "PH";

		//South Korea		
		public static readonly string REPUBLIC_OF_KOREA = "KR"; 

		//Rusland
		public static readonly string RUSSIA = "RU";

		/// <summary>
		/// The short comments above some fields give alternative names. The name getCountry returns
		/// for those codes comes from its own literal, for example "RUSSIAN FEDERATION" for "RU".
		/// </summary>
		public static readonly string SEYCHELLES = "SC";

		public static readonly string SINGAPORE = "SG";

		public static readonly string SRI_LANKA = "LK";

		public static readonly string TAIWAN= "TW";

		public static readonly string TAJIKISTAN= "TJ";

		public static readonly string THAILAND = "TH";

		public static readonly string TURKMENISTAN = "TM";

		public static readonly string UZBEKISTAN = "UZ";

		public static readonly string VIETNAM = "VN";

		//AUSTRALIA

		public static readonly string AMERICAN_SAMOA = "AS";

		public static readonly string AUSTRALIA = "AU";

		public static readonly string FEDERATED_STATES_OF_MICRONESIA = "FM";

		public static readonly string FIJI= "FJ";

		public static readonly string FRENCH_POLYNESIA = "PF";

		public static readonly string GUAM = "GU";

		public static readonly string KIRIBATI = "KI";

		public static readonly string MARSHALL_ISLANDS = "MH";

		public static readonly string NAURU = "NR";

		public static readonly string NEW_CALEDONIA = "NC";

		public static readonly string NEW_ZEALAND = "NZ";

		public static readonly string NORTHERN_MARIANA_ISLANDS = "MP";

		public static readonly string PALAU = "PW";

		public static readonly string PAPUA_NEW_GUINEA = "PG";

		public static readonly string PITCAIRN = "PN";

		public static readonly string SOLOMON_ISLANDS = "SB";

		public static readonly string TONGA = "TO";

		public static readonly string TUVALU = "TV";

		public static readonly string VANUATU = "VU";

		// CENTRAL AMERICA

		public static readonly string ANGUILLA = "AI";

		/// <summary>
		/// The Caribbean group and the mainland group that follows are separate only in layout.
		/// Both lookup methods test them one after the other, in the same order as declared here.
		/// </summary>
		public static readonly string ANTIGUA_AND_BARBUDA = "AG";

		public static readonly string ARUBA = "AW";

		public static readonly string BAHAMAS = "BS";

		public static readonly string BARBADOS = "BB";

		public static readonly string BERMUDA = "BM";

		public static readonly string CAYMAN_ISLANDS = "KY";

		public static readonly string DOMINICA = "DM";

		public static readonly string DOMINICAN_REPUBLIC = "DO";

		public static readonly string GRENADA = "GD";

		public static readonly string GUADELOUPE = "GP";

		public static readonly string HAITI = "HT";

		public static readonly string JAMAICA = "JM";

		public static readonly string MARTINIQUE = "MQ";

		public static readonly string NETHERLANDS_ANTILLES = "AN";

		public static readonly string PUERTO_RICO = "PR";

		public static readonly string ST_KITTS_AND_NEVIS = "KN";

		public static readonly string ST_LUCIA = "LC";

		public static readonly string ST_VINCENT_AND_THE_GRENADINES = "VC";

		public static readonly string TRINIDAD_AND_TOBAGO = "TT";

		public static readonly string TURKS_AND_CAICOS_ISLANDS = "TC";

		public static readonly string VIRGIN_ISLANDS_BRITISH = "VG";

		public static readonly string VIRGIN_ISLANDS_USA = "VI";


		//CENTRAL AMERICA excluding caribian islands.
		public static readonly string BELIZE = "BZ";

		/// <summary>
		/// Adding a country means three coordinated edits: a field here, a branch in getCountry
		/// returning its name, and a branch in getNumericCountryCode returning its digits. Without
		/// the getCountry branch, isValidCountryCode reports the new code as invalid.
		/// </summary>
		public static readonly string COSTA_RICA = "CR";

		public static readonly string EL_SALVADOR = "SV";

		public static readonly string GUATEMALA = "GT";

		public static readonly string HONDURAS = "HN";

		public static readonly string NICARAGUA = "NI";

		public static readonly string PANAMA = "PA";

		
		// EUROPE

		public static readonly string ALBANIA = "AL";

		public static readonly string ANDORRA = "AD";

		public static readonly string ARMENIA = "AM";

		public static readonly string AUSTRIA = "AT";

		public static readonly string AZERBAIJAN = "AZ";

		public static readonly string BELARUS = "BY";

		public static readonly string BELGIUM = "BE";

		public static readonly string BULGARIA = "BG";

		public static readonly string CROATIA = "HR";

		public static readonly string CYPRUS = "CY";

		public static readonly string CZECH_REPUBLIC = "CZ";

		public static readonly string DENMARK = "DK";

		public static readonly string ESTONIA = "EE";

		public static readonly string FAROE_ISLANDS = "FO";

		public static readonly string FINLAND = "FI";

		public static readonly string FRANCE = "FR";

		public static readonly string GEORGIA = "GE";

		public static readonly string GERMANY = "DE";

		public static readonly string GIBRALTAR = "GI";

		public static readonly string GREECE = "GR";

		public static readonly string GREENLAND = "GL";

		public static readonly string HUNGARY = "HU";

		public static readonly string ICELAND = "IS";

		public static readonly string IRELAND = "IE";
 
		public static readonly string ITALY = "IT";

		public static readonly string LATVIA = "LV";

		public static readonly string LIECHTENSTEIN = "LI";

		public static readonly string LITHUANIA = "LT";

		public static readonly string LUXEMBOURG = "LU";

		public static readonly string MALTA = "MT";

		/// <summary>
		/// "FX" is a separate code from FRANCE's "FR". getCountry gives it the name "METROPOLITAN
		/// FRANCE" and getNumericCountryCode gives "249", against "250" for "FR".
		/// </summary>
		public static readonly string METROPOLITAN_FRANCE = "FX";

		public static readonly string MOLDOVA = "MD";

		public static readonly string NETHERLANDS = "NL";

		public static readonly string NORWAY = "NO";

		public static readonly string POLAND = "PL";

		public static readonly string PORTUGAL = "PT";

		public static readonly string ROMANIA = "RO";

		public static readonly string SLOVAKIA = "SK";

		public static readonly string SLOVENIA = "SI";

		public static readonly string SPAIN = "ES";

		public static readonly string SVALBARD_AND_JAN_MAYEN_ISLANDS = "SJ";

		public static readonly string SWEDEN = "SE";

		public static readonly string SWITZERLAND = "CH";

		/// <summary>
		/// This field is declared out of alphabetical order, which is harmless. Declaration order
		/// plays no part in matching; only the order of the if-tests decides which branch is
		/// reached first.
		/// </summary>
		public static readonly string REPUBLIC_OF_MACEDONIA = "MK";

		public static readonly string TURKEY = "TR";

		public static readonly string UKRAINE = "UA";

		/// <summary>
		/// "GB" is the code for the field named UNITED_KINGDOM. A lookup for "UK" falls through
		/// every test and returns null.
		/// </summary>
		public static readonly string UNITED_KINGDOM = "GB";

		public static readonly string VATICAN_CITY = "VA";

		public static readonly string YUGOSLAVIA = "YU";

		// MIDDLE EAST

		public static readonly string ISRAEL = "IL";

		public static readonly string JORDAN = "JO";

		public static readonly string KUWAIT = "KW";

		public static readonly string LEBANON = "LB";

		public static readonly string OMAN = "OM";

		public static readonly string QATAR = "QA";

		public static readonly string SAUDI_ARABIA = "SA";

		public static readonly string SYRIA = "SY";

		public static readonly string UNITED_ARAB_EMIRATES = "AE";

		public static readonly string YEMEN = "YE";

		// NORTH AMERICA

		public static readonly string CANADA = "CA";

		public static readonly string MEXICO = "MX";

		public static readonly string UNITED_STATES = "US";


		//SOUTH AMERICA

		public static readonly string ARGENTINA = "AR";

		public static readonly string BOLIVIA = "BO";

		public static readonly string BRAZIL = "BR";

		public static readonly string CHILE = "CL";

		public static readonly string COLOMBIA = "CO";

		/// <summary>
		/// EQUADOR and ECUADOR below both hold "EC". The lookups test only EQUADOR, but == compares
		/// content, so passing CountryCodes.ECUADOR matches the same branch and getCountry returns
		/// the text "EQUADOR".
		/// </summary>
		public static readonly string EQUADOR = "EC";

		//ECUADOR has its writing mistake in the original list.
		//Therefore we add', that is obvious.
		public static readonly string ECUADOR = "EC";

		public static readonly string FALKLAND_ISLANDS = "FK";

		public static readonly string FRENCH_GUIANA = "GF";

		public static readonly string GUYANA = "GY";

		public static readonly string PARAGUAY = "PY";

		public static readonly string PERU = "PE";

		public static readonly string SURINAME = "SR";

		public static readonly string URUGUAY = "UY";

		public static readonly string VENEZUELA = "VE";

		// OTHER

		//For being indian ocean
		public static readonly string BAHRAIN = "BH";

		/// <summary>
		/// Codes under the OTHER heading are tested last among the unrestricted group, just before
		/// the restricted group. With distinct values, that position changes only how many
		/// comparisons run before a match.
		/// </summary>
		public static readonly string BOUVET_ISLANDS = "BV";

		public static readonly string BRITISH_INDIAN_OCEAN_TERRITORY = "IO";

		public static readonly string CHRISTMAS_ISLANDS = "CX";

		public static readonly string COCOS_KEELING_ISLANDS = "CC";

		public static readonly string COOK_ISLAND = "CK";

		public static readonly string EAST_TIMOR = "TP";

		public static readonly string FRENCH_SOUTHERN_TERRITORIES = "TF";

		public static readonly string HEARD_AND_MCDONALD_ISLANDS = "HM";

		public static readonly string MAURITIUS = "MU";

		public static readonly string MONACO = "MC";

		public static readonly string MONTSERRAT = "MS";

		public static readonly string MYANMAR = "MM";

		public static readonly string NIUE = "NU";

		public static readonly string NORFOLK_ISLAND = "NF";

		public static readonly string SAMOA = "WS";

		public static readonly string SAN_MARINO = "SM";

		public static readonly string ST_PIERRE_AND_MIQUELON = "PM";

		public static readonly string TOKELAU = "TK";

		public static readonly string UNITED_STATES_MINOR_OUTLYING_ISLANDS = "UM";

		public static readonly string WALLIS_AND_FUTUNA_ISLANDS = "WF";

		//following these states are not to be used in connection
		//with Nets because of political restriction.
		public static readonly string ANGOLA = "AO";
		
		/// <summary>
		/// The restricted codes in this group are matched like any other by both lookups and pass
		/// isValidCountryCode. Nothing in this class filters them out, so any exclusion has to
		/// happen in calling code.
		/// </summary>
		public static readonly string BOSNIA_AND_HERZEGOWINA = "BA";

		public static readonly string CUBA = "CU";

		public static readonly string ISLAMIC_REPUBLIC_OF_IRAN = "IR";

		public static readonly string IRAQ = "IQ";

		public static readonly string DEMOCRATIC_PEOPLES_REPUBLIC_OF_KOREA = "KP";

		public static readonly string LIBYAN_ARAB_JAMAHIRIYA = "LY";

		public static readonly string RWANDA = "RW";

		public static readonly string SOUTH_GEORGIA_AND_THE_SOUTH_SANDWICH_ISLANDS = "GS";

		//Also known as zaire, notice that ZAIRE and DR.CONGO are both used
		//for DR.CONGO
      	public static readonly string DEMOCRATIC_REPUBLIC_OF_THE_CONGO = "CD";

		/// <summary>
		/// This is the last field, and its test is the last one in each lookup before the null
		/// return.
		/// </summary>
		public static readonly string OCCUPIED_PALESTINIAN_TERRITORY = "PS";

      
		/// <summary>
		/// Returns the uppercase name for a two-letter code, or null when no field holds that
		/// value. It tests the fields one by one in region order and returns at the first equal
		/// one. An unknown code is compared with every field before null comes back. Empty strings,
		/// lowercase input and padded input all end that way. A null argument throws inside
		/// String.Intern before any test runs. Names mostly reuse the field name with spaces for
		/// underscores, but some differ.
		/// </summary>
		public static string getCountry(string countryCode)
		{
			// Intern returns the pooled string with the same content, adding the input to the pool
			// if absent, so each distinct unknown code stays pooled for the process. The == tests
			// below compare string content either way. A code built at run time, for example by
			// Substring, still matches its field.
			countryCode = String.Intern(countryCode);

			//Africa

			if(countryCode == ALGERIA)
				return "ALGERIA";

			// Trace for "BJ": it fails the ALGERIA test ("DZ") and matches here, returning
			// "BENIN". The tests are independent, so with distinct codes their order affects only
			// speed, not the answer.
			if(countryCode == BENIN)
				return "BENIN";

			if(countryCode == BOTSWANA)
				return "BOTSWANA";

			if(countryCode == BURKINA_FASO)
				return "BURKINA FASO";

			if(countryCode == BURUNDI)
				return "BURUNDI";

			if(countryCode == CAMEROON)
				return "CAMEROON";

			if(countryCode == CAPE_VERDE)
				return "CAPE VERDE";

			if(countryCode == CENTRAL_AFRICAN_REPUBLIC)
				return "CENTRAL AFRICAN REPUBLIC";

			if(countryCode == CHAD)
				return "CHAD";

			if(countryCode == COMOROS)
				return "COMOROS";

			if(countryCode == CONGO)
				return "CONGO";

			if(countryCode == COTE_DIVOIRE)
				return "COTE DIVOIRE";

			if(countryCode == DJIBOUTI)
				return "DJIBOUTI";


			// Each branch returns at once, so at most one name is produced. A value shared by two
			// fields is answered by whichever test comes first; "EC" is the only shared value
			// here.
			if(countryCode == EGYPT)
				return "EGYPT";

			if(countryCode == EQUATORIAL_GUINEA)
				return "EQUATORIAL GUINEA";

			if(countryCode == ERITREA)
				return "ERITREA";

			if(countryCode == ETHIOPIA)
				return "ETHIOPIA";

			if(countryCode == GABON)
				return "GABON";

			if(countryCode == GAMBIA)
				return "GAMBIA";

			if(countryCode == GHANA)
				return "GHANA";

			if(countryCode == GUINEA)
				return "GUINEA";

			if(countryCode == GUINEA_BISSAU)
				return "GUINEA BISSAU";

			if(countryCode == KENYA)
				return "KENYA";

			if(countryCode == LESOTHO)
				return "LESOTHO";

			if(countryCode == LIBERIA)
				return "LIBERIA";

			if(countryCode == MADAGASCAR)
				return "MADAGASCAR";

			if(countryCode == MALAWI)
				return "MALAWI";

			if(countryCode == MALI)
				return "MALI";
	
			if(countryCode == MAURITANIA)
				return "MAURITANIA";

			if(countryCode == MAYOTTE)
				return "MAYOTTE";
	
			if(countryCode == MOROCCO)
				return "MOROCCO";

			if(countryCode == MOZAMBIQUE)
				return "MOZAMBIQUE";

			if(countryCode == NAMIBIA)
				return "NAMIBIA";

			if(countryCode == NIGER)
				return "NIGER";

			if(countryCode == NIGERIA)
				return "NIGERIA";

			if(countryCode == REUNION)
				return "REUNION";

			if(countryCode == SAO_TOME_AND_PRINCIPE)
				return "SAO TOME AND PRINCIPE";

			if(countryCode == SENEGAL)
				return "SENEGAL";

			if(countryCode == SIERRA_LEONE)
				return "SIERRA LEONE";

			if(countryCode == SOMALIA)
				return "SOMALIA";

			if(countryCode == SOUTH_AFRICA)
				return "SOUTH AFRICA";

			if(countryCode == ST_HELENA)
				return "ST HELENA";

			if(countryCode == SUDAN)
				return "SUDAN";

			if(countryCode == SWAZILAND)
				return "SWAZILAND";

			if(countryCode == TANZANIA)
				return "TANZANIA";

			if(countryCode == TOGO)
				return "TOGO";

			if(countryCode == TUNISIA)
				return "TUNISIA";

			if(countryCode == UGANDA)
				return "UGANDA";

			if(countryCode == WESTERN_SAHARA)
				return "WESTERN SAHARA";

			// Either code reaches this single branch. getCountry("ZR") and getCountry("CD") both
			// return "DEMOCRATIC REPUBLIC OF THE CONGO", so callers cannot tell from the name
			// which code was passed.
			if(countryCode == ZAIRE || countryCode == DEMOCRATIC_REPUBLIC_OF_THE_CONGO)
				return "DEMOCRATIC REPUBLIC OF THE CONGO";

			if(countryCode == ZAMBIA)
				return "ZAMBIA";

			if(countryCode == ZIMBABWE)
				return "ZIMBABWE";

			//Asia

			if(countryCode == ANTARCTICA)
				return "ANTARCTICA";

			// ANTARCTICA is tested just before this line under the Asia heading. Its position is
			// layout only, and getCountry("AQ") returns "ANTARCTICA" like any other match.
			if(countryCode == AFGHANISTAN)
				return "AFGHANISTAN";

			if(countryCode == BANGLADESH)
				return "BANGLADESH";

			if(countryCode == BHUTAN)
				return "BHUTAN";

			// The returned text is not always the field name with spaces. "BN" yields "BRUNEI
			// DARUSSALAM", "RU" yields "RUSSIAN FEDERATION", "VN" yields "VIET NAM" and "US"
			// yields "UNITED STATES OF AMERICA". Code comparing names must use these literals.
			if(countryCode == BRUNEI)
				return "BRUNEI DARUSSALAM";

			if(countryCode == CAMBODIA)
				return "CAMBODIA";

			if(countryCode == CHINA)
				return "CHINA";

			if(countryCode == HONG_KONG)
				return "HONG KONG";

			if(countryCode == INDIA)
				return "INDIA";

			if(countryCode == INDONESIA)
				return "INDONESIA";

			if(countryCode == JAPAN)
				return "JAPAN";

			if(countryCode == KAZAKHSTAN)
				return "KAZAKHSTAN";

			if(countryCode == KYRGYZSTAN)
				return "KYRGYZSTAN";

			if(countryCode == LAOS)
				return "LAOS";

			if(countryCode == MACAU)
				return "MACAU";

			if(countryCode == MALAYSIA)
				return "MALAYSIA";

			if(countryCode == MALDIVES)
				return "MALDIVES";

			if(countryCode == MONGOLIA)
				return "MONGOLIA";

			if(countryCode == NEPAL)
				return "NEPAL";

			if(countryCode == PAKISTAN)
				return "PAKISTAN";

			if(countryCode == PHILIPPINES)
				return "PHILIPPINES";

			if(countryCode == REPUBLIC_OF_KOREA)
				return "REPUBLIC OF KOREA";

			// Trace for "RU": every Africa test and the Asia tests before this one fail, this test
			// matches, and the method returns "RUSSIAN FEDERATION" rather than "RUSSIA".
			if(countryCode == RUSSIA)
				return "RUSSIAN FEDERATION";

			if(countryCode == SEYCHELLES)
				return "SEYCHELLES";

			if(countryCode == SINGAPORE)
				return "SINGAPORE";

			if(countryCode == SRI_LANKA)
				return "SRI LANKA";

			if(countryCode == TAIWAN)
				return "TAIWAN";

			if(countryCode == TAJIKISTAN)
				return "TAJIKISTAN";

			if(countryCode == THAILAND)
				return "THAILAND";

			if(countryCode == TURKMENISTAN)
				return "TURKMENISTAN";

			if(countryCode == UZBEKISTAN)
				return "UZBEKISTAN";

			if(countryCode == VIETNAM)
				return "VIET NAM";

			//Australia

			if(countryCode == AMERICAN_SAMOA)
				return "AMERICAN SAMOA";

			// The Australia group uses the same pattern: one equality test and one literal per
			// field, with no fallthrough between branches.
			if(countryCode == AUSTRALIA)
				return "AUSTRALIA";

			if(countryCode == FEDERATED_STATES_OF_MICRONESIA)
				return "FEDERATED STATES OF MICRONESIA";

			if(countryCode == FIJI)
				return "FIJI";

			if(countryCode == FRENCH_POLYNESIA)
				return "FRENCH POLYNESIA";

			if(countryCode == GUAM)
				return "GUAM";

			if(countryCode == KIRIBATI)
				return "KIRIBATI";

			if(countryCode == MARSHALL_ISLANDS)
				return "MARSHALL ISLANDS";

			if(countryCode == NAURU)
				return "NAURU";

			if(countryCode == NEW_CALEDONIA)
				return "NEW CALEDONIA";

			if(countryCode == NEW_ZEALAND)
				return "NEW ZEALAND";

			if(countryCode == NORTHERN_MARIANA_ISLANDS)
				return "NORTHERN MARIANA ISLANDS";

			if(countryCode == PALAU)
				return "PALAU";

			if(countryCode == PAPUA_NEW_GUINEA)
				return "PAPUA NEW GUINEA";

			if(countryCode == PITCAIRN)
				return "PITCAIRN";

			if(countryCode == SOLOMON_ISLANDS)
				return "SOLOMON ISLANDS";

			if(countryCode == TONGA)
				return "TONGA";

			if(countryCode == TUVALU)
				return "TUVALU";

			if(countryCode == VANUATU)
				return "VANUATU";

			//Central America 1 - Central America is really ment to be
			//Caribbian islands.

			if(countryCode == ANGUILLA)
				return "ANGUILLA";

			// Caribbean codes are tested here, before the mainland Central America group, in the
			// same order the fields are declared.
			if(countryCode == ANTIGUA_AND_BARBUDA)
				return "ANTIGUA AND BARBUDA";

			if(countryCode == ARUBA)
				return "ARUBA";

			if(countryCode == BAHAMAS)
				return "BAHAMAS";

			if(countryCode == BARBADOS)
				return "BARBADOS";

			if(countryCode == BERMUDA)
				return "BERMUDA";

			if(countryCode == CAYMAN_ISLANDS)
				return "CAYMAN ISLANDS";

			if(countryCode == DOMINICA)
				return "DOMINICA";

			if(countryCode == DOMINICAN_REPUBLIC)
				return "DOMINICAN REPUBLIC";

			if(countryCode == GRENADA)
				return "GRENADA";

			if(countryCode == GUADELOUPE)
				return "GUADELOUPE";

			if(countryCode == HAITI)
				return "HAITI";

			if(countryCode == JAMAICA)
				return "JAMAICA";

			if(countryCode == MARTINIQUE)
				return "MARTINIQUE";

			if(countryCode == NETHERLANDS_ANTILLES)
				return "NETHERLANDS ANTILLES";

			if(countryCode == PUERTO_RICO)
				return "PUERTO RICO";

			if(countryCode == ST_KITTS_AND_NEVIS)
				return "ST KITTS AND NEVIS";

			if(countryCode == ST_LUCIA)
				return "ST LUCIA";

			if(countryCode == ST_VINCENT_AND_THE_GRENADINES)
				return "ST VINCENT AND THE GRENADINES";

			if(countryCode == TRINIDAD_AND_TOBAGO)
				return "TRINIDAD AND TOBAGO";

			if(countryCode == TURKS_AND_CAICOS_ISLANDS)
				return "TURKS AND CAICOS ISLANDS";

			if(countryCode == VIRGIN_ISLANDS_BRITISH)
				return "VIRGIN ISLANDS BRITISH";

			if(countryCode == VIRGIN_ISLANDS_USA)
				return "VIRGIN ISLANDS USA";

			//Central America

			if(countryCode == BELIZE)
				return "BELIZE";

			// Mainland Central America codes; "BZ" at the top of this group returns "BELIZE" in
			// the test just above.
			if(countryCode == COSTA_RICA)
				return "COSTA RICA";

			if(countryCode == EL_SALVADOR)
				return "EL SALVADOR";

			if(countryCode == GUATEMALA)
				return "GUATEMALA";

			if(countryCode == HONDURAS)
				return "HONDURAS";

			if(countryCode == NICARAGUA)
				return "NICARAGUA";

			if(countryCode == PANAMA)
				return "PANAMA";

			//Europe

			if(countryCode == ALBANIA)
				return "ALBANIA";

			// Europe holds the most branches. A code matched near its end, such as "GB", is
			// compared against every earlier field in the chain first.
			if(countryCode == ANDORRA)
				return "ANDORRA";

			if(countryCode == ARMENIA)
				return "ARMENIA";

			if(countryCode == AUSTRIA)
				return "AUSTRIA";

			if(countryCode == AZERBAIJAN)
				return "AZERBAIJAN";

			if(countryCode == BELARUS)
				return "BELARUS";

			if(countryCode == BELGIUM)
				return "BELGIUM";

			if(countryCode == BULGARIA)
				return "BULGARIA";

			if(countryCode == CROATIA)
				return "CROATIA";

			if(countryCode == CYPRUS)
				return "CYPRUS";

			if(countryCode == CZECH_REPUBLIC)
				return "CZECH REPUBLIC";

			if(countryCode == DENMARK)
				return "DENMARK";

			if(countryCode == ESTONIA)
				return "ESTONIA";

			if(countryCode == FAROE_ISLANDS)
				return "FAROE ISLANDS";

			if(countryCode == FINLAND)
				return "FINLAND";

			if(countryCode == FRANCE)
				return "FRANCE";

			if(countryCode == GEORGIA)
				return "GEORGIA";

			if(countryCode == GERMANY)
				return "GERMANY";

			if(countryCode == GIBRALTAR)
				return "GIBRALTAR";

			if(countryCode == GREECE)
				return "GREECE";

			if(countryCode == GREENLAND)
				return "GREENLAND";

			if(countryCode == HUNGARY)
				return "HUNGARY";

			if(countryCode == ICELAND)
				return "ICELAND";

			if(countryCode == IRELAND)
				return "IRELAND";

			if(countryCode == ITALY)
				return "ITALY";

			if(countryCode == LATVIA)
				return "LATVIA";

			if(countryCode == LIECHTENSTEIN)
				return "LIECHTENSTEIN";

			if(countryCode == LITHUANIA)
				return "LITHUANIA";

			if(countryCode == LUXEMBOURG)
				return "LUXEMBOURG";

			if(countryCode == MALTA)
				return "MALTA";

			// "FX" gets its own name here, distinct from "FRANCE" returned for "FR" a few tests
			// earlier.
			if(countryCode == METROPOLITAN_FRANCE)
				return "METROPOLITAN FRANCE";

			if(countryCode == MOLDOVA)
				return "MOLDOVA";

			if(countryCode == NETHERLANDS)
				return "NETHERLANDS";

			if(countryCode == NORWAY)
				return "NORWAY";

			if(countryCode == POLAND)
				return "POLAND";

			if(countryCode == PORTUGAL)
				return "PORTUGAL";

			if(countryCode == ROMANIA)
				return "ROMANIA";

			if(countryCode == SLOVAKIA)
				return "SLOVAKIA";

			if(countryCode == SLOVENIA)
				return "SLOVENIA";

			if(countryCode == SPAIN)
				return "SPAIN";

			if(countryCode == SVALBARD_AND_JAN_MAYEN_ISLANDS)
				return "SVALBARD AND JAN MAYEN ISLANDS";

			if(countryCode == SWEDEN)
				return "SWEDEN";

			if(countryCode == SWITZERLAND)
				return "SWITZERLAND";

			if(countryCode == REPUBLIC_OF_MACEDONIA)
				return "REPUBLIC OF MACEDONIA";

			if(countryCode == TURKEY)
				return "TURKEY";

			if(countryCode == UKRAINE)
				return "UKRAINE";

			if(countryCode == UNITED_KINGDOM)
				return "UNITED KINGDOM";

			// "VA" returns "VATICAN CITY STATE", longer than the field name VATICAN_CITY.
			if(countryCode == VATICAN_CITY)
				return "VATICAN CITY STATE";

			if(countryCode == YUGOSLAVIA)
				return "YUGOSLAVIA";

			//Middle East

			if(countryCode == ISRAEL)
				return "ISRAEL";

			// Middle East codes. "IL" is matched in the test just above and returns "ISRAEL".
			if(countryCode == JORDAN)
				return "JORDAN";

			if(countryCode == KUWAIT)
				return "KUWAIT";

			if(countryCode == LEBANON)
				return "LEBANON";

			if(countryCode == OMAN)
				return "OMAN";

			if(countryCode == QATAR)
				return "QATAR";

			if(countryCode == SAUDI_ARABIA)
				return "SAUDI ARABIA";

			if(countryCode == SYRIA)
				return "SYRIA";

			if(countryCode == UNITED_ARAB_EMIRATES)
				return "UNITED ARAB EMIRATES";

			if(countryCode == YEMEN)
				return "YEMEN";


			//North America

			if(countryCode == CANADA)
				return "CANADA";

			if(countryCode == MEXICO)
				return "MEXICO";

			// "US" returns "UNITED STATES OF AMERICA". Callers that expect the shorter field name
			// will not find it here.
			if(countryCode == UNITED_STATES)
				return "UNITED STATES OF AMERICA";



			//South America

			if(countryCode == ARGENTINA)
				return "ARGENTINA";

			if(countryCode == BOLIVIA)
				return "BOLIVIA";

			if(countryCode == BRAZIL)
				return "BRAZIL";

			if(countryCode == CHILE)
				return "CHILE";

			if(countryCode == COLOMBIA)
				return "COLOMBIA";

			// "EC" reaches this branch whether the caller used the EQUADOR or the ECUADOR field.
			// The returned text is "EQUADOR", so any check on the name must use that spelling.
			if(countryCode == EQUADOR)
				return "EQUADOR";

			if(countryCode == FALKLAND_ISLANDS)
				return "FALKLAND ISLANDS";

			if(countryCode == FRENCH_GUIANA)
				return "FRENCH GUIANA";

			if(countryCode == GUYANA)
				return "GUYANA";

			if(countryCode == PARAGUAY)
				return "PARAGUAY";

			if(countryCode == PERU)
				return "PERU";

			if(countryCode == SURINAME)
				return "SURINAME";

			if(countryCode == URUGUAY)
				return "URUGUAY";

			if(countryCode == VENEZUELA)
				return "VENEZUELA";

			//Other

			if(countryCode == BAHRAIN)
				return "BAHRAIN";

			// Codes grouped as Other; "BH" is matched in the test just above and returns
			// "BAHRAIN".
			if(countryCode == BOUVET_ISLANDS)
				return "BOUVET ISLANDS";

			if(countryCode == BRITISH_INDIAN_OCEAN_TERRITORY)
				return "BRITISH INDIAN OCEAN TERRITORY";

			if(countryCode == CHRISTMAS_ISLANDS)
				return "CHRISTMAS ISLANDS";

			if(countryCode == COCOS_KEELING_ISLANDS)
				return "COCOS KEELING ISLANDS";

			if(countryCode == COOK_ISLAND)
				return "COOK ISLAND";

			if(countryCode == EAST_TIMOR)
				return "EAST TIMOR";

			if(countryCode == FRENCH_SOUTHERN_TERRITORIES)
				return "FRENCH SOUTHERN TERRITORIES";

			if(countryCode == HEARD_AND_MCDONALD_ISLANDS)
				return "HEARD AND MCDONALD ISLANDS";

			if(countryCode == MAURITIUS)
				return "MAURITIUS";

			if(countryCode == MONACO)
				return "MONACO";

			if(countryCode == MONTSERRAT)
				return "MONTSERRAT";

			if(countryCode == MYANMAR)
				return "MYANMAR";

			if(countryCode == NIUE)
				return "NIUE";

			if(countryCode == NORFOLK_ISLAND)
				return "NORFOLK ISLAND";

			if(countryCode == SAMOA)
				return "SAMOA";

			if(countryCode == SAN_MARINO)
				return "SAN MARINO";

			if(countryCode == ST_PIERRE_AND_MIQUELON)
				return "ST PIERRE AND MIQUELON";

			if(countryCode == TOKELAU)
				return "TOKELAU";

			if(countryCode == UNITED_STATES_MINOR_OUTLYING_ISLANDS)
				return "UNITED STATES MINOR OUTLYING ISLANDS";

			if(countryCode == WALLIS_AND_FUTUNA_ISLANDS)
				return "WALLIS AND FUTUNA ISLANDS";

			//Some Baned countries - which are not to be included in
			//connections to Nets.

			if(countryCode == ANGOLA)
				return "ANGOLA";

			// Restricted codes still return a name here. So getCountry and isValidCountryCode
			// report them as known, and excluding them is left to callers.
			if(countryCode == BOSNIA_AND_HERZEGOWINA)
				return "BOSNIA AND HERZEGOWNA";

			if(countryCode == CUBA)
				return "CUBA";

			if(countryCode == ISLAMIC_REPUBLIC_OF_IRAN)
				return "ISLAMIC REPUBLIC OF IRAN";

			if(countryCode == IRAQ)
				return "IRAQ";

			if(countryCode == DEMOCRATIC_PEOPLES_REPUBLIC_OF_KOREA)
				return "DEMOCRATIC PEOPLES REPUBLIC OF KOREA";

			if(countryCode == LIBYAN_ARAB_JAMAHIRIYA)
				return "LIBYAN ARAB JAMAHIRIYA";

			if(countryCode == RWANDA)
				return "RWANDA";

			if(countryCode == SOUTH_GEORGIA_AND_THE_SOUTH_SANDWICH_ISLANDS)
				return "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS";

			if(countryCode == OCCUPIED_PALESTINIAN_TERRITORY)
				return "OCCUPIED PALESTINIAN TERRITORY";

			// Reached when no field equals the input, for example "XX", "", "us" or "US " with a
			// trailing space. isValidCountryCode depends on this null to report false.
			return null;
		}

		/// <summary>
		/// Returns a code's three-digit numeric form as a string, or null when no field matches. It
		/// interns the input and tests the same fields in the same order as getCountry. A null
		/// argument throws inside String.Intern. The result is text, so leading zeros are kept:
		/// "DZ" gives "012", while parsing it to an int would give 12. Whether the code exists is
		/// not checked separately; an unknown code simply falls through to null.
		/// </summary>
		public static string getNumericCountryCode(string twoCharacterCountryCode) {
			// The interned value goes into a new local instead of overwriting the parameter as
			// getCountry does. The comparisons behave the same way.
			string countryCode = String.Intern(twoCharacterCountryCode);

			// Trace for "DZ": the interned input equals ALGERIA's value, so "012" comes back
			// immediately and none of the later tests run.
			if(countryCode == ALGERIA)
				return "012";

			// Every value returned below is exactly three characters long. Short values are
			// left-padded with zeros, as "072" for "BW" shows, so callers can rely on fixed width.
			if(countryCode == BENIN)
				return "204";

			if(countryCode == BOTSWANA)
				return "072";

			if(countryCode == BURKINA_FASO)
				return "854";

			if(countryCode == BURUNDI)
				return "108";

			if(countryCode == CAMEROON)
				return "120";

			if(countryCode == CAPE_VERDE)
				return "132";

			if(countryCode == CENTRAL_AFRICAN_REPUBLIC)
				return "140";

			if(countryCode == CHAD)
				return "148";

			if(countryCode == COMOROS)
				return "174";

			// "CG" returns "178", which stays distinct from the "180" shared by "ZR" and "CD".
			if(countryCode == CONGO)
				return "178";

			if(countryCode == COTE_DIVOIRE)
				return "384";

			if(countryCode == DJIBOUTI)
				return "262";


			if(countryCode == EGYPT)
				return "818";

			if(countryCode == EQUATORIAL_GUINEA)
				return "226";

			if(countryCode == ERITREA)
				return "232";

			if(countryCode == ETHIOPIA)
				return "231";

			if(countryCode == GABON)
				return "266";

			if(countryCode == GAMBIA)
				return "270";

			if(countryCode == GHANA)
				return "288";

			if(countryCode == GUINEA)
				return "324";

			if(countryCode == GUINEA_BISSAU)
				return "624";

			if(countryCode == KENYA)
				return "404";

			if(countryCode == LESOTHO)
				return "426";

			if(countryCode == LIBERIA)
				return "430";

			if(countryCode == MADAGASCAR)
				return "450";

			if(countryCode == MALAWI)
				return "454";

			if(countryCode == MALI)
				return "466";
	
			if(countryCode == MAURITANIA)
				return "478";

			// Numeric values do not follow the order of the tests. "YT" returns "175" right after
			// "MR" returns "478", so the digits carry no meaning about list position.
			if(countryCode == MAYOTTE)
				return "175";
	
			if(countryCode == MOROCCO)
				return "504";

			if(countryCode == MOZAMBIQUE)
				return "508";

			if(countryCode == NAMIBIA)
				return "516";

			if(countryCode == NIGER)
				return "562";

			if(countryCode == NIGERIA)
				return "566";

			if(countryCode == REUNION)
				return "638";

			if(countryCode == SAO_TOME_AND_PRINCIPE)
				return "678";

			if(countryCode == SENEGAL)
				return "686";

			if(countryCode == SIERRA_LEONE)
				return "694";

			if(countryCode == SOMALIA)
				return "706";

			if(countryCode == SOUTH_AFRICA)
				return "710";

			if(countryCode == ST_HELENA)
				return "654";

			if(countryCode == SUDAN)
				return "736";

			if(countryCode == SWAZILAND)
				return "748";

			if(countryCode == TANZANIA)
				return "834";

			if(countryCode == TOGO)
				return "768";

			if(countryCode == TUNISIA)
				return "788";

			if(countryCode == UGANDA)
				return "800";

			if(countryCode == WESTERN_SAHARA)
				return "732";

			// Both "ZR" and "CD" return "180", matching how getCountry folds them into one name.
			// Code keyed on the numeric value sees a single country for the two letter codes.
			if(countryCode == ZAIRE || countryCode == DEMOCRATIC_REPUBLIC_OF_THE_CONGO)
				return "180";

			if(countryCode == ZAMBIA)
				return "894";

			if(countryCode == ZIMBABWE)
				return "716";


			//Asia

			if(countryCode == ANTARCTICA)
				return "010";

			// "AF" returns "004". Treating it as a number would lose the two leading zeros, so
			// keep it as a string wherever a fixed three-character field is needed.
			if(countryCode == AFGHANISTAN)
				return "004";

			if(countryCode == BANGLADESH)
				return "050";

			if(countryCode == BHUTAN)
				return "064";

			if(countryCode == BRUNEI)
				return "096";

			if(countryCode == CAMBODIA)
				return "116";

			if(countryCode == CHINA)
				return "156";

			if(countryCode == HONG_KONG)
				return "344";

			if(countryCode == INDIA)
				return "356";

			if(countryCode == INDONESIA)
				return "360";

			if(countryCode == JAPAN)
				return "392";

			if(countryCode == KAZAKHSTAN)
				return "398";

			if(countryCode == KYRGYZSTAN)
				return "417";

			if(countryCode == LAOS)
				return "418";

			if(countryCode == MACAU)
				return "446";

			if(countryCode == MALAYSIA)
				return "458";

			if(countryCode == MALDIVES)
				return "462";

			if(countryCode == MONGOLIA)
				return "496";

			if(countryCode == NEPAL)
				return "524";

			if(countryCode == PAKISTAN)
				return "586";

			if(countryCode == PHILIPPINES)
				return "608";

			if(countryCode == REPUBLIC_OF_KOREA)
				return "410";

			if(countryCode == RUSSIA)
				return "643";

			if(countryCode == SEYCHELLES)
				return "690";

			if(countryCode == SINGAPORE)
				return "702";

			if(countryCode == SRI_LANKA)
				return "144";

			if(countryCode == TAIWAN)
				return "158";

			if(countryCode == TAJIKISTAN)
				return "762";

			if(countryCode == THAILAND)
				return "764";

			if(countryCode == TURKMENISTAN)
				return "795";

			if(countryCode == UZBEKISTAN)
				return "860";

			if(countryCode == VIETNAM)
				return "704";

			//Australia

			if(countryCode == AMERICAN_SAMOA)
				return "016";

			// The Australia group mirrors getCountry. "AU" returns "036", with one leading zero.
			if(countryCode == AUSTRALIA)
				return "036";

			if(countryCode == FEDERATED_STATES_OF_MICRONESIA)
				return "583";

			if(countryCode == FIJI)
				return "242";

			if(countryCode == FRENCH_POLYNESIA)
				return "258";

			if(countryCode == GUAM)
				return "316";

			if(countryCode == KIRIBATI)
				return "296";

			if(countryCode == MARSHALL_ISLANDS)
				return "584";

			if(countryCode == NAURU)
				return "520";

			if(countryCode == NEW_CALEDONIA)
				return "540";

			if(countryCode == NEW_ZEALAND)
				return "554";

			if(countryCode == NORTHERN_MARIANA_ISLANDS)
				return "580";

			if(countryCode == PALAU)
				return "585";

			if(countryCode == PAPUA_NEW_GUINEA)
				return "598";

			if(countryCode == PITCAIRN)
				return "612";

			if(countryCode == SOLOMON_ISLANDS)
				return "090";

			if(countryCode == TONGA)
				return "776";

			if(countryCode == TUVALU)
				return "798";

			if(countryCode == VANUATU)
				return "548";

			//Central America 1

			if(countryCode == ANGUILLA)
				return "660";

			// Caribbean group; "AG" returns "028". As in getCountry, these tests come before the
			// mainland Central America group.
			if(countryCode == ANTIGUA_AND_BARBUDA)
				return "028";

			if(countryCode == ARUBA)
				return "533";

			if(countryCode == BAHAMAS)
				return "044";

			if(countryCode == BARBADOS)
				return "052";

			if(countryCode == BERMUDA)
				return "060";

			if(countryCode == CAYMAN_ISLANDS)
				return "136";

			if(countryCode == DOMINICA)
				return "212";

			if(countryCode == DOMINICAN_REPUBLIC)
				return "214";

			if(countryCode == GRENADA)
				return "308";

			if(countryCode == GUADELOUPE)
				return "312";

			if(countryCode == HAITI)
				return "332";

			if(countryCode == JAMAICA)
				return "388";

			if(countryCode == MARTINIQUE)
				return "474";

			if(countryCode == NETHERLANDS_ANTILLES)
				return "530";

			if(countryCode == PUERTO_RICO)
				return "630";

			if(countryCode == ST_KITTS_AND_NEVIS)
				return "659";

			if(countryCode == ST_LUCIA)
				return "662";

			if(countryCode == ST_VINCENT_AND_THE_GRENADINES)
				return "670";

			if(countryCode == TRINIDAD_AND_TOBAGO)
				return "780";

			if(countryCode == TURKS_AND_CAICOS_ISLANDS)
				return "796";

			if(countryCode == VIRGIN_ISLANDS_BRITISH)
				return "092";

			if(countryCode == VIRGIN_ISLANDS_USA)
				return "850";

			//Central America

			if(countryCode == BELIZE)
				return "084";

			if(countryCode == COSTA_RICA)
				return "188";

			if(countryCode == EL_SALVADOR)
				return "222";

			if(countryCode == GUATEMALA)
				return "320";

			if(countryCode == HONDURAS)
				return "340";

			if(countryCode == NICARAGUA)
				return "558";

			if(countryCode == PANAMA)
				return "591";


			//Europe

			if(countryCode == ALBANIA)
				return "008";

			// Europe group; "AD" returns "020". The first Europe test, for "AL", is the branch
			// just above and returns "008".
			if(countryCode == ANDORRA)
				return "020";

			if(countryCode == ARMENIA)
				return "051";

			if(countryCode == AUSTRIA)
				return "040";

			if(countryCode == AZERBAIJAN)
				return "031";

			if(countryCode == BELARUS)
				return "112";

			if(countryCode == BELGIUM)
				return "056";

			if(countryCode == BULGARIA)
				return "100";

			if(countryCode == CROATIA)
				return "191";

			if(countryCode == CYPRUS)
				return "196";

			if(countryCode == CZECH_REPUBLIC)
				return "203";

			if(countryCode == DENMARK)
				return "208";

			if(countryCode == ESTONIA)
				return "233";

			if(countryCode == FAROE_ISLANDS)
				return "234";

			if(countryCode == FINLAND)
				return "246";

			if(countryCode == FRANCE)
				return "250";

			if(countryCode == GEORGIA)
				return "268";

			if(countryCode == GERMANY)
				return "276";

			if(countryCode == GIBRALTAR)
				return "292";

			if(countryCode == GREECE)
				return "300";

			if(countryCode == GREENLAND)
				return "304";

			if(countryCode == HUNGARY)
				return "348";

			if(countryCode == ICELAND)
				return "352";

			if(countryCode == IRELAND)
				return "372";

			if(countryCode == ITALY)
				return "380";

			if(countryCode == LATVIA)
				return "428";

			if(countryCode == LIECHTENSTEIN)
				return "438";

			if(countryCode == LITHUANIA)
				return "440";

			if(countryCode == LUXEMBOURG)
				return "442";

			if(countryCode == MALTA)
				return "470";

			// "FX" returns "249", next to but distinct from the "250" that "FR" gets a few tests
			// earlier.
			if(countryCode == METROPOLITAN_FRANCE)
				return "249";

			if(countryCode == MOLDOVA)
				return "498";

			if(countryCode == NETHERLANDS)
				return "528";

			if(countryCode == NORWAY)
				return "578";

			if(countryCode == POLAND)
				return "616";

			if(countryCode == PORTUGAL)
				return "620";

			if(countryCode == ROMANIA)
				return "642";

			if(countryCode == SLOVAKIA)
				return "703";

			if(countryCode == SLOVENIA)
				return "705";

			if(countryCode == SPAIN)
				return "724";

			if(countryCode == SVALBARD_AND_JAN_MAYEN_ISLANDS)
				return "744";

			if(countryCode == SWEDEN)
				return "752";

			if(countryCode == SWITZERLAND)
				return "756";

			if(countryCode == REPUBLIC_OF_MACEDONIA)
				return "807";

			if(countryCode == TURKEY)
				return "792";

			if(countryCode == UKRAINE)
				return "804";

			// "GB" returns "826". As in getCountry, a lookup for "UK" falls through and returns
			// null.
			if(countryCode == UNITED_KINGDOM)
				return "826";

			if(countryCode == VATICAN_CITY)
				return "336";

			if(countryCode == YUGOSLAVIA)
				return "891";

			//Middle East

			if(countryCode == ISRAEL)
				return "376";

			if(countryCode == JORDAN)
				return "400";

			if(countryCode == KUWAIT)
				return "414";

			if(countryCode == LEBANON)
				return "422";

			if(countryCode == OMAN)
				return "512";

			if(countryCode == QATAR)
				return "634";

			if(countryCode == SAUDI_ARABIA)
				return "682";

			if(countryCode == SYRIA)
				return "760";

			if(countryCode == UNITED_ARAB_EMIRATES)
				return "784";

			if(countryCode == YEMEN)
				return "887";


			//North America

			if(countryCode == CANADA)
				return "124";

			if(countryCode == MEXICO)
				return "484";

			// "US" returns "840", the last branch of the North America group.
			if(countryCode == UNITED_STATES)
				return "840";



			//South America

			if(countryCode == ARGENTINA)
				return "032";

			if(countryCode == BOLIVIA)
				return "068";

			if(countryCode == BRAZIL)
				return "076";

			if(countryCode == CHILE)
				return "152";

			if(countryCode == COLOMBIA)
				return "170";

			// "EC" returns "218" whichever of the two fields holding that value the caller used.
			if(countryCode == EQUADOR)
				return "218";

			if(countryCode == FALKLAND_ISLANDS)
				return "238";

			if(countryCode == FRENCH_GUIANA)
				return "254";

			if(countryCode == GUYANA)
				return "328";

			if(countryCode == PARAGUAY)
				return "600";

			if(countryCode == PERU)
				return "604";

			if(countryCode == SURINAME)
				return "740";

			if(countryCode == URUGUAY)
				return "858";

			if(countryCode == VENEZUELA)
				return "862";

			//Other

			if(countryCode == BAHRAIN)
				return "048";

			// Other group. The BAHRAIN branch just above returns "048", and these codes keep the
			// same order as in getCountry.
			if(countryCode == BOUVET_ISLANDS)
				return "074";

			if(countryCode == BRITISH_INDIAN_OCEAN_TERRITORY)
				return "086";

			if(countryCode == CHRISTMAS_ISLANDS)
				return "162";

			if(countryCode == COCOS_KEELING_ISLANDS)
				return "166";

			if(countryCode == COOK_ISLAND)
				return "184";

			if(countryCode == EAST_TIMOR)
				return "626";

			if(countryCode == FRENCH_SOUTHERN_TERRITORIES)
				return "260";

			if(countryCode == HEARD_AND_MCDONALD_ISLANDS)
				return "334";

			if(countryCode == MAURITIUS)
				return "480";

			if(countryCode == MONACO)
				return "492";

			if(countryCode == MONTSERRAT)
				return "500";

			if(countryCode == MYANMAR)
				return "104";

			if(countryCode == NIUE)
				return "570";

			if(countryCode == NORFOLK_ISLAND)
				return "574";

			if(countryCode == SAMOA)
				return "882";

			if(countryCode == SAN_MARINO)
				return "674";

			if(countryCode == ST_PIERRE_AND_MIQUELON)
				return "666";

			if(countryCode == TOKELAU)
				return "772";

			if(countryCode == UNITED_STATES_MINOR_OUTLYING_ISLANDS)
				return "581";

			if(countryCode == WALLIS_AND_FUTUNA_ISLANDS)
				return "876";

			//Some banned countries

			if(countryCode == ANGOLA)
				return "024";
		
			// The restricted group is given numeric values like every other group. Nothing here
			// refuses them.
			if(countryCode == BOSNIA_AND_HERZEGOWINA)
				return "070";

			if(countryCode == CUBA)
				return "192";

			if(countryCode == ISLAMIC_REPUBLIC_OF_IRAN)
				return "364";

			if(countryCode == IRAQ)
				return "368";

			if(countryCode == DEMOCRATIC_PEOPLES_REPUBLIC_OF_KOREA)
				return "408";

			if(countryCode == LIBYAN_ARAB_JAMAHIRIYA)
				return "434";

			if(countryCode == RWANDA)
				return "646";

			if(countryCode == SOUTH_GEORGIA_AND_THE_SOUTH_SANDWICH_ISLANDS)
				return "239";

			// This is the final match test, for "PS", which returns "275". Anything not matched by
			// now falls to the null below.
			if(countryCode == OCCUPIED_PALESTINIAN_TERRITORY)
				return "275";

			// Null means no field matched. The tests here cover the same fields as getCountry, so
			// a code that isValidCountryCode accepts also gets a numeric value, and a rejected
			// code gets null.
			return null;
		}

		/// <summary>
		/// True exactly when getCountry finds a name. "DK" gives "DENMARK", so true; "dk" gives
		/// null, so false. Restricted codes and "ZR" count as valid. A null argument throws from
		/// String.Intern inside getCountry instead of returning false, so callers holding
		/// possibly-null input must check for null first.
		/// </summary>
		public static bool isValidCountryCode(string countryCode) {
			// The name getCountry builds is used only for the null test and is then discarded.
			return (getCountry(countryCode) != null);
		}
	}
}
