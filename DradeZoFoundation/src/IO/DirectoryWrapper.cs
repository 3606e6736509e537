/*
 * Directory helpers that accept either slash, rewriting backslashes to forward slashes before
 * System.IO sees the path. The overloads that take a limiting directory resolve a folder under the
 * web root and reject any path whose full form falls outside it. CopyFolder copies a tree
 * recursively and reports the file count as text.
 */
using System;
using System.IO;

namespace DradeZo.Foundation.IO
{
    /// <summary>
    /// 目录操作；路径中的 \ 与 / 都可用
    /// </summary>
    public static class DirectoryWrapper
    {
        public static bool Exists(string path)
        {
            // A null path stays null, and Directory.Exists then returns false.
            return Directory.Exists(path?.Replace('\\', '/'));
        }

        public static DirectoryInfo CreateDirectory(string path)
        {
            // Unlike Exists, a null path throws here.
            return Directory.CreateDirectory(path.Replace('\\', '/'));
        }

        /// <summary>
        /// 创建目录，目录须在 Web 根目录下的限制目录 limitingDirectory（如 "Views"）之内
        /// </summary>
        public static DirectoryInfo CreateDirectory(string path, string limitingDirectory)
        {
            CheckLimitingDirectory(path, limitingDirectory);
            return CreateDirectory(path);
        }

        /// <summary>
        /// 路径不在 Web 根目录下的限制目录之内时抛出异常
        /// </summary>
        internal static void CheckLimitingDirectory(string path, string limitingDirectory)
        {
            // Both sides get exactly one trailing slash before comparing. With "Views", the root
            // becomes .../Views/, so .../Views and .../Views/a pass while .../ViewsOld is
            // rejected.
            var root = Path.GetFullPath(Web.ServerHelper.HttpContextMapPath("~/" + limitingDirectory)).TrimEnd('/') + "/";
            if (!(Path.GetFullPath(path.Replace('\\', '/')).TrimEnd('/') + "/").StartsWith(root))
            {
                throw new UnauthorizedAccessException("路径不在限制目录" + limitingDirectory + "之内：" + path);
            }
        }

        /// <summary>
        /// 复制目录及其内容（已有的文件覆盖），返回以 name 称呼该目录的结果说明
        /// </summary>
        public static string CopyFolder(string source, string destination, string name)
        {
            source = source.Replace('\\', '/');
            destination = destination.Replace('\\', '/');
            // A missing source is reported in the returned message rather than thrown.
            if (!Directory.Exists(source))
            {
                return name + "目录不存在，未复制；";
            }
            return "已复制" + name + "目录的 " + Copy(source, destination) + " 个文件；";
        }

        private static int Copy(string source, string destination)
        {
            // The destination is created first, so an empty source still produces an empty folder.
            Directory.CreateDirectory(destination);
            var count = 0;
            foreach (var file in Directory.GetFiles(source))
            {
                // Existing files with the same name are overwritten.
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
                count++;
            }
            foreach (var directory in Directory.GetDirectories(source))
            {
                // Each subfolder's count is added to the total. For example, two top-level files
                // plus three in a subfolder report 5.
                count += Copy(directory, Path.Combine(destination, Path.GetFileName(directory)));
            }
            return count;
        }
    }
}
