/*
 * Wraps System.IO for file and folder work. The listing and search methods build a DataTable
 * through CreateTable and add one row per entry: folders as type 1 with size 0, files as type 2
 * with their length. The recursive searches name files by their path relative to the search root,
 * which RelativeName builds with '/' separators. In IsExist, Delete and Move, every FsoMethod
 * other than File is treated as a folder.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 文件和文件夹操作。列表以 DataTable 返回，列为 name、type（1 文件夹，2 文件）和 size（字节）。
    /// </summary>
    public static class FileSystemObject
    {
        /// <summary>
        /// 读出文本文件（UTF-8，或按 BOM 判断的编码）。文件不存在时抛出 FileNotFoundException。
        /// </summary>
        public static string ReadFile(string file)
        {
            return File.ReadAllText(file);
        }

        /// <summary>
        /// 以 UTF-8 写入文本文件，覆盖原文件，所在文件夹不存在时先建立。
        /// </summary>
        public static void WriteFile(string file, string content)
        {
            string dir = Path.GetDirectoryName(file);
            // A bare file name has an empty folder part, so nothing is created; CreateDirectory
            // does nothing for a folder that already exists.
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Encoding.UTF8 writes a byte-order mark, and null content is written as an empty
            // string.
            File.WriteAllText(file, content ?? string.Empty, Encoding.UTF8);
        }

        /// <summary>
        /// 复制文件，目标已存在时覆盖。
        /// </summary>
        public static void CopyFile(string sourceFile, string destFile)
        {
            // The destination folder must already exist.
            File.Copy(sourceFile, destFile, true);
        }

        /// <summary>
        /// 文件或文件夹是否存在。
        /// </summary>
        public static bool IsExist(string path, FsoMethod method)
        {
            return method == FsoMethod.File ? File.Exists(path) : Directory.Exists(path);
        }

        /// <summary>
        /// 删除文件，或连同其中全部内容删除文件夹。不存在时什么也不做。
        /// </summary>
        public static void Delete(string path, FsoMethod method)
        {
            if (method == FsoMethod.File)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            else if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// 移动（重命名）文件或文件夹。
        /// </summary>
        public static void Move(string source, string dest, FsoMethod method)
        {
            // Both File.Move and Directory.Move throw if the destination already exists.
            if (method == FsoMethod.File)
            {
                File.Move(source, dest);
            }
            else
            {
                Directory.Move(source, dest);
            }
        }

        /// <summary>
        /// 建立站点下的上传文件夹（如 "UploadFiles/Article/201001/"），返回其物理路径，以分隔符结尾。
        /// </summary>
        public static string CreateFileFolder(string path, HttpContext context)
        {
            // Relative paths are rooted at the application: "UploadFiles/Article/" becomes
            // "~/UploadFiles/Article/", while "~/x" and "/x" are mapped as given.
            string virtualPath = path.StartsWith("~", StringComparison.Ordinal) || path.StartsWith("/", StringComparison.Ordinal) ? path : "~/" + path;
            string physicalPath = context.Server.MapPath(virtualPath);
            Directory.CreateDirectory(physicalPath);
            // The separator is added only when it is missing, so callers can append a file name
            // directly.
            return physicalPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) ? physicalPath : physicalPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 文件夹中的文件（FsoMethod.File）、子文件夹（FsoMethod.Folder）或两者（FsoMethod.MutiFile），不含下级。
        /// </summary>
        public static DataTable GetDirectoryInfos(string path, FsoMethod method)
        {
            DataTable table = CreateTable();
            DirectoryInfo dir = new DirectoryInfo(path);
            // Folder lists only subfolders, File lists only files, and MutiFile lists both,
            // subfolders first.
            if (method != FsoMethod.File)
            {
                foreach (DirectoryInfo sub in dir.GetDirectories())
                {
                    table.Rows.Add(sub.Name, 1, 0L);
                }
            }
            if (method != FsoMethod.Folder)
            {
                foreach (FileInfo file in dir.GetFiles())
                {
                    table.Rows.Add(file.Name, 2, file.Length);
                }
            }
            return table;
        }

        /// <summary>
        /// 文件夹中的子文件夹和与 searchPattern 相符的文件，不含下级。
        /// </summary>
        public static DataTable SearchFiles(string path, string searchPattern)
        {
            DataTable table = CreateTable();
            DirectoryInfo dir = new DirectoryInfo(path);
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                table.Rows.Add(sub.Name, 1, 0L);
            }
            // The pattern filters files only; every subfolder is listed.
            foreach (FileInfo file in dir.GetFiles(searchPattern))
            {
                table.Rows.Add(file.Name, 2, file.Length);
            }
            return table;
        }

        /// <summary>
        /// 文件夹及其下级中名称含 searchText（不分大小写）的文件；name 为相对于 path 的路径。
        /// </summary>
        public static DataTable SearchTemplateFiles(string path, string searchText)
        {
            DataTable table = CreateTable();
            foreach (FileInfo file in new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories))
            {
                // Only the file name is tested, not its folders; an empty searchText matches every
                // file.
                if (file.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    table.Rows.Add(RelativeName(path, file), 2, file.Length);
                }
            }
            return table;
        }

        /// <summary>
        /// 文件夹及其下级中与 searchPattern 相符、内容含 searchText（不分大小写）的文件；name 为相对于 path 的路径。
        /// </summary>
        public static DataTable SearchFileContent(string path, string searchPattern, string searchText)
        {
            DataTable table = CreateTable();
            foreach (FileInfo file in new DirectoryInfo(path).GetFiles(searchPattern, SearchOption.AllDirectories))
            {
                // Each file matching the pattern is read whole into memory, and one unreadable
                // file throws and ends the search.
                if (File.ReadAllText(file.FullName).IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    table.Rows.Add(RelativeName(path, file), 2, file.Length);
                }
            }
            return table;
        }

        /// <summary>
        /// 以 B、KB、MB、GB 显示的文件大小，如 1536 为 "1.50 KB"。
        /// </summary>
        public static string ConvertSizeToShow(long size)
        {
            if (size < 1024)
            {
                return size.ToString(CultureInfo.InvariantCulture) + " B";
            }
            string[] units = { "KB", "MB", "GB" };
            double value = size / 1024.0;
            int unit = 0;
            // Divides by 1024 until the value is below 1024 or the unit reaches GB: 1048576 gives
            // 1024 KB, then "1.00 MB", and 5 TB stays at "5120.00 GB".
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return value.ToString("0.00", CultureInfo.InvariantCulture) + " " + units[unit];
        }

        private static DataTable CreateTable()
        {
            DataTable table = new DataTable();
            // The column order must match the Rows.Add calls (name, type, size); size is long,
            // hence 0L for folders.
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("type", typeof(int));
            table.Columns.Add("size", typeof(long));
            return table;
        }

        private static string RelativeName(string root, FileInfo file)
        {
            // Trailing separators are trimmed so the +1 skips exactly one: root C:\t\ and file
            // C:\t\a\b.htm give "a/b.htm".
            string full = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return file.FullName.Substring(full.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }
    }
}
