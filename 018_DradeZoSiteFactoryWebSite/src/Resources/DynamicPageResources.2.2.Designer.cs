#pragma warning disable 1591

namespace Resources {
    internal partial class DynamicPageResources {
        
        /// <summary>
        ///   查找类似 来源名称： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 区域范围： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 行业分类： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司名称： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 经营模式： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司中文简写： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册号码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册地址： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册资金： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年销售额： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (※、单位万元)年销售额应为0到999999之间的正整数 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValcAnnualSales {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcAnnualSales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (※、单位万元)注册资金应为0到999999之间的正整数 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValcRegisteredCapital {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcRegisteredCapital", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入地址。 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValeAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入公司中文名称。 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValeCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择所在城市地址地址无效 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司中文名称格式无效（含有非法字符） 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮政编码格式无效 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrZipCode {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择所在城市 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_ErrMeg1 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入公司中文名称 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_ErrMeg2 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_LblChargeType {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LblChargeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格设置 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式价格 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 权限设置 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_LitInfoPurview {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LitInfoPurview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您无权进入此节点！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_NotExustGeneral {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_NotExustGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加内容 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_Add {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容存档 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkArchiving {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkArchiving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容列表 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentList {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容回收站 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentRecycle {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentRecycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 静态管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkHtmlManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkHtmlManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量替换 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkReplace {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkSiginManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkSiginManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_LblAddContent {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_LblAddContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您无权进入此节点！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_NotExistNodes {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_NotExistNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出签收信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ID： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal5 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal6 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收内容： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal7 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal8 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收备注： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal9 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发生错误的原因可能是参数丢失或丢失参数不正确！返回重试。 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_WrongParameter {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_WrongParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返回 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_back {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消任务 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_BtnStopCreate {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_BtnStopCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 */... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 #|*... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS3 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 http://{0}:{1}/SystemPage/CreateHtml.aspx 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS4 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 http://{0}:{1}/SystemPage/CancelCreate.aspx 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS5 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在生成静态文件 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在发布文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 来源名称 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 职位： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 负责部门： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 负责地区： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 电子邮箱： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 办公电话： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 移动电话： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他联系方式： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 QQ： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize23 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 简要介绍： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户级别： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户来源： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所在城市： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 详细地址： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮政编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 男 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 女 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1942 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1949 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1954 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1964 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 性别： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生日 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生肖： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 兴趣： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 推广渠道： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择用户 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 作者 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择作者 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_ReqAuthor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_ReqAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 颜色格式不正确! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ColorType_RegularExpressionValidator1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_RegularExpressionValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择颜色! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ColorType_ReqPickColor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_ReqPickColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 超过 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 个字时分页 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当头 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容无效 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_ValrContent {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_ValrContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_Rad1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 格式 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_Rad2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请被选择一个日期! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_ReqPickDate {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_ReqPickDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 先填写下载地址才能添加! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DownServerType_ReqTxtDownServer {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DownServerType_ReqTxtDownServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_ChoosUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_ChoosUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 是否要删除这个文件吗？ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_DelUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有选择要,上传的文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有输入任何URL地址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择文件！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入文件网址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 另存为 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_InputUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如果是以次方式发送则需要输入FTP地址,格式一般如:ftp://127.0.0.1 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 输入下载网址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 上传 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件地址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写关键字! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_JSAlert {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_JSAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_ReqTxtKeyWord {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_ReqTxtKeyWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写选项后才能选择！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ListBoxType_IsSecltCustom {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_IsSecltCustom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择一个选项 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ListBoxType_RadSelectTxt {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_RadSelectTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 金额(单位元)应在{0}到{1}之间 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MoneyType_RangeTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_RangeTxtMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入金额(单位元)! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MoneyType_ReqTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_ReqTxtMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入编辑器内容! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultipleHtmlTextType_FckEditVal {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleHtmlTextType_FckEditVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_ChooseUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_ChooseUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否要删除这个文件吗？ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_DelUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有选择要,上传的文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有输入任何URL地址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择文件！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入文件网址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 另存为 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_InputUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如果是以次方式发送则需要输入FTP地址,格式一般如:ftp://127.0.0.1 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 输入图片网址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 上传 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件地址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入字段内容！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultipleTextType_ReqTxtMultiple {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleTextType_ReqTxtMultiple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加节点.. 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_AddNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择节点 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_AddNode2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_DelNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_DelNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择节点! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_ReqDrpNodeList {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_ReqDrpNodeList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改节点.. 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_UpdateNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_UpdateNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不能填写任何字符串 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_CheckNum {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (5位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_FivePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FivePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (4位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_FourPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FourPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 必须是数字(0到9)或( -)构成的数 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_NotNum {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NotNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 纯数字(0到9) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_NumOnly {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NumOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (1位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_OnePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_OnePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入数字! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_ReqTxtNumber {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ReqTxtNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (3位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_ThreePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ThreePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (2位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_TwoPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_TwoPoint", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
