/*
 * Turns strings into Base64 AES ciphertext and back. Both methods derive the same key from one
 * string field and set the same fixed IV, so text produced by Encrypt reads back through Decrypt.
 * Encrypt streams the text through a CryptoStream into memory, and Decrypt runs the reverse chain
 * over the Base64-decoded bytes.
 */
using EldeRex.Service.Contract.Common;
using System.Text;
using System.Security.Cryptography;

namespace EldeRex.Service.Implementation.Common
{
    public class AESEncryptionService : IAESEncryptionService
    {
        private readonly string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        public string Encrypt(string plainText)
        {
            // PadRight pads with spaces to at least 32 characters. Aes takes only 16, 24 or
            // 32-byte keys, so the UTF-8 byte count has to be one of these or setting Key throws.
            byte[] key = Encoding.UTF8.GetBytes(EncryptionKey.PadRight(32));
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = new byte[16];
                using (ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV))
                using (MemoryStream ms = new MemoryStream())
                {
                    // Disposing the writer and the CryptoStream at the end of this block flushes
                    // the final padded block, so ToArray must come after it. With the default
                    // PKCS7 padding, a 5-byte input becomes 16 bytes, which is 24 Base64
                    // characters.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        sw.Write(plainText);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
        public string Decrypt(string cipherText)
        {
            byte[] key = Encoding.UTF8.GetBytes(EncryptionKey.PadRight(32));
            // Malformed Base64 throws FormatException here, before any decryption starts.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = new byte[16];
                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV))
                using (MemoryStream msDecrypt = new MemoryStream(cipherBytes))
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                {
                    return srDecrypt.ReadToEnd();
                }
            }
        }
    }
}
