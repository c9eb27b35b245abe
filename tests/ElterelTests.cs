/*
 * Checks THPCrypt, the com.elterel encryption helper, only through its public calls. It covers
 * text encrypted to hex with a 16-character key and decrypted back, and a 160-character manifest
 * of padded fields that ends in today's date. It also covers key decryption, the pad-or-trim
 * helper, and how a bad key or bad data surfaces as a java.lang.Exception whose message starts
 * "exception : ". The tests share nothing but the Key constant.
 */
using System;
using com.elterel;
using Xunit;

public class ElterelTests
{
    /// <summary>
    /// Sixteen ASCII characters give the 16 bytes AES-128 takes; the last test shows 5 and 17 bytes
    /// refused.
    /// </summary>
    const string Key = "0123456789abcdef";

    [Fact]
    public void EncryptsAsAesCbcHexAndDecryptsBack()
    {
        // The text is 32 characters, exactly two 16-byte blocks, so it encrypts without padding
        // into the 64 hex digits below.
        string text = "Pay 12.34 to ACME, ref 000000001";
        string cipher = THPCrypt.encryptText(text, Key);
        // AES-128-CBC, no padding, the domain key as key and IV (as openssl computes it).
        Assert.Equal("4880f5087e1a3702e50c20f2f0586966f28034532b1e59e54dffd00c15ec7fe9", cipher);
        Assert.Equal(text, THPCrypt.decryptText(cipher, Key));
    }

    [Fact]
    public void EncryptsManifestOfPaddedFieldsAndDate()
    {
        // The reference is 104 characters, and the manifest's 100-character field keeps its last
        // 100, so the "R" and three of the x's are dropped. The widths 20 + 20 + 12 + 100 + 8 add
        // up to the 160 checked next.
        string reference = "R" + new string('x', 100) + "END";
        string manifest = THPCrypt.decryptText(THPCrypt.encryptManifest("M123", "secret", "10.50", reference, Key), Key);
        Assert.Equal(160, manifest.Length);
        Assert.Equal("M123".PadRight(20), manifest.Substring(0, 20));
        Assert.Equal("secret".PadRight(20), manifest.Substring(20, 20));
        Assert.Equal("10.50".PadRight(12), manifest.Substring(40, 12));
        Assert.Equal(reference.Substring(reference.Length - 100), manifest.Substring(52, 100));
        Assert.Equal(DateTime.Now.ToString("MMddyyyy"), manifest.Substring(152));
    }

    [Fact]
    public void DecryptsKey()
    {
        string key = "a1b2c3d4e5f6a7b8";
        // The sample key is 16 characters, so encryptText takes it whole, and decryptKey is
        // checked as its inverse.
        Assert.Equal(key, THPCrypt.decryptKey(THPCrypt.encryptText(key, Key), Key));
    }

    [Fact]
    public void PadsAtEndOrKeepsLastCharacters()
    {
        // Short input is padded on the right, longer input keeps its last characters ("abcdef"
        // gives "cdef"), and null gives an empty string rather than four pad characters.
        Assert.Equal("ab**", THPCrypt.asPaddedAtEndString("ab", 4, '*'));
        Assert.Equal("abcd", THPCrypt.asPaddedAtEndString("abcd", 4, '*'));
        Assert.Equal("cdef", THPCrypt.asPaddedAtEndString("abcdef", 4, '*'));
        Assert.Equal("", THPCrypt.asPaddedAtEndString(null, 4, '*'));
    }

    [Fact]
    public void BadKeyOrDataThrowsJavaException()
    {
        // Text and key are passed in swapped order, so the 5-character "short" is used as the key.
        Assert.Equal("exception : Invalid AES key length: 5 bytes",
            Assert.Throws<java.lang.Exception>(() => THPCrypt.encryptText(Key, "short")).getMessage());
        // Ten characters are not a whole 16-byte block, and encryptText adds no padding.
        Assert.Equal("exception : Input length not multiple of 16 bytes",
            Assert.Throws<java.lang.Exception>(() => THPCrypt.encryptText("odd length", Key)).getMessage());
        // "zz" is not hex, so the message is the one from parsing that first byte pair.
        Assert.Equal("exception : For input string: \"zz\"",
            Assert.Throws<java.lang.Exception>(() => THPCrypt.decryptText("zz" + new string('0', 30), Key)).getMessage());
        // The added "x" makes a 17-byte key, which encryptManifest refuses just as encryptText
        // does.
        Assert.Equal("exception : Invalid AES key length: 17 bytes",
            Assert.Throws<java.lang.Exception>(() => THPCrypt.encryptManifest("M", "p", "1", "r", Key + "x")).getMessage());
    }
}
