/*
 * Rewrites label template SQL in place using a lookup list from the install folder. UpdateLabels
 * loads key/value line pairs from LabelUpdateList.txt into the shared dictionary. It then passes
 * each *.config file directly under LabelPath to PickUpdataLabelSql. That method normalizes the
 * text inside the LabelSqlString and LabelSqlCount elements and swaps it for the mapped
 * replacement when the normalized form is a key. SrciptComparer orders dotted strings by their
 * digits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace DradeZo.SiteFactory.WebSite.Install
{
    public class SrciptComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Strips the dots and parses the rest as one integer, so "1.2.3" compares as 123; any
            // other non-digit character makes Convert.ToInt32 throw FormatException.
            int xInt = Convert.ToInt32(x.ToString().Replace(".", ""));
            int yInt = Convert.ToInt32(y.ToString().Replace(".", ""));
            return xInt - yInt;
        }
    }

	/// <summary>
	/// 模板更新工具。
	/// </summary>
	public class LabelsUpdate
	{
		private string m_LabelPath;
        /// <summary>
        /// Maps normalized original SQL to its replacement; filled only by ReadUpdateFileList.
        /// </summary>
        private Dictionary<string, string> dict = new Dictionary<string, string>();
		public LabelsUpdate(string labelPath)
		{
			m_LabelPath=labelPath;
		}

		#region Member Variablase and Methods

		/// <summary>
		/// 模板文件夹路径。
		/// </summary>
		public string LabelPath
		{
			get { return m_LabelPath; }
            set { m_LabelPath = value; }
		}
        private void ReadUpdateFileList()
        {
            // Needs a live HTTP request, since the list path is resolved through
            // HttpContext.Current.
            string rootPath = HttpContext.Current.Request.MapPath("~/Install/");
            string dictPath = rootPath + "LabelUpdateList.txt";
            FileInfo fInfo = new FileInfo(dictPath);
            // When the list file is absent, the dictionary keeps its earlier contents instead of
            // being cleared.
            if (!fInfo.Exists)
                return;
            bool ReadFirst2Lines = true;
            dict.Clear();
            using (StreamReader sr = fInfo.OpenText())
            {
                // Lines alternate key then value; the loop ends at the first pair where either
                // line is empty or past end of file, and a repeated key keeps its first value.
                while (ReadFirst2Lines)
                {
                    string key = sr.ReadLine();
                    string value = sr.ReadLine();
                    if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                    {
                        if (!dict.ContainsKey(key))
                            dict.Add(key, value);
                    }
                    else
                    {
                        ReadFirst2Lines = false;
                    }
                }
            }
        }
        public Dictionary<string, string> DictLabel
        {
            get { return dict; }
        }
        public void UpdateLabels()
        {
            ReadUpdateFileList();
            if (dict.Count > 0)
            {
                DirectoryInfo dir = new DirectoryInfo(m_LabelPath);
                // Only files at the top of the folder are scanned, not subfolders.
                FileInfo[] file = dir.GetFiles("*.config");
                foreach (FileInfo fInfo in file)
                {
                    PickUpdataLabelSql(fInfo);
                }
            }
        }
		/// <summary>
		/// 将目录中的文件中的字符更新。
		/// </summary>
		/// <param name="fileInfo"></param>
        private void PickUpdataLabelSql(FileInfo fileInfo)
        {
            //读取文件内容
            StreamReader sr = fileInfo.OpenText();
            string fileContent = sr.ReadToEnd();
            sr.Close();

            string sqlStringPattern = "<LabelSqlString>(.*)</LabelSqlString>";
            string sqlCountPattern = "<LabelSqlCount>(.*)</LabelSqlCount>";

            Regex strRegex = new Regex(sqlStringPattern);
            bool needWrite = false;
            // The match starts with the opening tag, so IndexOf is above zero whenever pe_node
            // appears in it; only the first match, lying on one line, is used.
            if (strRegex.IsMatch(fileContent) && strRegex.Match(fileContent).Value.IndexOf("pe_node", StringComparison.OrdinalIgnoreCase ) > 0)
            {
                string sql = strRegex.Match(fileContent).Groups[1].Value;
                //处理文本，与字典sql进行比较是否存在文件中。
                string handlerSQL = sql;
                handlerSQL = handlerSQL.Replace("<![CDATA[", "");
                handlerSQL = handlerSQL.Replace("]]>", "");
                // List keys must use this form: "<![CDATA[ SELECT * FROM PE_Node ]]>" becomes
                // "select*frompe_node".
                handlerSQL = handlerSQL.Trim().Replace(" ", "").ToLower();

                                     
                if(dict.ContainsKey(handlerSQL))
                {
                    string newSQL = dict[handlerSQL];
                    // Replaces every occurrence of the raw captured text anywhere in the file.
                    fileContent = fileContent.Replace(sql,newSQL);
                    needWrite = true;
                }
            }
            // The count element goes through the same steps on the already updated content.
            strRegex = new Regex(sqlCountPattern);
            if (strRegex.IsMatch(fileContent) && strRegex.Match(fileContent).Value.IndexOf("pe_node", StringComparison.OrdinalIgnoreCase) > 0)
            {
                string sql = strRegex.Match(fileContent).Groups[1].Value;
                //处理文本，与字典sql进行比较是否存在文件中。
                string handlerSQL = sql;
                handlerSQL = handlerSQL.Replace("<![CDATA[", "");
                handlerSQL = handlerSQL.Replace("]]>", "");
                handlerSQL = handlerSQL.Trim().Replace(" ", "").ToLower();


                if (dict.ContainsKey(handlerSQL))
                {
                    string newSQL = dict[handlerSQL];
                    fileContent = fileContent.Replace(sql, newSQL);
                    needWrite = true;
                }
            }

            // Files with no mapped SQL are not rewritten.
            if (needWrite)
            {
                StreamWriter sw = fileInfo.CreateText();
                sw.Write(fileContent);
                sw.Close();
            }
        }
		#endregion
	}
}
