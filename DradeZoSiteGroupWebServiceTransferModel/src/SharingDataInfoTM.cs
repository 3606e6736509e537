using System;

namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 向站群共享的文章
    /// </summary>
    public class SharingDataInfoTM
    {
        private string m_Title;
        private string m_Author;
        private string m_Intro;
        private string m_Content;
        private DateTime m_DateCreate;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return this.m_Title; }
            set { this.m_Title = value; }
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return this.m_Author; }
            set { this.m_Author = value; }
        }

        /// <summary>
        /// 导读
        /// </summary>
        public string Intro
        {
            get { return this.m_Intro; }
            set { this.m_Intro = value; }
        }

        /// <summary>
        /// 正文
        /// </summary>
        public string Content
        {
            get { return this.m_Content; }
            set { this.m_Content = value; }
        }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime DateCreate
        {
            get { return this.m_DateCreate; }
            set { this.m_DateCreate = value; }
        }
    }
}
