/*
 * Decrypts Base64 RSA ciphertext, padded with PKCS#1 v1.5, using a private key given as .NET XML
 * or PEM text, and returns the UTF-8 plaintext.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// RSA 解密
    /// </summary>
    public static class RsaHelper
    {
        /// <summary>
        /// 用私钥（XML 或 PEM）解密 Base64 密文（PKCS#1 填充）；没有私钥或无法解密时为空字符串
        /// </summary>
        public static string DecryptRSA(string cipherText, string privateKey)
        {
            if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(privateKey))
            {
                return string.Empty;
            }
            try
            {
                using var rsa = RSA.Create();
                // Key text whose first non-blank character is < is read as an XML key. Anything
                // else goes to ImportFromPem, which needs PEM header lines.
                if (privateKey.TrimStart().StartsWith("<"))
                {
                    rsa.FromXmlString(privateKey);
                }
                else
                {
                    rsa.ImportFromPem(privateKey);
                }
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipherText), RSAEncryptionPadding.Pkcs1));
            }
            catch (Exception e) when (e is CryptographicException || e is FormatException || e is ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
