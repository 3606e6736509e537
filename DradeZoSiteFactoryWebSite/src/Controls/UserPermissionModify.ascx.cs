/*
 * Builds an HTML table of permission checkboxes from the user menu XML file and pre-checks the
 * permissions a member or member group already holds, then saves the posted selection back.
 * Page_Load reads the query parameters into fields. On the first request it either shows a single
 * fixed link or runs InitPurview. InitPurview loads the XML into the shared xmlDoc and tags
 * granted nodes with an in-memory IsChoose attribute. It then walks the menu levels through
 * InitTopMenuLi and InitSubMenu, which read that tag through Checked, so those helpers depend on
 * InitPurview having loaded and marked xmlDoc first. SavePurviewInfo encodes the posted codes with
 * GetCheckCodes, using the same encoding InitPurview compares against.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 会员权限编辑
    /// </summary>
    public partial class UserPermissionModify : BaseUserControl
    {
        /// <summary>
        /// xml路径
        /// </summary>
        private string xmlPath = "menu";
        /// <summary>
        /// 分隔符
        /// </summary>
        private string split = ",";
        /// <summary>
        /// 会员GroupId
        /// </summary>
        private int m_GroupId;
        /// <summary>
        /// 会员Id
        /// </summary>
        private int m_UserId;
        /// <summary>
        /// 会员or用户组
        /// </summary>
        private int m_TypeId;
        /// <summary>
        /// 会员初始化时加载类型
        /// </summary>
        private string m_GroupType;
        /// <summary>
        /// xml文件
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// 引用权限列表
        /// </summary>
        protected ExtendedLabel LblModelPurview;
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // TypeId chooses the target. A value of 1 edits the group named by GroupID and 0 edits
            // the user named by UserID. For any other value, GetPurviewInfo returns empty info and
            // SavePurviewInfo stores nothing.
            m_GroupId = RequestInt32("GroupID");
            m_UserId = RequestInt32("UserID");
            m_TypeId = RequestInt32("TypeId");
            m_GroupType = RequestString("GroupType");
            // The checkbox list is built only on the first request, not on postback.
            if (!Page.IsPostBack)
            {
                // GroupID -2 gets only the fixed publishing link instead of the menu tree.
                // GetPurviewInfo likewise ignores group -2 when a user inherits group rights.
                if (-2 != m_GroupId)
                {
                    InitPurview();
                }
                else
                {
                    InitAnonymousPurview();
                }
            }

        }


        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="xmlNode">xmlnode</param>
        /// <param name="attributeName">属性名</param>
        /// <returns>获取属性值</returns>
        private string GetAttributeValue(XmlNode xmlNode, string attributeName)
        {
            // A missing node or attribute yields an empty string, so callers can compare against
            // "true" or "none" without null checks.
            string aValue = "";
            if (xmlNode != null)
            {
                XmlAttribute xmlAttribute = xmlNode.Attributes[attributeName];
                if (xmlAttribute != null)
                {
                    aValue = xmlAttribute.Value;
                }
            }
            return aValue;
        }

        /// <summary>
        /// 权限初始化
        /// </summary>
        private void InitPurview()
        {
            //实例化xml对象
            xmlDoc = new XmlDocument();
            // Clearing the resolver stops the parser from fetching external DTDs or entities
            // referenced by the file.
            xmlDoc.XmlResolver = null;
            string xmlFile = Utility.ServerMapPath("~/" + SiteConfig.UserMenuFilepath);
            try { xmlDoc.Load(xmlFile); }
            catch (XmlException ex)
            {
                // A malformed file is reported through WriteErrMsg together with the parser's
                // message.
                WriteErrMsg("MainMenu.xml配置文件不符合XML规范，具体错误信息：" + ex.Message);
            }
            XmlNode rootNode = xmlDoc.SelectSingleNode(xmlPath);
            StringBuilder sb = new StringBuilder();
            if (rootNode == null)
            {
                WriteErrMsg("MainMenu.xml配置文件不存在menu根元素");
            }

            XmlNodeList nodeList = xmlDoc.SelectNodes("//*");

            IUserPurviewInfo purviewInfo = GetPurviewInfo();
            if (purviewInfo != null)
            {
                foreach (XmlNode xmlNode in nodeList)
                {
                    // Only elements whose ShowOnForm is exactly "true" (case-sensitive) can be
                    // marked as chosen.
                    if (string.CompareOrdinal(GetAttributeValue(xmlNode, "ShowOnForm"), "true") == 0)
                    {
                        string checkCode = GetAttributeValue(xmlNode, "CheckCode");
                        // Two encodings match those written by GetCheckCodes. A code that names a
                        // CheckCode member is stored as that member's integer. Any other code is
                        // stored as its MD5 hash, so "Foo" is looked up as MD5("Foo") in the
                        // comma-separated AllCheckCode list.
                        if (!Enum.IsDefined(typeof(CheckCode), checkCode))
                        {
                            if (StringHelper.FoundCharInArr(purviewInfo.AllCheckCode, StringHelper.MD5(checkCode).ToString(), split))
                            {
                                XmlElement xmlEle = (XmlElement)xmlNode;
                                xmlEle.SetAttribute("IsChoose", "true");
                            }
                        }
                        else
                        {
                            // A defined code equal to "none" (ignoring case) skips the lookup and
                            // is always marked, so its disabled checkbox renders checked.
                            if (string.Compare(checkCode, "none", true) != 0)
                            {
                                // Enum.Parse turns the name into its integer value, so a member
                                // with value 5 is searched for as "5". A miss leaves the node
                                // unmarked.
                                if (!StringHelper.FoundCharInArr(purviewInfo.AllCheckCode, ((int)Enum.Parse(typeof(CheckCode), checkCode)).ToString(), split))
                                {
                                    continue;
                                }
                            }

                            XmlElement xmlEle = (XmlElement)xmlNode;
                            xmlEle.SetAttribute("IsChoose", "true");
                        }
                    }
                }
            }

            if (rootNode.HasChildNodes)
            {
                foreach (XmlNode child in rootNode)
                {
                    string text = GetAttributeValue(child, "text");
                    // The top-level menu whose text is the shop-management label is left out
                    // entirely when IseShop is false.
                    if ("商店管理" == text && !BaseUserControl.IseShop)
                    {
                        continue;
                    }
                    string checkStatus = Checked(child);
                    string cCheckCode = GetAttributeValue(child, "CheckCode");
                    string cId = GetAttributeValue(child, "id");
                    if (GetAttributeValue(child, "ShowOnForm") == "true")
                    {
                        sb.Append("<tr>");
                        sb.Append("  <td style='width:100%;'>");
                        // A CheckCode of "none" gives a disabled checkbox. Browsers do not post
                        // disabled inputs, so such codes never reach GetCheckCodes.
                        if (string.Compare(cCheckCode, "none", true) != 0)
                        {
                            // The value is the raw CheckCode name. It is converted to its stored
                            // number or hash only at save time.
                            sb.Append("     <input type='checkbox' name='ModelPurview' value='" + GetAttributeValue(child, "CheckCode") + "' " + checkStatus + " id='" + cId + "'  onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        }
                        else
                        {
                            sb.Append("     <input type='checkbox' disabled name='ModelPurview' value='" + GetAttributeValue(child, "CheckCode") + "' " + checkStatus + " id='" + cId + "'  onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        }
                        sb.Append(GetAttributeValue(child, "text"));
                        AppendMenu(sb, cCheckCode);
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                        sb.Append("  </td>");
                        sb.Append("</tr>");
                        // After each top-level row, the TopMenu element directly under the root
                        // whose id equals this row's id supplies the indented second-level rows.
                        InitTopMenuLi(sb, cId);
                    }
                }
                // The label is only assigned when the root has child nodes.
                LblModelPurview.Text = sb.ToString();
            }
        }

        /// <summary>
        /// 门户后台权限列表初始化
        /// </summary>
        private void InitAnonymousPurview()
        {
            // Same markup that AppendMenu adds after an InfoAdd item, opening detail window 1.
            StringBuilder sb = new StringBuilder("发布信息&nbsp;&nbsp;&lt;=【<span style='cursor: pointer;' onclick=\"javascript:ShowWindow(1)\"><span style='color:red'>设置详细的发布权限</span></span>】");
            LblModelPurview.Text = sb.ToString();
        }
        /// <summary>
        /// 初始化全局显示菜单中含SubMenu的子菜单项
        /// </summary>
        /// <param name="sb">参数列表</param>
        /// <param name="menuId">菜单ID</param>
        private void InitTopMenuLi(StringBuilder sb, string menuId)
        {
            //读取menu->topmenu
            string topPath = xmlPath + "/TopMenu[@id='" + menuId + "']";
            // An empty id or an id with no matching TopMenu adds nothing.
            XmlNode topChild = xmlDoc.SelectSingleNode(topPath);
            if (topChild == null)
            {
                return;
            }
            if (topChild.HasChildNodes)
            {
                foreach (XmlNode child in topChild)
                {
                    string type = GetAttributeValue(child, "type");
                    bool showStatus = true;
                    // The optional type attribute hides items based on site settings. Point
                    // follows EnablePointMoneyExp, Coupon needs EnableCoupon, and PayPassword
                    // needs IsPayPassword. Agent is hidden when GroupType is empty or "Register"
                    // (any case). Because of the continue below, a hidden item also hides its
                    // nested SubMenu rows.
                    switch (type)
                    {
                        case "Point":
                            showStatus = SiteConfig.SiteOption.EnablePointMoneyExp;
                            break;
                        case "Coupon":
                            if (!SiteConfig.ShopConfig.EnableCoupon)
                            {
                                showStatus = false;
                            }
                            break;
                        case "PayPassword":
                            if (!SiteConfig.ShopConfig.IsPayPassword)
                            {
                                showStatus = false;
                            }
                            break;
                        case "Agent":
                            if (string.IsNullOrEmpty(m_GroupType) || string.Compare(m_GroupType, "Register", true) == 0)
                            {
                                showStatus = false;
                            }
                            break;
                        default:
                            break;
                    }
                    if (showStatus == false)
                    {
                        continue;
                    }
                    string cCheckCode = GetAttributeValue(child, "CheckCode");
                    // Checkbox ids chain parent ids, so menu "m1" with child "s2" yields "m1_s2".
                    // InitSubMenu then appends "_" plus each leaf's CheckCode.
                    string submodel = menuId + "_" + GetAttributeValue(child, "id");
                    string checkStatus = Checked(child);
                    // A row is written only for SubMenu children with ShowOnForm "true".
                    // InitSubMenu still runs for every child that passed the type filter and looks
                    // up nested items by that child's id.
                    if (child.Name == "SubMenu" && GetAttributeValue(child, "ShowOnForm") == "true")
                    {
                        sb.Append("<tr>");
                        sb.Append("  <td style='padding-left:30px;'>");
                        if (string.Compare(cCheckCode, "none", true) != 0)
                        {
                            sb.Append("     <input type='checkbox' name='ModelPurview' value='" + GetAttributeValue(child, "CheckCode") + "' " + checkStatus + " id='" + submodel + "'  onclick=\"javascript:CheckModel(this);\"  />&nbsp;");
                        }
                        else
                        {
                            sb.Append("     <input type='checkbox' disabled name='ModelPurview' value='" + GetAttributeValue(child, "CheckCode") + "' " + checkStatus + " id='" + submodel + "'  onclick=\"javascript:CheckModel(this);\"  />&nbsp;");
                        }
                        sb.Append(GetAttributeValue(child, "text"));
                        AppendMenu(sb, cCheckCode);
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                        sb.Append("  </td>");
                        sb.Append("</tr>");
                    }
                    InitSubMenu(sb, topPath + "/SubMenu[@id='" + GetAttributeValue(child, "id") + "']", submodel);
                }
            }
        }
        /// <summary>
        /// 初始化全局显示菜单中SubMenu的子菜单项
        /// </summary>
        /// <param name="sb">参数列表</param>
        /// <param name="path">XmlPath</param>
        /// <param name="subModel">子模块参数</param>
        private void InitSubMenu(StringBuilder sb, string path, string subModel)
        {
            // If no SubMenu matches the path, nothing is appended.
            XmlNode subChild = xmlDoc.SelectSingleNode(path);
            if (subChild == null)
            {
                return;
            }
            if (subChild.HasChildNodes)
            {
                foreach (XmlNode child in subChild)
                {
                    string cCheckCode = GetAttributeValue(child, "CheckCode");
                    if (GetAttributeValue(child, "ShowOnForm") == "true")
                    {
                        // Leaf ids end in the CheckCode, so the example chain becomes
                        // "m1_s2_InfoAdd".
                        string cSubModel = subModel + "_" + cCheckCode;
                        string checkStatus = Checked(child);
                        sb.Append("<tr>");
                        sb.Append("  <td style='padding-left:60px;'>");
                        // Leaf checkboxes are never disabled, unlike the two upper levels,
                        // whatever their CheckCode.
                        sb.Append("     <input type='checkbox' name='ModelPurview' value='" + cCheckCode + "' id='" + cSubModel + "' " + checkStatus + " onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        sb.Append(GetAttributeValue(child, "text"));
                        AppendMenu(sb, cCheckCode);
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                        sb.Append("  </td>");
                        sb.Append("</tr>");
                    }
                }
            }
        }

        /// <summary>
        /// 设置Item属性选中状态
        /// </summary>
        /// <param name="child">属性值</param>
        /// <returns>返回checked</returns>
        private string Checked(XmlNode child)
        {
            string checkState = "";
            if (GetAttributeValue(child, "IsChoose") == "true")
            {
                // The padded text is spliced straight into the input tag. HTML attribute names are
                // case-insensitive, so " Checked " works.
                checkState = " Checked ";
            }
            return checkState;
        }

        /// <summary>
        /// 获取权限信息
        /// </summary>
        /// <returns>权限信息</returns>
        private IUserPurviewInfo GetPurviewInfo()
        {
            // This empty default is returned when TypeId is neither 0 nor 1, or when the stored
            // setting text is empty.
            IUserPurviewInfo purviewInfo = new UserPurviewInfo();
            if (1 == m_TypeId)
            {
                UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_GroupId));
                // Group rights are stored as serialized text in GroupSetting and parsed back here.
                // The same format is written by SavePurviewInfo.
                if (!string.IsNullOrEmpty(userGroupInfo.GroupSetting))
                {
                    purviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
                }
            }
            else if (0 == m_TypeId)
            {
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(m_UserId));
                // A user takes the group's rights when the user has no own setting or is flagged
                // to inherit. Group -2 never contributes rights this way.
                if (string.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)
                {
                    UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);
                    if (userGroupInfo.GroupId != -2 && !string.IsNullOrEmpty(userGroupInfo.GroupSetting))
                    {
                        purviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
                    }
                }
                else
                {
                    // Otherwise the user's own stored purview object is used as is.
                    purviewInfo = userInfo.UserPurview;
                }
            }
            return purviewInfo;
        }

        /// <summary>
        /// 拼凑checkbox后菜单
        /// </summary>
        /// <param name="sb">字符串</param>
        /// <param name="checkCode">权限号</param>
        private void AppendMenu(StringBuilder sb, string checkCode)
        {
            // Four codes get a trailing link that calls ShowWindow with 1 to 4 for finer settings.
            // Every other code appends nothing.
            switch (checkCode)
            {
                case "InfoAdd":
                    sb.Append("&nbsp;&nbsp;&lt;=【<span style='cursor: pointer;' onclick=\"javascript:ShowWindow(1)\"><span style='color:red'>设置详细的发布权限</span></span>】");
                    break;
                case "MessageAdd":
                    sb.Append("&nbsp;&nbsp;&lt;=【<span style='cursor: pointer;' onclick=\"javascript:ShowWindow(2)\"><span style='color:red'>设置详细的短信权限</span></span>】");
                    break;
                case "InfoFavorite":
                    sb.Append("&nbsp;&nbsp;&lt;=【<span style='cursor: pointer;' onclick=\"javascript:ShowWindow(3)\"><span style='color:red'>设置详细的收藏夹权限</span></span>】");
                    break;
                case "ProductAdd":
                    sb.Append("&nbsp;&nbsp;&lt;=【<span style='cursor: pointer;' onclick=\"javascript:ShowWindow(4)\"><span style='color:red'>设置详细的商店权限</span></span>】");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 保存用户权限信息
        /// </summary>
        public void SavePurviewInfo()
        {
            // Starting from the currently stored purview keeps its other properties. Only
            // AllCheckCode is replaced by the new selection.
            IUserPurviewInfo purviewInfo = GetPurviewInfo();
            // All checked boxes share the name ModelPurview, so the form value arrives
            // comma-joined, e.g. "InfoAdd,Foo". It is null when nothing is checked.
            string modelPurview = Request.Form["ModelPurview"];
            purviewInfo.AllCheckCode = GetCheckCodes(modelPurview);
            if (1 == m_TypeId)
            {
                UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_GroupId));
                // The whole purview object is serialized into the group's GroupSetting text, which
                // GetPurviewInfo reads back through GetGroupSetting.
                Serialize<UserPurviewInfo> seri = new Serialize<UserPurviewInfo>();
                userGroupInfo.GroupSetting = seri.SerializeField((UserPurviewInfo)purviewInfo);
                DataActionState state = DataActionState.Unknown;
                state = UserGroups.Update(userGroupInfo);
                // States other than Successed and Unknown produce no message.
                switch (state)
                {
                    case DataActionState.Successed:
                        WriteSuccessMsg("<li>设置" + userGroupInfo.GroupName + "会员组权限成功！</li>", "UserGroupManage.aspx");
                        break;
                    case DataActionState.Unknown:
                        WriteErrMsg("<li>设置" + userGroupInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
                        break;
                    default:
                        break;
                }
            }
            else if (0 == m_TypeId)
            {
                // Individual users are saved through Users.SaveUserPurview rather than through a
                // serialized GroupSetting. Success redirects to that user's detail page.
                if (Users.SaveUserPurview((UserPurviewInfo)purviewInfo, m_UserId))
                {
                    WriteSuccessMsg("<li>修改会员权限成功！</li>", "UserShow.aspx?UserID=" + m_UserId.ToString());
                }
                else
                {
                    WriteErrMsg("<li>保存用户权限信息失败！</li>", "");
                }
            }
        }

        /// <summary>
        /// 将选中的权限号转换为保存用的权限串
        /// </summary>
        /// <param name="checkCodes">权限号</param>
        /// <returns>权限串</returns>
        private string GetCheckCodes(string checkCodes)
        {
            // An empty or missing submission returns an empty string, which clears every granted
            // code.
            char[] spli = new char[] { ',' };
            if (string.IsNullOrEmpty(checkCodes))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            string[] arrCheck = checkCodes.Split(spli, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in arrCheck)
            {
                // Each token is encoded as InitPurview expects. A CheckCode member name becomes
                // its integer and anything else becomes its MD5 hash. Each entry is followed by a
                // comma, so "InfoAdd,Foo" becomes "<number>,<md5 of Foo>," with a trailing comma.
                if (Enum.IsDefined(typeof(CheckCode), str))
                {
                    sb.Append((int)Enum.Parse(typeof(CheckCode), str)).Append(",");
                }
                else
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        sb.Append(StringHelper.MD5(str).ToString()).Append(",");
                    }
                }
            }
            return sb.ToString();
        }
    }
}
