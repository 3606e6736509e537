/*
 * Path helpers that turn backslashes into forward slashes and then call System.IO.Path.
 * GetAndRenameFile checks the disk for the first free numbered name.
 */
using System.IO;

namespace DradeZo.Foundation.IO
{
    /// <summary>
    /// 路径操作；路径中的 \ 与 / 都可用
    /// </summary>
    public static class PathWrapper
    {
        private static string Normalize(string path)
        {
            return path?.Replace('\\', '/');
        }

        public static string Combine(params string[] paths)
        {
            for (var i = 0; i < paths.Length; i++)
            {
                // Leading slashes are stripped from every part after the first, because
                // Path.Combine drops earlier parts at a rooted one. For example, ("a", "/b") gives
                // a/b. The caller's array is changed in place.
                paths[i] = i == 0 ? Normalize(paths[i]) : Normalize(paths[i])?.TrimStart('/');
            }
            return Path.Combine(paths);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(Normalize(path));
        }

        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(Normalize(path));
        }

        /// <summary>
        /// 文件已存在时在文件名后加序号，返回不重名的路径
        /// </summary>
        public static string GetAndRenameFile(string path)
        {
            path = Normalize(path);
            var directory = Path.GetDirectoryName(path);
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);
            var result = path;
            // Counts up from 1 until no file exists at the path. With a.txt and a(1).txt present,
            // a.txt yields a(2).txt, while a free path is returned unchanged.
            for (var i = 1; File.Exists(result); i++)
            {
                result = Path.Combine(directory ?? string.Empty, name + "(" + i + ")" + extension);
            }
            return result;
        }
    }
}
