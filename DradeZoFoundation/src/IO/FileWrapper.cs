/*
 * File helpers that accept either slash. Copy creates the destination's folder before copying. The
 * limited overload checks the source and destination against their own web-root folders through
 * DirectoryWrapper, then copies without overwriting.
 */
using System.IO;

namespace DradeZo.Foundation.IO
{
    /// <summary>
    /// 文件操作；路径中的 \ 与 / 都可用
    /// </summary>
    public static class FileWrapper
    {
        public static bool Exists(string path)
        {
            return File.Exists(path?.Replace('\\', '/'));
        }

        public static void Copy(string source, string destination, bool overwrite = false)
        {
            destination = destination.Replace('\\', '/');
            // Makes sure the target folder exists, so copying into a new subfolder works.
            Directory.CreateDirectory(Path.GetDirectoryName(destination));
            File.Copy(source.Replace('\\', '/'), destination, overwrite);
        }

        /// <summary>
        /// 复制文件，源须在限制目录 limitingDirectory 之内，目标须在限制目录 limitingDestination 之内（均在 Web 根目录下）
        /// </summary>
        public static void Copy(string source, string destination, string limitingDirectory, string limitingDestination)
        {
            DirectoryWrapper.CheckLimitingDirectory(source, limitingDirectory);
            DirectoryWrapper.CheckLimitingDirectory(destination, limitingDestination);
            // Uses the default overwrite of false, so an existing target file makes File.Copy
            // throw.
            Copy(source, destination);
        }
    }
}
