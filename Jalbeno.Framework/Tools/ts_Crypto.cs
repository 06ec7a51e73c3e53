/*
 * Encrypts text with AES under one fixed key and decrypts what Encrypt wrote. Encrypt returns
 * Base64 of a fresh random IV followed by the ciphertext. Decrypt cuts one block off the front as
 * the IV, so both methods must keep that layout.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Encrypts passwords that are stored in settings (AES, a new IV in front of each text, Base64).
    /// Null and empty texts stay as they are.
    /// </summary>
    public static class ts_Crypto
    {
        /// <summary>
        /// Derived once, when the class is first used: PBKDF2 over constant passphrase and salt,
        /// 1000 rounds, 32 bytes, so Aes runs with a 256-bit key; changing any input leaves earlier
        /// stored texts undecryptable.
        /// </summary>
        private static readonly byte[] m_key = new Rfc2898DeriveBytes("Jalbeno.Framework.Tools.ts_Crypto", Encoding.UTF8.GetBytes("ts_Crypto.Salt"), 1000).GetBytes(32);

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;

            using (var aes = Aes.Create())
            {
                aes.Key = m_key;
                // A new random IV on each call makes the same password encrypt to a different text
                // each time.
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    // The IV is written in plain ahead of the ciphertext; Decrypt reads exactly
                    // one block, 16 bytes for AES, from the front.
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var cryptoStream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var data = Encoding.UTF8.GetBytes(plainText);
                        cryptoStream.Write(data, 0, data.Length);
                    }
                    // Read only after the CryptoStream is disposed, because disposing writes the
                    // final padded block; ToArray still works on the MemoryStream that the
                    // CryptoStream closed.
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;

            // Text that is not Base64 throws FormatException here.
            var data = Convert.FromBase64String(cipherText);
            using (var aes = Aes.Create())
            {
                aes.Key = m_key;
                // BlockSize is in bits, so 128 / 8 gives 16 bytes of IV.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    // Decrypts everything after the IV in one call and strips the padding; a wrong
                    // key or damaged data throws CryptographicException.
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
