/*
 * Provides static helpers that encrypt and decrypt text with AES in CBC mode without padding and
 * carry the ciphertext as a lowercase hex string. encryptManifest builds a fixed-width record from
 * payment fields and today's date, then encrypts it. decryptText reverses encryptText. All three
 * cipher paths use the same domainKey bytes as both key and IV, so the key must encode to 16
 * bytes. With NoPadding, the encoded input must be a multiple of 16 bytes or doFinal throws.
 */
using System;
using IKVM.Runtime;

namespace com.elterel
{
    public class THPCrypt : java.lang.Object
    {
        /// <summary>
        /// Writes each byte as two hex digits, adding a leading zero below 16, so 0x0A becomes
        /// "0a". A null array gives null.
        /// </summary>
        private static string bytesToHex(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            int length = bytes.Length;
            string hexString = "";
            for (int i = 0; i < length; i++)
            {
                if (bytes[i] < 16)
                {
                    hexString = hexString + "0" + java.lang.Integer.toHexString(bytes[i]);
                }
                else
                {
                    hexString = hexString + java.lang.Integer.toHexString(bytes[i]);
                }
            }
            return hexString;
        }

        /// <summary>
        /// Forces a string to exactly toLength characters. A shorter string is padded at the end
        /// with padChar. A longer one keeps its last toLength characters, so "ABCDE" with 3 gives
        /// "CDE". Null gives "".
        /// </summary>
        public static string asPaddedAtEndString(string inString, int toLength, char padChar)
        {
            string padding = "";
            if (inString == null)
            {
                return "";
            }
            if (toLength == inString.Length)
            {
                return inString;
            }
            if (toLength < inString.Length)
            {
                return inString.Substring(inString.Length - toLength);
            }
            for (int i = 0; i < toLength - inString.Length; i++)
            {
                padding = padding + padChar;
            }
            return inString + padding;
        }

        /// <summary>
        /// Parses hex two characters at a time. For an odd length the last character is dropped,
        /// and input shorter than two characters gives null.
        /// </summary>
        private static byte[] hexToBytes(string hex)
        {
            if (hex == null)
            {
                return null;
            }
            if (hex.Length < 2)
            {
                return null;
            }
            int count = hex.Length / 2;
            byte[] bytes = new byte[count];
            for (int index = 0; index < count; ++index)
            {
                bytes[index] = (byte) java.lang.Integer.parseInt(hex.Substring(index * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Decodes the hex, decrypts it, and builds a string with the default charset. Padding
        /// characters added before encryption, like the manifest's spaces, stay in the result.
        /// </summary>
        public static string decryptText(string encryptedData, string domainKey)
        {
            try
            {
                javax.crypto.spec.IvParameterSpec ivParameterSpec =
                    new javax.crypto.spec.IvParameterSpec(java.lang.String.instancehelper_getBytes(domainKey));
                javax.crypto.spec.SecretKeySpec secretKeySpec =
                    new javax.crypto.spec.SecretKeySpec(java.lang.String.instancehelper_getBytes(domainKey), "AES");
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES/CBC/NoPadding");
                cipher.init(javax.crypto.Cipher.DECRYPT_MODE, secretKeySpec, ivParameterSpec);
                return java.lang.String.newhelper(cipher.doFinal(hexToBytes(encryptedData)));
            }
            catch (Exception ex)
            {
                // The exception is mapped to its Java form. If that fails, the original is
                // rethrown. Otherwise only its message survives, prefixed with "exception : ".
                java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mapped == null)
                    throw;
                throw new java.lang.Exception(new java.lang.StringBuilder("exception : ").append(mapped.getMessage()).toString());
            }
        }

        /// <summary>
        /// This private constructor keeps the class static-only.
        /// </summary>
        private THPCrypt()
        {
        }

        /// <summary>
        /// Plain text is encrypted as given, with no padding, so its encoded length must already be
        /// a multiple of 16 bytes.
        /// </summary>
        public static string encryptText(string plainText, string domainKey)
        {
            try
            {
                javax.crypto.spec.IvParameterSpec ivParameterSpec =
                    new javax.crypto.spec.IvParameterSpec(java.lang.String.instancehelper_getBytes(domainKey));
                javax.crypto.spec.SecretKeySpec secretKeySpec =
                    new javax.crypto.spec.SecretKeySpec(java.lang.String.instancehelper_getBytes(domainKey), "AES");
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES/CBC/NoPadding");
                cipher.init(javax.crypto.Cipher.ENCRYPT_MODE, secretKeySpec, ivParameterSpec);
                return bytesToHex(cipher.doFinal(java.lang.String.instancehelper_getBytes(plainText)));
            }
            catch (Exception ex)
            {
                java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mapped == null)
                    throw;
                throw new java.lang.Exception(new java.lang.StringBuilder("exception : ").append(mapped.getMessage()).toString());
            }
        }

        public static string encryptManifest(string merchantId, string hostPassword, string amount,
            string externalRefNumber, string domainKey)
        {
            java.util.Calendar calendar = java.util.Calendar.getInstance();
            string year = calendar.get(java.util.Calendar.YEAR).ToString();
            // Calendar months are zero-based, so March is 2 and becomes "3". The next lines then
            // turn it into "03".
            string month = (calendar.get(java.util.Calendar.MONTH) + 1).ToString();
            string day = calendar.get(java.util.Calendar.DAY_OF_MONTH).ToString();
            month = month.Length != 1 ? month : "0" + month;
            day = day.Length != 1 ? day : "0" + day;
            // The date is in MMDDYYYY order, for example "03072024", which fills the 8-character
            // date field exactly.
            string date = month + day + year;
            // The field widths add up to 20+20+12+100+8 = 160 characters. That is ten AES blocks
            // when each character encodes to one byte. Overlong fields are cut from the left,
            // keeping their ends.
            string manifest = asPaddedAtEndString(merchantId, 20, ' ')
                + asPaddedAtEndString(hostPassword, 20, ' ')
                + asPaddedAtEndString(amount, 12, ' ')
                + asPaddedAtEndString(externalRefNumber, 100, ' ')
                + asPaddedAtEndString(date, 8, ' ');
            try
            {
                javax.crypto.spec.IvParameterSpec ivParameterSpec =
                    new javax.crypto.spec.IvParameterSpec(java.lang.String.instancehelper_getBytes(domainKey));
                javax.crypto.spec.SecretKeySpec secretKeySpec =
                    new javax.crypto.spec.SecretKeySpec(java.lang.String.instancehelper_getBytes(domainKey), "AES");
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES/CBC/NoPadding");
                cipher.init(javax.crypto.Cipher.ENCRYPT_MODE, secretKeySpec, ivParameterSpec);
                return bytesToHex(cipher.doFinal(java.lang.String.instancehelper_getBytes(manifest)));
            }
            catch (Exception ex)
            {
                java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mapped == null)
                    throw;
                throw new java.lang.Exception(new java.lang.StringBuilder("exception : ").append(mapped.getMessage()).toString());
            }
        }

        /// <summary>
        /// Simply delegates to decryptText with the same arguments.
        /// </summary>
        public static string decryptKey(string encryptedData, string domainKey)
        {
            return THPCrypt.decryptText(encryptedData, domainKey);
        }
    }
}
