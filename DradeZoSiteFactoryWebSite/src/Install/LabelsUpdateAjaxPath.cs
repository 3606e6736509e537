/*
 * Walks the label folder and every subfolder, switching the ajax.aspx path in each file from the
 * applicationpath tag to the ajaxsitepath tag. UpdateLabels handles the root's files, then
 * GetAllDirectorys recurses depth-first through ReadFiles into PickUpdataLabelSql, which records
 * each path and rewrites matching files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Install
{
    public class LabelsUpdateAjaxPath
    {
        private string m_LabelPath;
        private int count;
        /// <summary>
        /// Leaves LabelPath null, so it must be set before UpdateLabels.
        /// </summary>
        public LabelsUpdateAjaxPath()
        {

        }
        public LabelsUpdateAjaxPath(string labelPath)
        {
            m_LabelPath = labelPath;
        }
        /// <summary>
        /// 模板文件夹路径。
        /// </summary>
        public string LabelPath
        {
            get { return m_LabelPath; }
            set { m_LabelPath = value; }
        }


        /// <summary>
        /// Holds the full path of every file visited; it and count keep growing across repeated
        /// UpdateLabels calls on one instance.
        /// </summary>
        List<string> fileList = new List<string>();
        public void UpdateLabels()
        {
            DirectoryInfo dir = new DirectoryInfo(m_LabelPath);
            ReadFiles(dir);

            GetAllDirectorys(dir.FullName);
        }
        /// <summary>
        /// 获取指定目录下所有目录
        /// </summary>
        private void GetAllDirectorys(string dirName)
        {
            DirectoryInfo thisDir = new DirectoryInfo(dirName);

            //处理下一层文件夹
            DirectoryInfo[] dirInfo = thisDir.GetDirectories();
            for (int i = 0; i < dirInfo.Length; i++)
            {
                ReadFiles(dirInfo[i]);
                GetAllDirectorys(dirInfo[i].FullName);

            }
        }
        /// <summary>
        /// 读取文件并修改。
        /// </summary>
        /// <param name="dir"></param>
        private void ReadFiles(DirectoryInfo dir)
        {
            // Takes every file regardless of extension.
            FileInfo[] file = dir.GetFiles();
            foreach (FileInfo fInfo in file)
            {
                PickUpdataLabelSql(fInfo);
            }
        }
        
        /// <summary>
        /// 将目录中的文件中的字符更新。
        /// </summary>
        /// <param name="fileInfo"></param>
        private void PickUpdataLabelSql(FileInfo fileInfo)
        {
            //记录文件名
            fileList.Add(fileInfo.FullName);

            //读取文件内容
            StreamReader sr = fileInfo.OpenText();
            string fileContent = sr.ReadToEnd();
            sr.Close();

            // Used as a regex pattern: each dot matches any character, and the braces stay literal
            // since they do not form a quantifier.
            string origString = "{PE.SiteConfig.applicationpath/}ajax.aspx";

            //找到匹配内容
            if (Regex.IsMatch(fileContent, origString))
            {
                string newstring = "{PE.SiteConfig.ajaxsitepath/}ajax.aspx";

                //替换文件中的内容
                fileContent = Regex.Replace(fileContent, origString, newstring, RegexOptions.IgnoreCase);

                StreamWriter sw = fileInfo.CreateText();
                sw.Write(fileContent);
                sw.Close();
                // Counts rewritten files, not individual replacements.
                count ++;
            }
        }
        
    }
}
