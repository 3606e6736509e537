/*
 * Builds and checks a signed authentication token. FormatAuthKey stamps an AuthenticationInfo with
 * the current time and signs it with MD5 over its fields plus the MD5 of a shared key. It then
 * serializes the object to XML. FormatAuthInfo(authKey, key) deserializes that XML and recomputes
 * the sign with the same field order and key hashing, and Auth only reports whether that
 * succeeded. The one-argument FormatAuthInfo just deserializes and checks for a user name and a
 * method. Separate TripleDES helpers encrypt and decrypt Unicode strings with a text key.
 */
using System;
using System.Web;
using System.Web.Services.Protocols;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Globalization;

namespace DradeZo.SiteGroup.WebService.Common
{
    public static class SignHelper
    {
        /// <summary> 
        /// 验证客户端加密的内容是否与原始内容相同 
        /// </summary> 
        /// <param name="authKey">需检验的加密字符串(AuthenticationInfo model class)</param> 
        /// <param name="key">密钥</param> 
        public static bool Auth(string authKey, string key)
        {
            // The new instance is immediately replaced. The result is true only when
            // deserialization, the required-field check and the sign check all pass, because every
            // failure inside becomes null.
            AuthenticationInfo authInfoInput = new AuthenticationInfo();
            authInfoInput = FormatAuthInfo(authKey, key);
            if (authInfoInput == null) { return false; }
            return true;
        }

        #region 生成认证字符串
        /// <summary> 
        /// 为认证信息生成时间戳和MD5签名,并将AuthenticationInfo对象序列化成XML 
        /// </summary> 
        /// <param name="authInfo">认证信息</param> 
        /// <param name="key">密钥 (需要客户端与服务端一致)</param> 
        public static string FormatAuthKey(AuthenticationInfo authInfo, string key)
        {
            // An empty user name or method gives an empty string rather than an exception. A null
            // authInfo would throw here, since this check sits outside the try.
            if (string.IsNullOrEmpty(authInfo.Username) || string.IsNullOrEmpty(authInfo.Method))
            {
                return string.Empty;
            }

            // Only the hex MD5 of the key enters the sign, never the raw key. FormatAuthInfo
            // hashes the key the same way, so both sides must pass the same raw key.
            key = MD5(key);
            string authInfoStr = string.Empty;
            try
            {
                // Rndtime and Sign are written onto the caller's object, so the passed instance is
                // changed as well as serialized.
                authInfo.Rndtime = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                // The field order must match the check in FormatAuthInfo. Values are joined with
                // no separator, so Appid 1 with user "2x" and Appid 12 with user "x" both begin
                // "12x".
                authInfo.Sign = MD5(authInfo.Appid + authInfo.Username + authInfo.UserIp + authInfo.Method + key + authInfo.Rndtime);
                authInfoStr = SignHelper.XML_Serialize(authInfo);
            }
            catch
            {
                // Any failure while stamping, hashing or serializing returns an empty string, the
                // same as the missing-field case.
                return string.Empty;
            }

            return authInfoStr;
        }
        #endregion

