/*
 * Decides for each module whether a signed, unexpired license file exists, checking the cheap
 * conditions first and the RSA signature last. Each call reads the file from LicenseDirectory
 * again, with nothing cached. Format and cryptographic errors are returned as false instead of
 * being thrown.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 模块授权：授权文件 License/{模块名}.lic 的第一行为 "模块名|到期日(yyyy-MM-dd)"，第二行为产品私钥对第一行的
    /// RSA-SHA256 签名（Base64），由产品公钥验证。产品的公钥和授权文件都不在本仓库中，所以任何模块都不能通过验证。
    /// </summary>
    public static class ModuleLicense
    {
        /// <summary>
        /// 产品公钥（PEM）。本仓库没有产品公钥，不设置它就没有授权能通过验证。
        /// </summary>
        private static readonly string ProductPublicKey = null;

        /// <summary>
        /// 授权文件所在的目录
        /// </summary>
        public static string LicenseDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "License");

        /// <summary>
        /// 模块是否已授权且未过期
        /// </summary>
        public static bool IsLicensed(string moduleName)
        {
            // While ProductPublicKey is null or empty, every call returns here, before the file
            // system is touched.
            if (string.IsNullOrEmpty(moduleName) || string.IsNullOrEmpty(ProductPublicKey))
            {
                return false;
            }
            var file = Path.Combine(LicenseDirectory, moduleName + ".lic");
            if (!File.Exists(file))
            {
                return false;
            }
            var lines = File.ReadAllLines(file);
            if (lines.Length < 2)
            {
                return false;
            }
            var fields = lines[0].Split('|');
            // The name must match exactly and case-sensitively; the expiry day itself still counts
            // as valid, because only dates before today fail.
            if (fields.Length != 2 || fields[0] != moduleName
                || !DateTime.TryParseExact(fields[1], "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out var expiry)
                || expiry < DateTime.Today)
            {
                return false;
            }
            try
            {
                using (var rsa = RSA.Create())
                {
                    rsa.ImportFromPem(ProductPublicKey);
                    // The signature covers the exact UTF-8 bytes of the first line, so any change
                    // to the name or date breaks it; it uses PKCS#1 v1.5 padding with SHA-256.
                    return rsa.VerifyData(Encoding.UTF8.GetBytes(lines[0]), Convert.FromBase64String(lines[1]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                }
            }
            catch (FormatException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }
    }
}
