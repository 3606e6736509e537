using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 文件字段：每行一个文件（名称|地址，只写地址时名称取文件名），字段值为以 $$$ 分隔的“名称|地址”；FileSize 为文件大小
    /// </summary>
    public class FileType : BaseFieldControl
    {
        protected TextBox TxtFiles;
        protected RequiredFieldValidator ReqTxtFiles;
        protected TextBox TxtFileSize;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtFiles.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return ToFieldValue(TxtFiles.Text); }
            set { TxtFiles.Text = ToLines(value); }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize
        {
            get { return TxtFileSize.Text; }
            set { TxtFileSize.Text = value; }
        }

        /// <summary>
        /// 把每行一项的输入变为以 $$$ 分隔的“名称|地址”
        /// </summary>
        internal static string ToFieldValue(string lines)
        {
            var entries = new List<string>();
            foreach (string line in lines.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string entry = line.Trim();
                if (entry.Length > 0)
                {
                    entries.Add(entry.IndexOf('|') < 0 ? Path.GetFileName(entry) + "|" + entry : entry);
                }
            }
            return string.Join("$$$", entries.ToArray());
        }

        /// <summary>
        /// 以 $$$ 分隔的字段值变为每行一项
        /// </summary>
        internal static string ToLines(string value)
        {
            return (value ?? string.Empty).Replace("$$$", Environment.NewLine);
        }
    }
}
