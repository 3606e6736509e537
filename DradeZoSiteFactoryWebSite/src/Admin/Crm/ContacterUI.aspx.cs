/*
 * Admin form to add or edit a CRM contact, chosen by the Action query value (Add unless it is
 * Modify). On first load, Modify fills the form from the stored contact through EvaluateToForm,
 * while Add can preselect the client from a ClientID query value. BtnSave_Click copies the form
 * and the two information user controls into a new ContacterInfo. It then adds or updates that
 * contact and logs a client history entry on success.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.IDal;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
	public partial class ContacterUI : AdminPage
	{
		private string m_action;
        /// <summary>
        /// Filled only by EvaluateToForm when the contact exists, so it stays null in Add mode.
        /// </summary>
        protected DataTable contentDataTable;
		
		protected void Page_Load(object sender, EventArgs e)
		{
            // Read on every request, not only the first, so the save handler on postback knows
            // whether it is adding or updating.
            m_action = RequestString("Action", "Add" );
			if ( !Page.IsPostBack) 
			{
				if (m_action == "Modify" )
				{
                    EvaluateToForm();
				}
				else
				{
                    //进入添加联系人状态
                    int clientId = RequestInt32("ClientID");
                    if (clientId > 0)
                    {
                        ClientSelect.Text = Client.GetClientNameById(clientId);
                        ClientSelect.DataKey = clientId.ToString();
                    }
				}
			}
		}

		protected void BtnSave_Click(object sender, EventArgs e)
		{
             if (string.IsNullOrEmpty(ClientSelect.DataKey))
			{
				WriteErrMsg("请选择对应的客户！");
			}
			if (string.IsNullOrEmpty(TxtTrueName.Text))
			{
				WriteErrMsg("真实姓名不能为空！");
			}
            if (!LiaisonInformation1.IsValid)
            {
                WriteErrMsg("输入的数据有错误，请认真检查！");
            }
			ContacterInfo contacter = new ContacterInfo();
            int contacterId;
			if (m_action != "Modify" )
            {
                // A new contact's id is the current maximum plus one; in Modify mode the id comes
                // from the query string instead.
                contacterId = Bll.Crm.Contacter.GetMaxId() + 1;
			}
            else
            {
				contacterId = RequestInt32("ContacterId");
			}
            contacter.ContacterId = contacterId;
			contacter.ClientId = DataConverter.CLng(ClientSelect.DataKey);
			contacter.ParentId = DataConverter.CLng(SelectContacter.DataKey);
			// The radio values hold the numeric form of ContacterType (EvaluateToForm selects with
			// ToString("D")), and Enum.Parse accepts that numeric string.
			contacter.UserType = (ContacterType)Enum.Parse(typeof(ContacterType), RadlUserType.SelectedValue);
			contacter.TrueName = TxtTrueName.Text;
			contacter.Department = TxtDepartment.Text;
			contacter.Position = TxtPosition.Text;
			contacter.Operation = TxtOperation.Text;
            contacter.Title = TxtTitle.Text;
            // The saving admin becomes the owner on both add and update.
            contacter.Owner = PEContext.Current.Admin.AdminName;

            //个人信息
            PersonalInformation1.GetContacter(contacter);
            //联系信息
            LiaisonInformation1.GetContacter(contacter);
          
			
            ModelInfo info = ModelManager.GetModelInfoByModelType(ModelType.Customer);
            string tablename = info.TableName;
			//保存入库
            bool result;
			if (m_action != "Modify" )
            {
                result = Contacter.Add(contacter);
			}
            else
            {
                result = Contacter.Update(contacter);
			}
            if (result)
			{   //记录交互历程
				// The history entry is recorded against the contact's client, and only after the
				// save succeeded.
				ClientHistory.AddClientHistory(DataConverter.CLng(contacter.ClientId), "添加联系人", "添加联系人：" + TxtTrueName.Text);
				WriteSuccessMsg("保存联系人信息成功！", "ContacterManage.aspx");
			}
			else
			{
				WriteErrMsg("保存联系人信息失败！");
			}
		}

        private void EvaluateToForm()
        {
            // 父联系人
            tips.Visible = true;
            ContacterInfo contacter = Contacter.GetContacterById(RequestInt32("ContacterId"));
            // The parent lookup result is checked with IsNull below; when it is a null record the
            // parent name shows as empty.
            ContacterInfo parentContacter = Contacter.GetContacterById(contacter.ParentId);
            ClientInfo client = Client.GetClientById(contacter.ClientId);
            ClientSelect.Text = client.ShortedForm;

            SelectContacter.Text= parentContacter.IsNull == true ? "" : parentContacter.TrueName; 
            TxtTrueName.Text = contacter.TrueName;
            TxtTitle.Text = contacter.Title;
			SelectContacter.DataKey = contacter.ParentId.ToString();
            ClientSelect.DataKey = contacter.ClientId.ToString();
            SetSelectedIndexByValue(RadlUserType, (contacter.UserType).ToString("D"));
            // A main contact's type is locked so the form cannot change it.
            if (contacter.UserType == ContacterType.主联系人)
            {
                RadlUserType.Enabled = false;
            }
            TxtDepartment.Text = contacter.Department;
            TxtPosition.Text = contacter.Position;
            TxtOperation.Text = contacter.Operation;
         
            //个人信息
            PersonalInformation1.SetContacter(contacter);
            //联系信息
            LiaisonInformation1.SetContacter(contacter);

            ContacterInfo model = Contacter.GetContacterById(RequestInt32("ContacterId"));
            if (!model.IsNull)
            {
                this.contentDataTable = Bll.Contents.ContentManage.GetModelTypeContentDataById(ModelType.Customer, model.ContacterId);
            }

        }
	}
}
