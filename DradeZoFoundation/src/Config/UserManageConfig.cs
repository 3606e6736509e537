namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 会员管理的设置中内容管理使用的部分（会员中心页面的模板），与会员管理模块的设置同在 UserManageConfig.json 中
    /// </summary>
    public class UserManageConfig : BaseConfig<UserManageConfig>
    {
        /// <summary>
        /// 我的个性化首页模板
        /// </summary>
        public string UserCustomPageViewPath { get; set; }

        /// <summary>
        /// 订阅栏目管理模板
        /// </summary>
        public string UserNodeSubscribeViewPath { get; set; }
    }
}
