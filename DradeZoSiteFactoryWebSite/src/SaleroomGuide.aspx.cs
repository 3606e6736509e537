using System;using System.Collections.Generic;using System.Data;using System.Configuration;using System.Collections;using System.Web;using System.Web.Security;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;using DradeZo.SiteFactory.Bll.Contents;using DradeZo.Framework.Common;using DradeZo.SiteFactory.Web.UI;namespace DradeZo.SiteFactory.WebSite.Admin.Shop{public partial class SaleroomGuide : AdminPage{protected void Page_Load(object sender,EventArgs e)
{if(!Page.IsPostBack)
{InitDataBind();}}void InitDataBind()
{Dictionary<int,string> yearlist=new Dictionary<int,string>();for(int i=2000;i<=DateTime.Today.Year;i++)
{yearlist.Add(i,i.ToString()+"年");}DropYear.DataSource=yearlist;DropYear.DataBind();DropYear.SelectedValue=DateTime.Today.Year.ToString();DropYear2.DataSource=yearlist;DropYear2.DataBind();DropYear2.SelectedValue=DateTime.Today.Year.ToString();Dictionary<int,string> monlist=new Dictionary<int,string>();for(int i=1;i<=12;i++)
{monlist.Add(i,i.ToString()+"月");}DropMonth.DataSource=monlist;DropMonth.DataBind();DropMonth.SelectedValue=DateTime.Today.Month.ToString();}}}
