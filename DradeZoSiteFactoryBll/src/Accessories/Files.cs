/*
 * Records uploaded files and which files belong to which info item, storing paths relative to the
 * upload directory. Field values and editor HTML are scanned for file references, collected into a
 * comma-separated, duplicate-free list by AppendPath, and then written as relations by
 * AddInfoFilesRelation. ToUploadPath normalizes paths both when collecting and when writing, so a
 * full address and a relative path to the same file end up identical. Listing methods page through
 * files, with GetCountNumber reading the total of the latest listing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 上传的文件，以及文件与信息的关系。文件路径都相对于上传目录（UploadFilesConfig.UploadDir）。
    /// </summary>
    public sealed class Files
    {
        private Files() { }

        private static readonly IFiles dal = DataAccess.CreateFiles();

        /// <summary>
        /// 记下一个上传的文件
        /// </summary>
        public static bool Add(AttachFileInfo fileInfo)
        {
            return dal.Add(fileInfo);
        }

        /// <summary>
        /// 分页取得某会员上传的文件，按上传先后倒序
        /// </summary>
        public static IList<AttachFileInfo> GetUserFiles(int startRowIndexId, int maxNumberRows, string userName)
        {
            return dal.GetUserFiles(startRowIndexId, maxNumberRows, userName, string.Empty, string.Empty);
        }

        /// <summary>
        /// 分页取得上传的文件；userName、fileType 为空时不按它筛选，keyword 不为空时只取文件名含它的
        /// </summary>
        public static IList<AttachFileInfo> GetUserFiles(int startRowIndexId, int maxNumberRows, string userName, string fileType, string keyword)
        {
            return dal.GetUserFiles(startRowIndexId, maxNumberRows, userName, fileType, keyword);
        }

        /// <summary>
        /// 上一次 GetUserFiles 的文件总数
        /// </summary>
        public static int GetCountNumber()
        {
            // Call right after GetUserFiles, whose query this count belongs to.
            return dal.GetCountNumber();
        }

        /// <summary>
        /// 记下一个文件属于某信息
        /// </summary>
        public static bool AddInfoFilesRelation(int infoId, InfoFileRelation relation, string filePath)
        {
            return AddInfoFilesRelation(infoId, relation, new[] { filePath }, string.Empty);
        }

        /// <summary>
        /// 记下一个文件属于某信息；action 为 "modify" 时先去掉此信息原有的文件关系
        /// </summary>
        public static bool AddInfoFilesRelation(int infoId, InfoFileRelation relation, string filePath, string action)
        {
            return AddInfoFilesRelation(infoId, relation, new[] { filePath }, action);
        }

        /// <summary>
        /// 记下这些文件属于某信息；action 为 "modify" 时先去掉此信息原有的文件关系
        /// </summary>
        public static bool AddInfoFilesRelation(int infoId, InfoFileRelation relation, string[] filePaths, string action)
        {
            // The comparison ignores case; any other action, including null, only adds.
            if (string.Equals(action, "modify", StringComparison.OrdinalIgnoreCase))
            {
                dal.DeleteInfoFilesRelation(infoId, (int)relation);
            }
            bool result = true;
            foreach (string filePath in filePaths)
            {
                // Paths that normalize to empty are skipped rather than counted as failures.
                string path = ToUploadPath(filePath);
                if (!string.IsNullOrEmpty(path))
                {
                    // The data-layer call comes before && so every path is still written after a
                    // failure; the method returns false if any add failed and true for an empty
                    // array.
                    result = dal.AddInfoFilesRelation(infoId, (int)relation, path) && result;
                }
            }
            return result;
        }

        /// <summary>
        /// 记下信息各字段（FieldName、FieldValue、FieldType 三列）所用的上传文件：图片字段的路径、
        /// 文件与多图片字段各项（以 $$$ 分隔，“名称|路径”）的路径、内容字段里引用的上传文件。
        /// </summary>
        public static void AddAddRelationFiles(int infoId, InfoFileRelation relation, DataTable fieldData, string action)
        {
            string filePaths = string.Empty;
            foreach (DataRow row in fieldData.Rows)
            {
                string value = row["FieldValue"].ToString();
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                FieldType fieldType;
                // Rows whose FieldType text is neither a FieldType name nor a number are skipped.
                if (!Enum.TryParse(row["FieldType"].ToString(), out fieldType))
                {
                    continue;
                }
                switch (fieldType)
                {
                    case FieldType.Picture:
                        filePaths = AppendPath(filePaths, value);
                        break;
                    case FieldType.File:
                    case FieldType.MultiplePhoto:
                        foreach (string item in value.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] parts = item.Split('|');
                            // Each item is "name|path"; the part after the first | is taken, or
                            // the whole item if there is none, so "Manual|/UploadFiles/docs/a.doc"
                            // with UploadDir UploadFiles yields "docs/a.doc".
                            filePaths = AppendPath(filePaths, parts.Length > 1 ? parts[1] : parts[0]);
                        }
                        break;
                    case FieldType.Content:
                        filePaths = GetEditorInfoPath(value, filePaths);
                        break;
                }
            }
            // The list is split back into paths and passed with action, so "modify" still clears
            // the old relations even when no paths were found.
            AddInfoFilesRelation(infoId, relation, filePaths.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), action);
        }

        /// <summary>
        /// 某信息的文件，以 | 分隔
        /// </summary>
        public static string GetInfoFilesRelationlist(int infoId, InfoFileRelation relation)
        {
            return string.Join("|", new List<string>(dal.GetInfoFilesRelationList(infoId, (int)relation)).ToArray());
        }

        /// <summary>
        /// 把编辑器内容中引用的上传文件（上传目录下的文件）加入逗号分隔的路径列表 filePaths，已在其中的不再加
        /// </summary>
        public static string GetEditorInfoPath(string content, string filePaths)
        {
            string uploadDir = SiteConfig.UploadFilesConfig.UploadDir;
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(uploadDir))
            {
                return filePaths;
            }
            // Captures what follows the upload directory inside a src or href value, up to a
            // quote, space or >; with UploadDir UploadFiles, src="/site/UploadFiles/img/a.jpg"
            // yields "img/a.jpg".
            string pattern = "(?:src|href)\\s*=\\s*[\"']?[^\"'\\s>]*?" + Regex.Escape(uploadDir + "/") + "([^\"'\\s>]+)";
            foreach (Match match in Regex.Matches(content, pattern, RegexOptions.IgnoreCase))
            {
                filePaths = AppendPath(filePaths, match.Groups[1].Value);
            }
            return filePaths;
        }

        private static string AppendPath(string filePaths, string filePath)
        {
            string path = ToUploadPath(filePath);
            // Duplicates are found by exact match against the comma-split list after normalizing,
            // so a file referenced twice is stored once.
            if (string.IsNullOrEmpty(path) || Array.IndexOf((filePaths ?? string.Empty).Split(','), path) >= 0)
            {
                return filePaths;
            }
            return string.IsNullOrEmpty(filePaths) ? path : filePaths + "," + path;
        }

        /// <summary>
        /// 网址或路径中上传目录之后的部分；不含上传目录（或没有设上传目录）时原样（去掉开头的 /）
        /// </summary>
        private static string ToUploadPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return filePath;
            }
            // Percent escapes are decoded first, so "%20" in an address matches a stored name with
            // a space.
            string path = Uri.UnescapeDataString(filePath.Trim());
            string uploadDir = SiteConfig.UploadFilesConfig.UploadDir + "/";
            // With UploadDir empty, uploadDir is just "/" and nothing is stripped; the search
            // ignores case.
            int index = uploadDir.Length > 1 ? path.IndexOf(uploadDir, StringComparison.OrdinalIgnoreCase) : -1;
            if (index >= 0)
            {
                // Everything up to and including the first upload-directory occurrence is dropped,
                // so "/UploadFiles/img/a.jpg" becomes "img/a.jpg".
                path = path.Substring(index + uploadDir.Length);
            }
            // Paths outside the upload directory only lose their leading slashes, so "/img/a.jpg"
            // becomes "img/a.jpg".
            return path.TrimStart('/');
        }
    }
}
