/*
 * Deflates base64 text and protects the result with MachineKey, then reverses both steps to
 * rebuild an object with LosFormatter. Compress and Decompress must use the same purpose string.
 */
using System;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.UI;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.IO;

namespace DradeZo.SiteFactory.Web.UI
{
    using Enumerations;
    /// <summary>
    /// zip压缩
    /// </summary>
    internal class ZipCompression
    {
        /// <summary>
        /// Passed to both Protect and Unprotect; data protected under another purpose cannot be
        /// unprotected.
        /// </summary>
        private const string ProtectionPurpose = "DradeZo.SiteFactory.Web.UI.ZipCompression";
        public ZipCompression()
        {

        }

        internal static string Compress(object obj, CompressionLevels lvl)
        {
            // The input's string form must be base64, otherwise FormatException.
            byte[] data = Convert.FromBase64String(obj.ToString());
            MemoryStream ms = new MemoryStream();
            // The third argument is the output buffer size in bytes.
            DeflaterOutputStream zs = new DeflaterOutputStream(ms, new Deflater(GetCompressionLevel(lvl)), 131072);
            zs.Write(data, 0, data.Length);
            // Closing finishes the deflate stream so its final block reaches ms; ToArray still
            // works on a closed MemoryStream.
            zs.Close();
            string @string = Convert.ToBase64String(MachineKey.Protect(ms.ToArray(), ProtectionPurpose));
            ms.Close();
            return @string;
        }

        internal static object Decompress(string stateString, CompressionLevels lvl)
        {
            // Unprotect throws CryptographicException for altered data or a different purpose.
            byte[] data = MachineKey.Unprotect(Convert.FromBase64String(stateString), ProtectionPurpose);
            //您可以通过使用MemoryStream创建输入流来解压缩现有的压缩输入流，并可以使用OutputStream的另一个子类来设置输出流的目标。
            //注意：记住调用输出流上的Close（或finish），以确保最后一个块被写入输出流。如果该块没有被写入，最终结果将会被损坏。
            MemoryStream ms = new MemoryStream();
            InflaterInputStream zs = new InflaterInputStream(new MemoryStream(data));
            byte[] temp = new byte[4096];
            while (true)
            {
                // Reads in 4096-byte chunks until Read returns 0 at the end of the inflated data.
                int read = zs.Read(temp, 0, temp.Length);
                if (read <= 0)
                    break;
                ms.Write(temp, 0, read);
            }
            zs.Close();
            ms.Position = 0;
            // LosFormatter deserializes from base64 text, so the inflated bytes are encoded again
            // first.
            string @string = Convert.ToBase64String(ms.ToArray());
            object obj = new LosFormatter().Deserialize(@string);
            ms.Close();
            return obj;
        }

        private static int GetCompressionLevel(CompressionLevels lvl)
        {
            // Maps to Deflater levels: -1 is the library default and 9 the strongest; any other
            // enum value gives 0, which stores without compressing.
            switch (lvl)
            {
                case CompressionLevels.BestCompression:
                    return 9;

                case CompressionLevels.Compressed:
                    return 8;

                case CompressionLevels.Default:
                    return -1;

                case CompressionLevels.Fastest:
                    return 1;
            }
            return 0;
        }
    }
}
