using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 表单的 RSA 加密：字段以随机名称提交，值以会话中私钥对应的公钥加密
    /// </summary>
    public static class RsaHelper
    {
        /// <summary>
        /// 字段的随机名称（字母开头的 16 个字母和数字）
        /// </summary>
        public static string GetRandomName()
        {
            return "f" + RandomHelper.GetNoSymbolRandomString(15);
        }

        /// <summary>
        /// 用 XML 形式的私钥解密 Base64 的密文；密文为空时为空
        /// </summary>
        public static string DecryptRSA(string cipherText, string privateKeyXml)
        {
            return string.IsNullOrEmpty(cipherText) ? cipherText : RSADecrypt(privateKeyXml, cipherText);
        }

        /// <summary>
        /// 用 XML 形式的公钥加密，结果为 Base64
        /// </summary>
        public static string RSAEncrypt(string publicKeyXml, string text)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKeyXml);
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
            }
        }

        /// <summary>
        /// 用 XML 形式的私钥解密 Base64 的密文
        /// </summary>
        public static string RSADecrypt(string privateKeyXml, string cipherText)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKeyXml);
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipherText), false));
            }
        }
    }

    /// <summary>
    /// 随机字符串
    /// </summary>
    public static class RandomHelper
    {
        private const string Letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const string Symbols = "!@#$%^&*_-+=?";

        /// <summary>
        /// 字母、数字与符号组成的随机字符串
        /// </summary>
        public static string GetRandomString(int length)
        {
            return Random(length, Letters + Symbols);
        }

        /// <summary>
        /// 字母与数字组成的随机字符串
        /// </summary>
        public static string GetNoSymbolRandomString(int length)
        {
            return Random(length, Letters);
        }

        /// <summary>
        /// 数字组成的随机字符串（验证码）
        /// </summary>
        public static string GetRandomNumber(int length)
        {
            return Random(length, "0123456789");
        }

        private static string Random(int length, string chars)
        {
            var bytes = new byte[Math.Max(length, 0)];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }
    }

    /// <summary>
    /// JSON
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 序列化；indented 为 true 时缩进
        /// </summary>
        public static string SerializeObject(object value, bool indented = false)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }

    /// <summary>
    /// 哈希
    /// </summary>
    public static class DataCrypto
    {
        /// <summary>
        /// UTF-8 文字的 SHA-1，小写十六进制
        /// </summary>
        public static string Sha1(string text)
        {
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }
    }

    /// <summary>
    /// AES 解密
    /// </summary>
    public class AesHelper
    {
        /// <summary>
        /// 微信小程序的加密数据：AES-128-CBC，PKCS#7，密钥与向量为 Base64 的 session_key 与 iv
        /// </summary>
        public string DecryptForWeChatApplet(string encryptedData, string sessionKey, string iv)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Convert.FromBase64String(sessionKey);
                aes.IV = Convert.FromBase64String(iv);
                byte[] data = Convert.FromBase64String(encryptedData);
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }

    /// <summary>
    /// 强密码：至少 8 位，且含大写字母、小写字母、数字、符号中的至少三种
    /// </summary>
    public class StrongPasswordValidator
    {
        public const int MinLength = 8;

        /// <summary>
        /// 不符合的规则的说明；符合时为空
        /// </summary>
        public List<string> Validate(string password)
        {
            var errors = new List<string>();
            password = password ?? string.Empty;
            if (password.Length < MinLength)
            {
                errors.Add("密码长度不能少于" + MinLength + "位。");
            }
            int kinds = new[] { password.Any(char.IsUpper), password.Any(char.IsLower), password.Any(char.IsDigit), password.Any(c => !char.IsLetterOrDigit(c)) }.Count(k => k);
            if (kinds < 3)
            {
                errors.Add("密码须包含大写字母、小写字母、数字、符号中的至少三种。");
            }
            return errors;
        }
    }
}
