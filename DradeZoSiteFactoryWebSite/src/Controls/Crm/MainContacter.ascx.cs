/*
 * Collects one or more contacts for a customer inside an edit form and holds them in ViewState
 * until the host page saves them. The add handler validates the input boxes against the pending
 * list and the database, then appends a new entry and rebinds the repeater. The host calls Save
 * with the new customer id to store unsaved entries, or ShowMainCotacters to load existing ones
 * for editing. In modify mode each row links to its contact page, and deleting a row also removes
 * the stored contact.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;


namespace DradeZo.SiteFactory.WebSite.Controls.Crm
{
    public partial class MainContacter : BaseUserControl
    {

        #region 变量属性
        /// <summary>
        /// Evaluated once when the control is constructed, and combined with the super-admin flag
        /// when each row is bound.
        /// </summary>
        protected bool m_ContacterDelete = RolePermissions.AccessCheck(Enumerations.OperateCode.系统_联系人管理_联系人删除);
        /// <summary>
        /// The pending contacts are kept in ViewState so they survive postbacks. A missing entry
        /// yields a fresh list that is not stored, so callers must assign the list back through the
        /// setter after changing it.
        /// </summary>
        public IList<ContacterInfo> ContacterInfoList
        {
            get
            {
                if (ViewState["ContacterInfoList"] == null)
                    return new List<ContacterInfo>();
                return (IList<ContacterInfo>)ViewState["ContacterInfoList"];
            }
            private set
            {
                ViewState["ContacterInfoList"] = value;
            }
        }
        #endregion

        #region 窗体事件
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region 函数
        /// <summary>
        /// Runs the checks in order and stops at the first failing stage. Messages accumulate in
        /// LblMsg as list items, so one click can report several duplicates.
        /// </summary>
        private bool CheckData()
        {
            LblMsg.Text = string.Empty;
            if (string.IsNullOrEmpty(txtTrueName.Text))
            {
                LblMsg.Text += "<li>主联系人真实姓名不能为空！</li>";
                return false;
            }
            if (string.IsNullOrEmpty(txtOfficePhone.Text) && string.IsNullOrEmpty(txtMobile.Text) && string.IsNullOrEmpty(txtQQ.Text) && string.IsNullOrEmpty(txtEmail.Text))
            {
                LblMsg.Text += "<li>请至少填入一项联系信息！</li>";
                return false;
            }

            // All five list checks run before the result is tested, so every duplicate field gets
            // its own message.
            bool isExists = CheckExistsInList("TrueName", txtTrueName.Text);
            bool isExists1 = CheckExistsInList("OfficePhone", txtOfficePhone.Text);
            bool isExists2 = CheckExistsInList("Mobile", txtMobile.Text);
            bool isExists3 = CheckExistsInList("QQ", txtQQ.Text);
            bool isExists4 = CheckExistsInList("Email", txtEmail.Text);
            if (isExists || isExists1 || isExists2 || isExists3 || isExists4)
                return false;

            // Only the four contact fields are checked against the database. The name is checked
            // only against the pending list.
            isExists1 = CheckInDataBase("OfficePhone", txtOfficePhone.Text, "办公电话");
            isExists2 = CheckInDataBase("Mobile", txtMobile.Text, "移动电话");
            isExists3 = CheckInDataBase("QQ", txtQQ.Text, "QQ号码");
            isExists4 = CheckInDataBase("Email", txtEmail.Text, "Email地址");

            if (isExists1 || isExists2 || isExists3 || isExists4)
                return false;


            // Clears the label only on success, after all checks have passed.
            LblMsg.Text = string.Empty;
            return true;
        }

        /// <summary>
        /// 检验数据库中是否存在 已相同的数据
        /// </summary>
        private bool CheckInDataBase(string fieldName, string fieldValue, string desc)
        {
            // When matches exist, it writes one link per matching contact, separated by commas.
            // The trailing comma is trimmed before the closing text is added.
            IList<ContacterInfo> sameDataList = Contacter.CheckSameData(fieldName, fieldValue.Trim());
            if (sameDataList.Count > 0)
            {
                LblMsg.Text += "<li>" + desc + "已有“";
                foreach (ContacterInfo info in sameDataList)
                {
                    LblMsg.Text += "<a target='_blank' href='ContacterShow.aspx?ContacterId=" + info.ContacterId.ToString() + "'>" + HttpUtility.HtmlEncode(info.TrueName) + "</a>,";
                }
                LblMsg.Text = LblMsg.Text.TrimEnd(new char[] { ',' });
                LblMsg.Text += "”在使用， 不能重复！</li>";
                return true;
            }
            return false;
        }


        /// <summary>
        /// 检验列表中是否存在相同项
        /// </summary>
        private bool CheckExistsInList(string fieldName, string fieldValue)
        {
            IList<ContacterInfo> dataList = ContacterInfoList;
            foreach (ContacterInfo info in dataList)
            {
                // Reads the field through its compiled property getter, so fieldName must be a
                // property name of ContacterInfo. If no such getter exists, that field is silently
                // skipped.
                System.Reflection.MethodInfo mInfo = info.GetType().GetMethod("get_" + fieldName);
                if (mInfo != null)
                {
                    string compareValue = Convert.ToString(mInfo.Invoke(info, null));
                    // Stored empty values never match, so leaving optional fields blank does not
                    // count as a duplicate.
                    if (!string.IsNullOrEmpty(compareValue))
                    {
                        if (string.Compare(fieldValue.Trim(), compareValue, true) == 0)
                        {
                            LblMsg.Text += "<li>“" + HttpUtility.HtmlEncode(fieldValue) + "”已存在于列表中，不能重复！</li>";
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region 事件
        //添加单个联系人
        protected void BtnAddContainer_Click(object sender, EventArgs e)
        {
            if (!CheckData())
                return;
            ContacterInfo info = new ContacterInfo();
            IList<ContacterInfo> dataList = ContacterInfoList;
            info.TrueName = txtTrueName.Text.Trim();
            info.OfficePhone = txtOfficePhone.Text.Trim();
            info.Mobile = txtMobile.Text.Trim();
            info.QQ = txtQQ.Text.Trim();
            info.Email = txtEmail.Text.Trim();
            // Every added entry starts as the main contact. Save demotes all but the first one.
            info.UserType = ContacterType.主联系人;
            info.Owner = PEContext.Current.Admin.AdminName;
            info.Income = -1;
            info.Education = -1;
            dataList.Add(info);
            // Writes the list back into ViewState, because the getter may have returned a new list
            // that was never stored.
            ContacterInfoList = dataList;
            RptContainer.DataSource = dataList;
            RptContainer.DataBind();
            txtTrueName.Text = string.Empty;
            txtOfficePhone.Text = string.Empty;
            txtMobile.Text = string.Empty;
            txtQQ.Text = string.Empty;
            txtEmail.Text = string.Empty;
        }
        //保存，增加关联 客户ID
        public void Save(int clientId)
        {
            // A customer id of zero or less saves nothing.
            if (clientId <= 0)
                return;
            IList<ContacterInfo> dataList = ContacterInfoList;
            // The counter advances for every row, including rows already saved. Only the entry at
            // position 0 can stay the main contact. For example, with [saved id 5, new A], A is at
            // i=1 and becomes a general contact.
            int i = 0;
            foreach (ContacterInfo info in dataList)
            {
                // An id of 0 marks an entry added in this session. Rows loaded from the database
                // are not written again.
                if (info.ContacterId == 0)
                {
                    if (i > 0)
                        info.UserType = ContacterType.一般联系人;
                    info.ClientId = clientId;
                    Contacter.Add(info);
                }
                i++;
            }
        }
        //显示客户的联系人列表， 一般为修改页面调用
        public void ShowMainCotacters(int clientId)
        {
            IList<ContacterInfo> contacterInfoList = Contacter.GetInfoListByUserType(clientId, ContacterType.一般联系人);//得到不是主联系人的数据列表
            IList<ContacterInfo> MainCotacterList = Contacter.GetInfoListByUserType(clientId, ContacterType.主联系人);//得到主联系人的数据列表
            // Only the first main contact is kept, and it is placed at index 0. That way Save's
            // position rule treats it as the main contact.
            if (MainCotacterList.Count > 0)
                contacterInfoList.Insert(0, MainCotacterList[0]);//主联系人的数据加入到不是主联系人的数据列表中
            ContacterInfoList = contacterInfoList;
            RptContainer.DataSource = contacterInfoList;
            RptContainer.DataBind();
        }
        //删除单个联系人
        protected void LBtnDelete_Click(object sender, CommandEventArgs e)
        {
            // The command argument is used as the row's index into the ViewState list, so the list
            // must be in the same order it was bound in.
            int index = DataConverter.CLng(e.CommandArgument);
            IList<ContacterInfo> dataList = ContacterInfoList;
            // In modify mode the contact is also deleted from the database by its id before the
            // row is removed from the list.
            if (RequestStringToLower("Action") == "modify")
            {
                Contacter.Delete(dataList[index].ContacterId.ToString());
            }
            dataList.RemoveAt(index);
            ContacterInfoList = dataList;
            RptContainer.DataSource = dataList;
            RptContainer.DataBind();

        }
        protected void RptContainer_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Delete permission, the confirm prompt and the name link are applied only in modify
            // mode, and only to data rows.
            if (RequestStringToLower("Action") == "modify")
            {
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    ContacterInfo info = (ContacterInfo)e.Item.DataItem;
                    LinkButton LBtnDelete = (LinkButton)e.Item.FindControl("LBtnDelete");
                    HyperLink HplTrueName = (HyperLink)e.Item.FindControl("LnkTrueName");
                    LBtnDelete.Enabled = PEContext.Current.Admin.IsSuperAdmin || m_ContacterDelete;
                    LBtnDelete.OnClientClick = "return confirm('是否要删除此联系人？');";
                    HplTrueName.NavigateUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Crm/ContacterShow.aspx?ContacterId=" + info.ContacterId.ToString();
                }
            }
        }
        #endregion


        #region 增加此属性的目的是：检验用户当主联系人栏目写了联系信息而没有按新增按钮时,能产生提示信息。
        /// <summary>
        /// This is true whenever the name box still holds text. The host page can then warn that an
        /// entered contact was never added.
        /// </summary>
        public bool HasDataNoAdd
        {
            get
            {
                if (string.IsNullOrEmpty(txtTrueName.Text))
                    return false;
                return true;
            }
        }
        #endregion

    }
}
