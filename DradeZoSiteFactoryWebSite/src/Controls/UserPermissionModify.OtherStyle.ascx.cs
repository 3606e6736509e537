/*
 * Builds a checkbox tree of member permissions from the user menu XML file and saves the ticked
 * boxes back to a member group or to a single member. On first load, Page_Load reads the request
 * values and either emits one fixed publishing-permission link or calls InitPurview. InitPurview
 * loads the menu into the shared xmlDoc, stamps IsChoose="true" on every element whose check code
 * is in the stored purview, then walks three levels (root children, TopMenu children, SubMenu
 * children) to write table rows into LblModelPurview. The marking pass must finish before
 * rendering, because Checked reads those stamps. SavePurviewInfo encodes the posted ModelPurview
 * values with GetCheckCodes and stores them according to TypeId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.IO;
using System.Xml;
using System.Text;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public class UserPermissionModify : BaseUserControl
    {
        #region 私有变量

        /// <summary>
        /// Group whose permissions are edited when TypeId is 1; the value -2 switches Page_Load to
        /// the single-link output.
        /// </summary>
        private int m_GroupId;
        /// <summary>
        /// Member whose permissions are edited when TypeId is 0.
        /// </summary>
        private int m_UserId;
        /// <summary>
        /// Selects the target: 1 means a member group, 0 means a single member, and any other value
        /// reads and saves nothing.
        /// </summary>
        private int m_TypeId;
        /// <summary>
        /// Only consulted for "Agent" items, which are hidden when this is empty or equals
        /// "Register" in any case.
        /// </summary>
        private string m_GroupType;
        /// <summary>
        /// Menu document shared by InitPurview, InitTopMenuLi and InitSubMenu. It is set only by
        /// InitPurview, so the other two must run after it.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Name of the root element, also used as the first step of every XPath built below.
        /// </summary>
        private string xmlPath = "menu";
        /// <summary>
        /// Delimiter used when searching the stored AllCheckCode list; it matches the commas
        /// GetCheckCodes writes.
        /// </summary>
        private string split = ",";

        #endregion

        /// <summary>
        /// Receives the whole generated HTML table rows as raw text.
        /// </summary>
        protected ExtendedLabel LblModelPurview;

        #region Page_Load

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_GroupId = RequestInt32("GroupID");
            m_UserId = RequestInt32("UserID");
            m_TypeId = RequestInt32("TypeId");
            m_GroupType = RequestString("GroupType");
            // The tree is built only on the first request; postbacks such as a save do not rebuild
            // it here.
            if (!this.Page.IsPostBack)
            {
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

        #endregion

        /// <summary>
        /// Returns "" for a null node or a missing attribute, so callers can compare the result
        /// with plain string equality without null checks.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string attributeName)
        {
            string attrValue = "";
            if (xmlNode != null)
            {
                XmlAttribute xmlAttr = xmlNode.Attributes[attributeName];
                if (xmlAttr != null)
                {
                    attrValue = xmlAttr.Value;
                }
            }
            return attrValue;
        }

        #region 初始化权限信息

        /// <summary>
        /// 初始化权限信息
        /// </summary>
        private void InitPurview()
        {
            xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            string xmlFile;
            HttpContext current = HttpContext.Current;
            if (current != null)
            {
                // Under a web request the configured path is resolved from the application root;
                // without a context it falls back to the domain base directory.
                xmlFile = current.Server.MapPath("~/" + SiteConfig.UserMenuFilepath);
            }
            else
            {
                xmlFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SiteConfig.UserMenuFilepath);
            }
            try
            {
                xmlDoc.Load(xmlFile);
            }
            catch (XmlException exc)
            {
                // Only malformed XML is caught here; other load failures such as a missing file
                // propagate.
                WriteErrMsg("MainMenu.xml配置文件不符合XML规范，具体错误信息：" + exc.Message);
            }
            //获取并写入顶部菜单
            XmlNode xmlNode = xmlDoc.SelectSingleNode(xmlPath);
            StringBuilder sb = new StringBuilder();
            if (xmlNode == null)
            {
                WriteErrMsg("MainMenu.xml配置文件不存在menu根元素");
            }

            XmlNodeList child = xmlDoc.SelectNodes("//*");
            // Comes from the group or member settings depending on TypeId, or is a fresh empty
            // purview.
            IUserPurviewInfo purview = GetPurviewInfo();
            if (purview != null)
            {
                foreach (XmlNode item in child)
                {
                    // Exact ordinal match, so only the lowercase string "true" counts; "True" is
                    // skipped.
                    if (string.CompareOrdinal(GetAttributeValue(item, "ShowOnForm"), "true") != 0)
                    {
                        continue;
                    }
                    string checkCode = GetAttributeValue(item, "CheckCode");
                    // Codes are stored in two encodings, matching GetCheckCodes: a name that is a
                    // CheckCode enum member is stored as its integer value, and any other name is
                    // stored as its MD5 text. For example, a member whose value is 7 is looked up
                    // as "7" in a list like "7,12,".
                    if (!Enum.IsDefined(typeof (CheckCode), checkCode))
                    {
                        if (StringHelper.FoundCharInArr(purview.AllCheckCode, StringHelper.MD5(checkCode).ToString(), split))
                        {
                            XmlElement em = (XmlElement) item;
                            em.SetAttribute("IsChoose", "true");
                        }
                    }
                    else
                    {
                        // A defined code equal to "none" in any case is stamped as chosen without
                        // a lookup; the same code renders as a disabled checkbox below.
                        if (string.Compare(checkCode, "none",StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            if (!StringHelper.FoundCharInArr(purview.AllCheckCode, ((int) Enum.Parse(typeof (CheckCode), checkCode)).ToString(), split))
                            {
                                continue;
                            }
                        }
                        XmlElement em = (XmlElement) item;
                        em.SetAttribute("IsChoose", "true");
                    }
                }
            }

            if (xmlNode.HasChildNodes)
            {
                foreach (XmlNode child0 in xmlNode)
                {
                    string modelName = GetAttributeValue(child0, "text");
                    // The top-level item with this text is left out, with its whole subtree, when
                    // IseShop is false.
                    if ("商店管理" == modelName && !IseShop)
                    {
                        continue;
                    }
                    // Reads the IsChoose stamp written in the marking pass above.
                    string strCheck = Checked(child0);
                    string checkCode = GetAttributeValue(child0, "CheckCode");
                    string id = GetAttributeValue(child0, "id");
                    if (GetAttributeValue(child0, "ShowOnForm") == "true")
                    {
                        sb.Append("<tr>");
                        sb.Append("  <td style='width:100%;'>");
                        // "none" items still get a checkbox, but it is disabled. Browsers do not
                        // post disabled inputs, so these values never reach SavePurviewInfo.
                        if (string.Compare(checkCode, "none", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            // The top-level checkbox id is the item's own id attribute; lower
                            // levels prefix it, giving for example "A_B" and "A_B_Code", which the
                            // client-side CheckModel script receives through this element.
                            sb.Append("     <input type='checkbox' name='ModelPurview' value='" + GetAttributeValue(child0, "CheckCode") + "' " +
                                      strCheck + " id='" + id + "'  onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        }
                        else
                        {
                            sb.Append("     <input type='checkbox' disabled name='ModelPurview' value='" +
                                      GetAttributeValue(child0, "CheckCode") + "' " + strCheck + " id='" + id +
                                      "'  onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        }
                        sb.Append(GetAttributeValue(child0, "text"));
                        AppendMenu(sb, checkCode);
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                        sb.Append("  </td>");
                        sb.Append("</tr>");
                        // Called after the parent row is closed, so the child rows follow their
                        // parent in the table.
                        InitTopMenuLi(sb, id);
                    }
                }
                LblModelPurview.Text = sb.ToString();
            }
        }

        private void InitAnonymousPurview()
        {
            StringBuilder sb =
                new StringBuilder(
                    "发布信息&nbsp;&nbsp;&lt;=【<a onclick=\"javascript:ShowWindow(1)\" href='#' ><span style='color:red'>设置详细的发布权限</span></a>】");
            LblModelPurview.Text = sb.ToString();
        }

        #endregion

        #region 初始化顶部菜单列表
        /// <summary>
        /// 初始化顶部菜单列表
        /// </summary>
        private void InitTopMenuLi(StringBuilder sb, string menuId)
        {
            // Finds the TopMenu under the root whose id equals the top-level item's id. If no such
            // element exists, no rows are added.
            string path = xmlPath + "/TopMenu[@id='" + menuId + "']";
            XmlNode xmlNode = xmlDoc.SelectSingleNode(path);
            if (xmlNode == null)
            {
                return;
            }

            if (xmlNode.HasChildNodes)
            {
                foreach (XmlNode child in xmlNode)
                {
                    string type = GetAttributeValue(child, "type");
                    bool isShow = true;
                    // Feature switches hide whole branches: points need EnablePointMoneyExp,
                    // coupons need EnableCoupon, and pay passwords need IsPayPassword. Any type
                    // not listed here, including an empty one, stays visible.
                    switch (type)
                    {
                        case "Point":
                            isShow = SiteConfig.SiteOption.EnablePointMoneyExp;
                            break;
                        case "Coupon":
                            if (!SiteConfig.ShopConfig.EnableCoupon)
                            {
                                isShow = false;
                            }
                            break;
                        case "PayPassword":
                            if (!SiteConfig.ShopConfig.IsPayPassword)
                            {
                                isShow = false;
                            }
                            break;
                        case "Agent":
                            if (string.IsNullOrEmpty(m_GroupType)
                                || string.Compare(m_GroupType, "Register", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                isShow = false;
                            }
                            break;
                    }

                    // A hidden child also suppresses its SubMenu descendants, because InitSubMenu
                    // is only reached from inside this block.
                    if (isShow)
                    {
                        string checkCode = GetAttributeValue(child, "CheckCode");
                        // Combines the parent and child ids into a unique checkbox id; it is also
                        // passed on as the prefix for the third level.
                        string subModel = menuId + "_" + GetAttributeValue(child, "id"); //子菜单ID
                        string strCheck = Checked(child);
                        // Only SubMenu elements get a row here, but InitSubMenu below still runs
                        // even when ShowOnForm is not "true", so its children can appear without
                        // their parent row.
                        if (child.Name == "SubMenu" && GetAttributeValue(child, "ShowOnForm") == "true")
                        {
                            sb.Append("<tr>");
                            sb.Append("  <td style='padding-left:30px;'>");
                            if (string.Compare(checkCode, "none", StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                sb.Append("     <input type='checkbox' name='ModelPurview' value='" +
                                          GetAttributeValue(child, "CheckCode") + "' "
                                          + strCheck + " id='" + subModel +
                                          "'  onclick=\"javascript:CheckModel(this);\"  />&nbsp;");
                            }
                            else
                            {
                                sb.Append("     <input type='checkbox' disabled name='ModelPurview' value='" +
                                          GetAttributeValue(child, "CheckCode") + "' "
                                          + strCheck + " id='" + subModel +
                                          "'  onclick=\"javascript:CheckModel(this);\"  />&nbsp;");
                            }
                            sb.Append(GetAttributeValue(child, "text"));
                            AppendMenu(sb, checkCode);
                            sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                            sb.Append("  </td>");
                            sb.Append("</tr>");
                        }
                        // Narrows the TopMenu path to the matching SubMenu; if the child has no id
                        // or no match, InitSubMenu returns without output.
                        InitSubMenu(sb, path + "/SubMenu[@id='" + GetAttributeValue(child, "id") + "']", subModel);
                    }
                }
            }
        }
        #endregion

        #region 初始化子菜单列表
        /// <summary>
        /// 初始化子菜单列表
        /// </summary>
        private void InitSubMenu(StringBuilder sb, string path, string subModel)
        {
            XmlNode xmlNode = xmlDoc.SelectSingleNode(path);
            if (xmlNode == null)
            {
                return;
            }

            if (xmlNode.HasChildNodes)
            {
                foreach (XmlNode childChild in xmlNode)
                {
                    string checkCode = GetAttributeValue(childChild, "CheckCode");
                    if (GetAttributeValue(childChild, "ShowOnForm") == "true")
                    {
                        // Uses the check code rather than an id attribute as the last id segment.
                        string id = subModel + "_" + checkCode;
                        string strCheck = Checked(childChild);
                        sb.Append("<tr>");
                        sb.Append("  <td style='padding-left:60px;'>");
                        // Unlike the two upper levels, this level has no disabled variant, so a
                        // "none" code here renders as an active checkbox.
                        sb.Append("     <input type='checkbox' name='ModelPurview' value='" + checkCode + "' id='" + id + "' " +
                                  strCheck + " onclick=\"javascript:CheckModel(this);\" />&nbsp;");
                        sb.Append(GetAttributeValue(childChild, "text"));
                        AppendMenu(sb, checkCode);
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                        sb.Append("  </td>");
                        sb.Append("</tr>");
                    }
                }
            }
        }
        #endregion

        #region 返回菜单是否选中属性
        /// <summary>
        /// 返回菜单是否选中属性
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        private string Checked(XmlNode child)
        {
            // Returns the attribute text with surrounding spaces so it can be spliced between
            // other input attributes; "" leaves the box unticked.
            string ret = "";
            if (GetAttributeValue(child, "IsChoose") == "true")
            {
                ret = " Checked ";
            }
            return ret;
        }
        #endregion

        #region 获取用户的权限
        /// <summary>
        /// 获取用户的权限
        /// </summary>
        /// <returns></returns>
        private IUserPurviewInfo GetPurviewInfo()
        {
            // Default result, returned unchanged when TypeId is neither 0 nor 1 or when no stored
            // setting exists.
            IUserPurviewInfo purview = new UserPurviewInfo();
            if (1 == m_TypeId) //会员组
            {
                UserGroupsInfo groupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_GroupId));
                // A group with an empty setting string keeps the empty default purview.
                if (!string.IsNullOrEmpty(groupInfo.GroupSetting))
                {
                    purview = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                }
            }
            else if (m_TypeId == 0) //会员
            {
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(m_UserId));
                //继承会员组权限
                if (string.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)
                {
                    UserGroupsInfo groupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);
                    if (groupInfo.GroupId != -2 && !string.IsNullOrEmpty(groupInfo.GroupSetting))
                    {
                        purview = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                    }
                }
                else
                {
                    purview = userInfo.UserPurview;
                }
            }
            return purview;
        }
        #endregion

        #region 添加超链接
        /// <summary>
        /// 添加超链接
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="checkCode"></param>
        private void AppendMenu(StringBuilder sb, string checkCode)
        {
            // Only these four codes get an extra link; each opens a detail window through
            // ShowWindow with its own number (1–4), and every other code adds nothing.
            switch (checkCode)
            {
                case "InfoAdd":
                    sb.Append(
                        "&nbsp;&nbsp;&lt;=【<a onclick=\"javascript:ShowWindow(1)\" href='#' ><span style='color:red'>设置详细的发布权限</span></a>】");
                    break;
                case "MessageAdd":
                    sb.Append(
                        "&nbsp;&nbsp;&lt;=【<a onclick=\"javascript:ShowWindow(2)\" href='#' ><span style='color:red'>设置详细的短信权限</span></a>】");
                    break;
                case "InfoFavorite":
                    sb.Append(
                        "&nbsp;&nbsp;&lt;=【<a onclick=\"javascript:ShowWindow(3)\" href='#' ><span style='color:red'>设置详细的收藏夹权限</span></a>】");
                    break;
                case "ProductAdd":
                    sb.Append(
                        "&nbsp;&nbsp;&lt;=【<a onclick=\"javascript:ShowWindow(4)\" href='#' ><span style='color:red'>设置详细的商店权限</span></a>】");
                    break;
            }
        }
        #endregion

        #region 保存修改的权限信息
        /// <summary>
        /// 保存修改的权限信息
        /// </summary>
        public void SavePurviewInfo()
        {
            // Loading the existing purview first keeps its other settings; only AllCheckCode is
            // replaced below.
            IUserPurviewInfo purview = GetPurviewInfo();
            // ASP.NET joins the values of several same-named posted fields with commas, so this
            // holds every ticked box, or null when none is ticked.
            string allCheckCode = Request.Form["ModelPurview"];
            purview.AllCheckCode = GetCheckCodes(allCheckCode);
            if (1 == m_TypeId) //会员组
            {
                UserGroupsInfo groupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_GroupId));
                Serialize<UserPurviewInfo> wr = new Serialize<UserPurviewInfo>();
                // Group permissions are stored as a serialized string in GroupSetting, which
                // GetPurviewInfo later parses back.
                groupInfo.GroupSetting = wr.SerializeField((UserPurviewInfo) purview);
                DataActionState res = DataActionState.Fail;
                res = UserGroups.Update(groupInfo);
                // Only Success and Fail produce a message; any other result falls through
                // silently.
                switch (res)
                {
                    case DataActionState.Success:
                        WriteSuccessMsg("<li>设置" + groupInfo.GroupName + "会员组权限成功！</li>", "UserGroupManage.aspx");
                        break;
                    case DataActionState.Fail:
                        WriteErrMsg("<li>设置" + groupInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
                        break;
                }
            }
            else if (m_TypeId == 0) //会员
            {
                // Members are saved through a dedicated call rather than through a serialized
                // string set here.
                if (Users.SaveUserPurview((UserPurviewInfo) purview, m_UserId))
                {
                    WriteSuccessMsg("<li>修改会员权限成功！</li>", "UserShow.aspx?UserID=" + m_UserId);
                }
                else
                {
                    WriteErrMsg("<li>保存用户权限信息失败！</li>", "");
                }
            }
        }
        #endregion

        #region 组装checkcodes
        /// <summary>
        /// 组装checkcodes
        /// </summary>
        /// <param name="checkCodes"></param>
        /// <returns></returns>
        private string GetCheckCodes(string checkCodes)
        {
            // Turns the posted comma list into the stored encoding, appending a comma after each
            // entry. For example, "InfoAdd,Foo" becomes "<value of InfoAdd>,<MD5 of Foo>," when
            // InfoAdd is an enum member and Foo is not.
            char[] chr = ",".ToCharArray();
            // With nothing ticked, the stored list becomes empty, which clears every permission on
            // save.
            if (string.IsNullOrEmpty(checkCodes))
            {
                return string.Empty; ;
            }
            StringBuilder sb = new StringBuilder();
            // Empty segments from doubled or trailing commas are dropped before encoding.
            string[] array = checkCodes.Split(chr, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in array)
            {
                // The enum lookup is case-sensitive, so a name differing only in case takes the
                // MD5 branch instead.
                if (Enum.IsDefined(typeof (CheckCode), s))
                {
                    sb.Append((int) Enum.Parse(typeof (CheckCode), s)).Append(",");
                }
                else if(!string.IsNullOrEmpty(s))
                {
                    sb.Append(StringHelper.MD5(s)).Append(",");
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