        #region 解析认证字符串
        /// <summary> 
        /// 将XML反序列化成AuthenticationInfo对象,用户名或请求方法为空时返回null 
        /// </summary> 
        /// <param name="authKey">认证字符串</param> 
        public static AuthenticationInfo FormatAuthInfo(string authKey)
        {
            AuthenticationInfo authInfo = new AuthenticationInfo();
            try
            {
                // Text that is not valid AuthenticationInfo XML throws, and the catch turns that
                // into null.
                authInfo = XML_Deserialize(authKey);
                if (string.IsNullOrEmpty(authInfo.Username) || string.IsNullOrEmpty(authInfo.Method))
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
            return authInfo;
        }
        #endregion

        /// <summary>
        /// Does the same as the one-argument overload and additionally recomputes the sign from the
        /// deserialized fields and the hashed key. It returns null on a mismatch.
        /// </summary>
        public static AuthenticationInfo FormatAuthInfo(string authKey, string key)
        {
            AuthenticationInfo authInfo = new AuthenticationInfo();
            key = MD5(key);

            try
            {
                authInfo = XML_Deserialize(authKey);
                if (string.IsNullOrEmpty(authInfo.Username) || string.IsNullOrEmpty(authInfo.Method))
                {
                    return null;
                }

                string strSign = MD5(authInfo.Appid + authInfo.Username + authInfo.UserIp + authInfo.Method + key + authInfo.Rndtime);
                // A sign written in uppercase hex is rejected, because MD5 here always yields
                // lowercase.
                if (!(strSign == authInfo.Sign))
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
            return authInfo;
        }

        #region 序列化成XML
        /// <summary> 
        /// 对象序列成XML 
        /// </summary> 
        private static string XML_Serialize(AuthenticationInfo authInfo)
        {
            //-----------------取消序列化的命名空间 
            XmlSerializerNamespaces Serializer = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace keeps the xmlns:xsi and xmlns:xsd
            // attributes off the root element.
            Serializer.Add(string.Empty, string.Empty);
            //*****生成序列化的xml文档 
            StringWriter sw = new StringWriter(new StringBuilder(), CultureInfo.CurrentCulture);
            XmlSerializer xz = new XmlSerializer(typeof(AuthenticationInfo));

            // StringWriter reports a UTF-16 encoding, so the XML declaration in the result names
            // utf-16.
            xz.Serialize(sw, authInfo, Serializer);
            string str = sw.ToString();
            sw.Close();
            return str;
        }
        #endregion

        #region 反序列化
        /// <summary> 
        /// xml反序列化 
        /// </summary> 
        /// <param name="str">xml字串</param> 
        private static AuthenticationInfo XML_Deserialize(string str)
        {
            TextReader sr = new StringReader(str);
            XmlSerializer xz = new XmlSerializer(typeof(AuthenticationInfo));
            AuthenticationInfo klog = new AuthenticationInfo();
            // A null str makes StringReader throw; callers run this inside a try.
            klog = (AuthenticationInfo)xz.Deserialize(sr);

            sr.Close();
            return klog;
        }
        #endregion

        #region 使用DES加密和解密方法
        /// <summary> 
        /// 使用DES加密方法 
        /// </summary> 
        /// <param name="encryptValue">需要加密的字符串</param> 
        /// <param name="sKey">密钥</param> 
        public static string EncryptString(string encryptValue, string sKey)
        {
            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            // The key is the UTF-16 bytes of sKey, two per character. An 8-character key gives 16
            // bytes and a 12-character key gives 24, the lengths TripleDES accepts; other lengths
            // throw.
            DES.Key = System.Text.Encoding.Unicode.GetBytes(sKey);
            // ECB mode uses no IV, so the same text and key always produce the same Base64 output.
            DES.Mode = CipherMode.ECB;
            byte[] encryptParam = Encoding.Unicode.GetBytes(encryptValue);
            ICryptoTransform objEncryptor = DES.CreateEncryptor();
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, objEncryptor, CryptoStreamMode.Write);
            cs.Write(encryptParam, 0, encryptParam.Length);
            // FlushFinalBlock writes the padded last block; reading ms before this call would lose
            // it.
            cs.FlushFinalBlock();
            byte[] bytOut = ms.ToArray();
            cs.Close();
            return Convert.ToBase64String(bytOut);
        }

        /// <summary>
        /// Reverses EncryptString with the same key derivation and mode, then decodes the result as
        /// UTF-16. Input that is not valid Base64 throws FormatException.
        /// </summary>
        private static string DecryptString(string encryptedValue, string sKey)
        {
            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            DES.Key = System.Text.Encoding.Unicode.GetBytes(sKey);
            DES.Mode = CipherMode.ECB;
            byte[] decryptParam = Convert.FromBase64String(encryptedValue);
            ICryptoTransform objDecryptor = DES.CreateDecryptor();
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, objDecryptor, CryptoStreamMode.Write);
            cs.Write(decryptParam, 0, decryptParam.Length);
            cs.FlushFinalBlock();
            byte[] ret = ms.ToArray();
            cs.Close();
            return Encoding.Unicode.GetString(ret);
        }
        #endregion

        #region 计算哈希值
        /// <summary>
        /// 计算哈希值
        /// </summary>
        public static string MD5(string input)
        {
            using (MD5 md5 = new MD5CryptoServiceProvider())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                // BitConverter gives "AB-CD-..." form. Dropping the dashes and lowercasing leaves
                // 32 hex characters, computed from the UTF-8 bytes of input.
                return BitConverter.ToString(data).Replace("-", string.Empty).ToLower(CultureInfo.CurrentCulture);
            }
        }
        #endregion
    }
}
