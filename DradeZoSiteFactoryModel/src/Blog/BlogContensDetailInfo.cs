/*
 * Extends the blog post model with the blog's name and its owner's user name.
 */
namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博文列表项：博文及其所属博客的名称和博主
    /// </summary>
    public class BlogContensDetailInfo : BlogContentInfo
    {
        #region 属性

        /// <summary>
        /// There is only the implicit parameterless constructor, so an instance of this type always
        /// reports IsNull as false.
        /// </summary>
        private string m_BlogName;
        /// <summary>
        /// 博客名称
        /// </summary>
        public string BlogName
        {
            get { return m_BlogName; }
            set { m_BlogName = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 博主用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        #endregion
    }
}
