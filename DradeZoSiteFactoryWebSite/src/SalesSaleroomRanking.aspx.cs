using System;using System.Collections.Generic;using System.Data;using System.Configuration;using System.Collections;using System.Web;using System.Web.Security;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;using DradeZo.SiteFactory.Web.UI;using DradeZo.SiteFactory.Bll.UserManage;using DradeZo.Framework.Common;using System.Text;namespace DradeZo.SiteFactory.WebSite.Admin.Shop{public partial class SalesSaleroomRanking : AdminPage{private string m_idList=String.Empty;private string m_starTime=String.Empty;private string m_endTime=String.Empty;private string m_allAdminName=String.Empty;protected void Page_Load(object sender,EventArgs e)
{if(!IsPostBack)
{if(Request.QueryString["IDList"]!=null||Request.QueryString["StarTime"]!=null||Request.QueryString["EndTime"]!=null)
{m_idList=Request.QueryString["IDList"].ToString();m_starTime=Request.QueryString["StarTime"].ToString();m_endTime=Request.QueryString["EndTime"].ToString();}LblStarTime.Text=DataSecurity.HtmlEncode(m_starTime);LblEndTime.Text=Convert.ToDateTime(m_endTime).Date.AddDays(-1).ToShortDateString();}}protected void BtnBack_Click(object sender,EventArgs e)
{BasePage.ResponseRedirect("SalesSelect.aspx");}protected void EgvSalesRanking_RowDataBound(object sender,GridViewRowEventArgs e)
{if(e.Row.RowType==DataControlRowType.DataRow)
{string[] strArr=e.Row.DataItem as string[];Label lblAdminName=e.Row.FindControl("lblAdminName") as Label;lblAdminName.Text=strArr[0];m_allAdminName+=lblAdminName.Text+",";Label lblMoney=e.Row.FindControl("lblMoney") as Label;lblMoney.Text=string.Format("{0:N2}",DataConverter.CDecimal(strArr[1]));}else if(e.Row.RowType==DataControlRowType.Footer)
{if(string.IsNullOrEmpty(CompareAdminName()))
{LblNoSalesAdmin.Visible=false;}else
{LblNoSalesAdmin.Visible=true;LblNoSalesAdmin.Text="尚无销售业绩的销售员："+CompareAdminName();}}}private string CompareAdminName()
{IList<string> adminIdList=Administrators.GetAdminNameList(m_idList);string R=string.Empty;string temp=m_allAdminName;for(int i=0;i<adminIdList.Count;i++)
{if(!StringHelper.FoundCharInArr(temp,adminIdList[i]))
{R+=adminIdList[i]+",";}}if(!string.IsNullOrEmpty(R))
{R=R.Remove(R.Length-1,1);}return R;}}}
