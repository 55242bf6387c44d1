/*
 * Encrypts and decrypts strings with Triple DES, carrying the ciphertext as Base64 text. Both
 * methods turn the key string into UTF-8 bytes and use the IV as given. Decrypt therefore recovers
 * the text only when it is called with the same key and IV that Encrypt used.
 */
namespace XAct
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Extension methods to <see cref="string"/>
    /// </summary>
    public static class StringExtensionsFF 
    {
        /// <summary>
        /// Encrypts the source based on the key passed in encrypted using an IV.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <param name="iv">An IV.</param>
        /// <returns></returns>
        /// <internal>
        /// http://devcenter.microsoftdynamics.com/cs/b/crm/archive/2011/08/06/encrypting-and-decrypting-password-or-sensitive-data-in-dynamics-crm.aspx
        /// </internal>
        public static string Encrypt(this string source, string key, byte[] iv)
        {
            // Null or empty input returns null, not an empty string, so a round trip of "" yields
            // null.
            if (string.IsNullOrEmpty(source)) return null;


            using (TripleDESCryptoServiceProvider tript = new TripleDESCryptoServiceProvider())
            {
                byte[] plnaintextbytes = Encoding.UTF8.GetBytes(source);
                // Triple DES accepts keys of 16 or 24 bytes and an 8-byte IV. A 24-character ASCII
                // key gives 24 bytes, but each non-ASCII character takes more than one byte.
                byte[] encryptionkeybytes = Encoding.UTF8.GetBytes(key);
                using (MemoryStream memstrm = new MemoryStream())
                {
                    using (CryptoStream cryptostream = new CryptoStream(memstrm,
                                    tript.CreateEncryptor(encryptionkeybytes, iv),
                                    CryptoStreamMode.Write))
                    {
                        cryptostream.Write(plnaintextbytes, 0, plnaintextbytes.Length);
                        // Writes the padded last block into the memory stream. For "abc", the 3
                        // bytes pad to one 8-byte block, giving 12 Base64 characters; 8 input
                        // bytes pad to 16, giving 24.
                        cryptostream.FlushFinalBlock();
                        return Convert.ToBase64String(memstrm.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the specified source given key, and IV.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <param name="iv">The iv.</param>
        /// <returns></returns>
        /// <internal>
        /// http://devcenter.microsoftdynamics.com/cs/b/crm/archive/2011/08/06/encrypting-and-decrypting-password-or-sensitive-data-in-dynamics-crm.aspx
        /// </internal>
        public static string Decrypt(this string source, string key, byte[] iv)
        {
            if (string.IsNullOrEmpty(source)) return null;

            using (TripleDESCryptoServiceProvider tript = new TripleDESCryptoServiceProvider())
            {
                // Input that is not valid Base64 throws FormatException here, before any
                // decryption starts.
                byte[] encyptedbytes = Convert.FromBase64String(source);
                byte[] encryptionkeybytes = Encoding.UTF8.GetBytes(key);

                using (MemoryStream memstrm = new MemoryStream())
                {
                        CryptoStream cryptostream = new CryptoStream(memstrm,
                                                                    tript.CreateDecryptor(encryptionkeybytes,
                                                                                          iv),
                                                                    CryptoStreamMode.Write);
                        cryptostream.Write(encyptedbytes, 0, encyptedbytes.Length);
                        // Strips the padding from the last block. A wrong key or IV usually leaves
                        // invalid padding, which throws CryptographicException.
                        cryptostream.FlushFinalBlock();

                    // The decrypted bytes are read as UTF-8, matching how Encrypt encoded the
                    // text.
                    return Encoding.UTF8.GetString(memstrm.ToArray());
                }
            }
        }
    }
}
