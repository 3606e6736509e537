/*
 * Collects master contacts for a CRM client in a list kept in ViewState, checks each entry against
 * that list and the database, and writes the new ones when the host calls Save with a client id.
 * The add and delete handlers each read ContacterInfoList, change it, assign it back and rebind
 * the repeater. The assignment is what persists the change, because the getter returns a fresh,
 * unstored list when ViewState holds none. ShowMainCotacters loads existing master contacts so the
 * same list also serves editing. Delete and link behaviour depend on the Action query value being
 * modify.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Controls.Crm
{
    public class MainContacter : BaseUserControl
    {
        protected ScriptManagerProxy ScriptManagerProxy1;
        protected UpdatePanel UpdatePanelContacter;
        protected Repeater RptContainer;
        protected TextBox txtTrueName;
        protected TextBox txtOfficePhone;
        protected TextBox txtMobile;
        protected TextBox txtQQ;
        protected TextBox txtEmail;
        protected ExtendedButton BtnAddContacter;
        protected ExtendedLabel LblMsg;
        protected TelephoneValidator VtelOfficePhone;
        protected MobileValidator VmblMobile;
        protected EmailValidator Vmail;

        /// <summary>
        /// Evaluated when the control is constructed; together with IsSuperAdmin it decides whether
        /// delete links are enabled in modify mode.
        /// </summary>
        protected bool m_ContacterDelete = RolePermissions.AccessCheck(OperateCode.客户管理);

        /// <summary>
        /// 该列表用于保存用户输入的两条主联系人
        /// </summary>
        public IList<ContacterInfo> ContacterInfoList
        {
            get
            {
                // A new list is returned here without being stored, so anything added to it is
                // lost unless the caller assigns the list back through the setter.
                if (ViewState["ContacterInfoList"] == null)
                {
                    return new List<ContacterInfo>();
                }
                return (IList<ContacterInfo>) ViewState["ContacterInfoList"];
            }
            private set { ViewState["ContacterInfoList"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 检查输入数据是否合法--存在且重复
        /// </summary>
        /// <returns>是否包含错误</returns>
        private bool CheckData()
        {
            // Returns true when the input is valid and false on any error, with the reasons
            // accumulated in LblMsg.
            LblMsg.Text = string.Empty;
            //先检查真实姓名非空
            if (string.IsNullOrEmpty(txtTrueName.Text))
            {
                LblMsg.Text += "<li>主联系人真实姓名不能为空！</li>";
                return false;
            }
            //检查重复输入的情况
            bool duplicate = CheckExistsInList("TrueName", txtTrueName.Text);
            // Uses |= rather than || so every field is checked and each duplicate adds its own
            // message instead of stopping at the first.
            duplicate |= CheckExistsInList("OfficePhone", txtOfficePhone.Text);
            duplicate |= CheckExistsInList("Mobile", txtMobile.Text);
            duplicate |= CheckExistsInList("QQ", txtQQ.Text);
            duplicate |= CheckExistsInList("Email", txtEmail.Text);
            if (duplicate)
            {
                return false;
            }
            //检查数据库是否存在输入的信息
            duplicate = CheckInDataBase("OfficePhone", txtOfficePhone.Text, "办公电话");
            duplicate |= CheckInDataBase("Mobile", txtMobile.Text, "移动电话");
            duplicate |= CheckInDataBase("QQ", txtQQ.Text, "QQ号码");
            duplicate |= CheckInDataBase("Email", txtEmail.Text, "Email地址");
            if (duplicate)
            {
                return false;
            }
            LblMsg.Text = string.Empty;
            return true;
        }

        /// <summary>
        /// 检查数据库不存在
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">字段值</param>
        /// <param name="desc">中文描述</param>
        /// <returns></returns>
        private bool CheckInDataBase(string fieldName, string fieldValue, string desc)
        {
            // Returns true when CheckSameData finds rows for the trimmed value. It then appends
            // one message that lists every matching contact as a link to its show page, with the
            // last comma trimmed off.
            IList<ContacterInfo> list = Contacter.CheckSameData(fieldName, fieldValue.Trim());
            if (list.Count > 0)
            {
                LblMsg.Text += "<li>" + desc + "已有“";
                foreach (ContacterInfo contacterInfo in list)
                {
                    LblMsg.Text += "<a target='_blank' href='ContacterShow.aspx?ContacterId=" +
                                   contacterInfo.ContacterId + "'>" + System.Web.HttpUtility.HtmlEncode(contacterInfo.TrueName) + "</a>,";
                }
                LblMsg.Text = LblMsg.Text.TrimEnd(',');
                LblMsg.Text += "”在使用， 不能重复！</li>";
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查该输入值是否已存在
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns></returns>
        private bool CheckExistsInList(string fieldName, string fieldValue)
        {
            IList<ContacterInfo> list = ContacterInfoList;
            foreach (ContacterInfo contacterInfo in list)
            {
                // Reads the property through its compiled getter name, so fieldName must match a
                // ContacterInfo property exactly; a name with no such getter is skipped and never
                // reports a duplicate.
                MethodInfo get = contacterInfo.GetType().GetMethod("get_" + fieldName);
                if (get != null)
                {
                    var val = Convert.ToString(get.Invoke(contacterInfo, null));
                    // Entries with an empty stored value are skipped, so blank optional fields
                    // never count as duplicates of each other.
                    if (!string.IsNullOrEmpty(val))
                    {
                        // The comparison ignores case and trims the input; stored values were
                        // trimmed when added, so " ABC " matches a stored "abc".
                        if (string.Compare(fieldValue.Trim(), val, true) == 0)
                        {
                            LblMsg.Text += "<li>“" + fieldValue + "”已存在于列表中，不能重复！</li>";
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 添加主联系人到列表
        /// </summary>
        protected void BtnAddContainer_Click(object sender, EventArgs e)
        {
            // Nothing is added when validation fails, and LblMsg then holds the reasons.
            if (!CheckData())
            {
                return;
            }
            var newContacter = new ContacterInfo();
            IList<ContacterInfo> list = ContacterInfoList;
            newContacter.TrueName = txtTrueName.Text.Trim();
            newContacter.OfficePhone = txtOfficePhone.Text.Trim();
            newContacter.Mobile = txtMobile.Text.Trim();
            newContacter.QQ = txtQQ.Text.Trim();
            newContacter.Email = txtEmail.Text.Trim();
            newContacter.UserType = ContacterType.MasterContacter;
            newContacter.Owner = PEContext.Current.Admin.AdminName;
            // Contacts entered here get -1 for Income and Education.
            newContacter.Income = -1;
            newContacter.Education = -1;
            list.Add(newContacter);
            // Assigning back writes the list to ViewState; without it, a first entry would vanish
            // with the temporary list returned by the getter.
            ContacterInfoList = list;
            RptContainer.DataSource = list;
            RptContainer.DataBind();
            // Inputs are cleared after a successful add, which HasDataNoAdd relies on to detect a
            // contact that was typed but not added.
            txtTrueName.Text = string.Empty;
            txtOfficePhone.Text = string.Empty;
            txtMobile.Text = string.Empty;
            txtQQ.Text = string.Empty;
            txtEmail.Text = string.Empty;
        }

        /// <summary>
        /// 保存用户数据
        /// </summary>
        /// <param name="clientId">ClinetId</param>
        public void Save(int clientId)
        {
            // A zero or negative client id saves nothing.
            if (clientId <= 0)
            {
                return;
            }
            IList<ContacterInfo> list = ContacterInfoList;
            ModelInfo model = ModelManager.GetModelInfoByModelType(ModelType.User);
            string tablename = model.TableName;
            // One empty table with four columns is shared as Fields by every contact saved in this
            // call.
            var dt = new DataTable();
            dt.Columns.Add("FieldName");
            dt.Columns.Add("FieldValue");
            dt.Columns.Add("FieldType");
            dt.Columns.Add("FieldLevel");
            //标记是否第二个
            int n = 0;
            foreach (ContacterInfo contacterInfo in list)
            {
                // Only entries with ContacterId 0 are written, that is, those added here rather
                // than loaded by ShowMainCotacters. The counter n counts only these, so the first
                // new entry keeps MasterContacter and later ones become SecondContater. For
                // example, loaded id 7 plus two new entries saves the two new ones as master, then
                // second.
                if (contacterInfo.ContacterId == 0)
                {
                    if (n > 0)
                    {
                        contacterInfo.UserType = ContacterType.SecondContater;
                    }
                    contacterInfo.ClientId = clientId;
                    contacterInfo.Fields = dt;
                    Contacter.Add(contacterInfo);
                    // Each new contact is also passed to AddUserOption with the table name of the
                    // User model.
                    Users.AddUserOption(tablename, contacterInfo);
                    n++;
                }
            }
        }

        /// <summary>
        /// 显示两条主联系人
        /// </summary>
        /// <param name="clientId"></param>
        public void ShowMainCotacters(int clientId)
        {
            // Replaces whatever list the control held with the stored master contacts for the
            // client.
            IList<ContacterInfo> list = Contacter.GetInfoListByUserType(clientId, ContacterType.MasterContacter);
            ContacterInfoList = list;
            RptContainer.DataSource = list;
            RptContainer.DataBind();
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        protected void LBtnDelete_Click(object sender, CommandEventArgs e)
        {
            // CommandArgument is taken as the row's position in ContacterInfoList, so the repeater
            // must be bound from that same list in the same order.
            int index = DataConverter.CLng(e.CommandArgument);
            IList<ContacterInfo> list = ContacterInfoList;
            //修改状态下删除数据库
            if (RequestStringToLower("Action") == "modify")
            {
                // In modify mode the database row is deleted by ContacterId before the entry
                // leaves the list.
                Contacter.Delete(list[index].ContacterId.ToString());
            }
            list.RemoveAt(index);
            ContacterInfoList = list;
            RptContainer.DataSource = list;
            RptContainer.DataBind();
        }

        /// <summary>
        /// RptContacter_OnItemDataBound
        /// </summary>
        protected void RptContainer_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Outside modify mode, rows are left exactly as the markup renders them.
            if (RequestStringToLower("Action") == "modify")
            {
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    ContacterInfo info = (ContacterInfo) e.Item.DataItem;
                    var lbtnDelete = (LinkButton) e.Item.FindControl("LBtnDelete");
                    var lnkTrueName = (HyperLink) e.Item.FindControl("LnkTrueName");
                    // Enabled for super admins, or when the customer-management permission check
                    // passed.
                    lbtnDelete.Enabled = PEContext.Current.Admin.IsSuperAdmin || m_ContacterDelete;
                    lbtnDelete.OnClientClick = "return confirm('是否要删除此联系人？');";
                    // The name link points at the contact's show page under the configured
                    // management directory.
                    lnkTrueName.NavigateUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Crm/ContacterShow.aspx?ContacterId=" +
                                              info.ContacterId;
                }
            }
        }

        /// <summary>
        /// 检查是否有输入
        /// </summary>
        public bool HasDataNoAdd
        {
            // True while the name box holds text; after a successful add this means a contact was
            // typed but not yet added.
            get { return !string.IsNullOrEmpty(txtTrueName.Text); }
        }
    }
}
