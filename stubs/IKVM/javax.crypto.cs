// Stand-in for the IKVM runtime's javax.crypto.Cipher, javax.crypto.spec.SecretKeySpec and
// IvParameterSpec, java.security.Key and java.security.spec.AlgorithmParameterSpec: only the
// members that com.elterel's THPCrypt calls. "AES/CBC/NoPadding" is done with .NET's AES; bad
// keys, IVs and input lengths are refused with the message Java gives.
using System.Security.Cryptography;

namespace java.security
{
    public interface Key
    {
        byte[] getEncoded();
    }
}

namespace java.security.spec
{
    public interface AlgorithmParameterSpec
    {
    }
}

namespace javax.crypto.spec
{
    public class SecretKeySpec : java.security.Key
    {
        private readonly byte[] key;

        /// <summary>
        /// The algorithm is ignored and the array is kept, not cloned as in Java; a null or empty
        /// key is not refused here, where Java throws IllegalArgumentException.
        /// </summary>
        public SecretKeySpec(byte[] key, string algorithm)
        {
            this.key = key;
        }

        public byte[] getEncoded()
        {
            return key;
        }
    }

    public class IvParameterSpec : java.security.spec.AlgorithmParameterSpec
    {
        private readonly byte[] iv;

        public IvParameterSpec(byte[] iv)
        {
            this.iv = iv;
        }

        public byte[] getIV()
        {
            return iv;
        }
    }
}

namespace javax.crypto
{
    public class Cipher
    {
        public const int ENCRYPT_MODE = 1;
        public const int DECRYPT_MODE = 2;

        private ICryptoTransform transform;

        public static Cipher getInstance(string transformation)
        {
            if (transformation != "AES/CBC/NoPadding")
                throw new java.lang.Exception("Cannot find any provider supporting " + transformation);
            return new Cipher();
        }

        public void init(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec @params)
        {
            byte[] keyBytes = key.getEncoded();
            if (keyBytes.Length != 16 && keyBytes.Length != 24 && keyBytes.Length != 32)
                throw new java.lang.Exception("Invalid AES key length: " + keyBytes.Length + " bytes");
            byte[] iv = ((spec.IvParameterSpec) @params).getIV();
            if (iv.Length != 16)
                throw new java.lang.Exception("Wrong IV length: must be 16 bytes long");
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                // Any mode other than ENCRYPT_MODE decrypts here, where Java refuses an invalid
                // opmode.
                transform = opmode == ENCRYPT_MODE ? aes.CreateEncryptor(keyBytes, iv) : aes.CreateDecryptor(keyBytes, iv);
            }
        }

        public byte[] doFinal(byte[] input)
        {
            if (input == null)
                throw new java.lang.Exception("Null input buffer");
            if (input.Length % 16 != 0)
                throw new java.lang.Exception("Input length not multiple of 16 bytes");
            return transform.TransformFinalBlock(input, 0, input.Length);
        }
    }
}
