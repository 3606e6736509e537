using System;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// AspNetPager 翻页事件的参数
    /// </summary>
    public class PageChangedEventArgs : EventArgs
    {
        private readonly int m_NewPageIndex;

        public PageChangedEventArgs(int newPageIndex)
        {
            m_NewPageIndex = newPageIndex;
        }

        /// <summary>
        /// 要翻到的页码，从 1 开始
        /// </summary>
        public int NewPageIndex
        {
            get { return m_NewPageIndex; }
        }
    }

    public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);
}
