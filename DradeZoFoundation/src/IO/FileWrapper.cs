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
            Directory.CreateDirectory(Path.GetDirectoryName(destination));
            File.Copy(source.Replace('\\', '/'), destination, overwrite);
        }
    }
}
