/*
 * An admin page that generates per-model templates from the shared template files under
 * /CommonTemplate. Page_Load sets the physical folder path. On the first request it binds a paged
 * grid of that folder's .htm* files and a list box of models, and every request registers the list
 * box's select-all script. The first button runs each checked file against each selected model
 * through ModelManager.CreateIncludeModel and links to the new templates. The second button calls
 * ModelManager.CreateIncludeField for each selected model and links to the refreshed content-page
 * labels.
 */
using System;
using System.Data;
using System.IO;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
    
namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class CreateModelTemplateManagess : AdminPage
    {
        protected string currentDirectory;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ListBox LstModels;
        protected ExtendedGridView EgvFiles;
        protected AspNetPager Pager;
        protected Button TBtnBacthCreate;
        protected Button LBtnBacthCreate;

        protected void Page_Load(object sender, EventArgs e)
        {
            const string dir = "/CommonTemplate";
            if (!string.IsNullOrEmpty(dir))
            {
                // Both Replace calls act only on the trailing "/" literal, so the result is the
                // physical application path followed by "/CommonTemplate\".
                currentDirectory = Request.PhysicalApplicationPath + dir + "/".Replace("/", "\\").Replace("\\\\", "\\");
                if (!Page.IsPostBack)
                {
                    var di = new DirectoryInfo(currentDirectory);
                    if (di.Exists)
                    {
                        // The file grid is bound only on the first request and only when the
                        // folder exists; later pages are bound by Pager_PageChanged.
                        InitializeModelTemplateList();
                    }
                }
            }
            InitializeModelList();
        }
        /// <summary>
        ///     绑定模型列表
        /// </summary>
        private void InitializeModelList()
        {
            // The list box keeps its items in view state, so models are loaded only on the first
            // request; this avoids adding the same items again on each postback.
            if (!Page.IsPostBack)
            {
                var models = ModelManager.GetModelList(ModelType.AllModel, ModelShowType.ShowNotContainCrm);
                if (models.Count < 1)
                {
                    // The placeholder is added with enabled set to false, so it appears in the
                    // list but cannot be picked.
                    LstModels.Items.Add(new ListItem("没有自定义模型，请先添加模型", "0", false));
                }
                else
                {
                    foreach (ModelInfo mic in models)
                    {
                        // Only models whose id is above 101 are listed; if none qualify, the box
                        // stays empty and the placeholder is not added.
                        if (mic.ModelId > 101)
                        {
                            LstModels.Items.Add(new ListItem(mic.ModelName, mic.ModelId.ToString()));
                        }
                    }
                }
            }
            // This script block is built and registered on every request, including postbacks,
            // because client script registrations are not carried over to the next request.
            var lstSelect = new StringBuilder();
            lstSelect.Append("<script type=\"text/javascript\">");
            lstSelect.Append("function SelectAll(){");
            lstSelect.Append("for(var i=0;i<document.getElementById('");
            lstSelect.Append(LstModels.ClientID);
            lstSelect.Append("').length;i++){");
            lstSelect.Append("document.getElementById('");
            lstSelect.Append(LstModels.ClientID);
            lstSelect.Append("').options[i].selected=true;}}");

            lstSelect.Append("function UnSelectAll(){");
            lstSelect.Append("for(var i=0;i<document.getElementById('");
            lstSelect.Append(LstModels.ClientID);
            lstSelect.Append("').length;i++){");
            lstSelect.Append("document.getElementById('");
            lstSelect.Append(LstModels.ClientID);
            lstSelect.Append("').options[i].selected=false;}}");
            lstSelect.Append("</script>");
            ClientScript.RegisterClientScriptBlock(GetType(), "Select", lstSelect.ToString());
        }
        /// <summary>
        /// 初始化模型模版列表
        /// </summary>
        protected void InitializeModelTemplateList()
        {
            DataTable dt = FileSystemObject.SearchFiles(currentDirectory, "*.htm*");
            DataView dv = dt.DefaultView;
            Pager.RecordCount = dv.Count;
            // CurrentPageIndex starts at 1. For example, page 2 with a page size of 20 gives rows
            // 20 to 39.
            int startRecord = (Pager.CurrentPageIndex - 1) * Pager.PageSize;
            int endRecord = startRecord + Pager.PageSize;
            var rows = new List<DataRowView>();
            // The i < dv.Count test cuts the range short on the last page, so a short final page
            // binds only the rows that exist.
            for (int i = startRecord; i < endRecord; i++)
                if (i < dv.Count) rows.Add(dv[i]);
            EgvFiles.DataSource = rows;
            EgvFiles.DataBind();
        }
        /// <summary>
        ///     绑定模型模版列表 翻页事件
        /// </summary>
        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index must be set before rebinding, because InitializeModelTemplateList
            // reads it to choose the row range.
            Pager.CurrentPageIndex = e.NewPageIndex;
            InitializeModelTemplateList();
        }

        protected void TBtnBacthCreate_Click(object sender, EventArgs e)
        {
            // This holds the grid rows checked by the user; it is split on commas below.
            StringBuilder chkBoxList = EgvFiles.SelectList;
            var lst = new StringBuilder();
            foreach (ListItem item in LstModels.Items)
            {
                int cardId;
                // Only selected items whose value parses as an integer are collected, and the
                // result is later split on commas into model ids.
                if (item.Selected && int.TryParse(item.Value, out cardId))
                {
                    StringHelper.AppendString(lst, item.Value);
                }
            }
            if (lst.Length <= 0)
            {
                WriteErrMsg("<li>请先选择要批量设置的模型！</li>");
            }
            if (chkBoxList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要生成的模板项目！</li>");
                return;
            }

            // Generation runs only when the selection string contains a comma after its first
            // character; otherwise no templates are generated and no message is written.
            if (chkBoxList.ToString().IndexOf(",", StringComparison.Ordinal) > 0)
            {
                var strreturn = new StringBuilder();
                string[] files = chkBoxList.ToString().Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
                string[] arraylst = lst.ToString().Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
                // Each file is generated once for every selected model, so 2 files and 3 models
                // give 6 CreateIncludeModel calls and 6 result lines.
                foreach (string file in files)
                {
                    foreach (string arrym in arraylst)
                    {
                        // The cached model supplies ModelName, which is used for the result text
                        // and for the edit link's folder and file prefix.
                        ModelInfo modelinfo = ModelManager.GetCacheModelById(Convert.ToInt32(arrym));
                        ModelManager.CreateIncludeModel(Convert.ToInt32(arrym), file);

                        strreturn.Append("<li>");
                        strreturn.Append("生成<font style='color:red'>" + modelinfo.ModelName + "_" + file + "</font>成功！");
                        strreturn.Append("<a href=\"Template.aspx?Action=Modify&Dir=" + Server.UrlEncode("/") +
                                         modelinfo.ModelName + Server.UrlEncode("/") + modelinfo.ModelName + "_" +
                                         Server.UrlEncode(file) + "\"><font style='color:blue'>编辑该模板</font></a>");
                        strreturn.Append("</li>");
                    }
                }
                // All result lines are written in one success message that returns to
                // ModelTemplateCreate.aspx.
                WriteSuccessMsg(strreturn.ToString(), "ModelTemplateCreate.aspx");
            }
        }

        protected void LBtnBacthCreate_Click(object sender, EventArgs e)
        {
            var lst = new StringBuilder();
            foreach (ListItem item in LstModels.Items)
            {
                int cardId;
                if (item.Selected && int.TryParse(item.Value, out cardId))
                {
                    StringHelper.AppendString(lst, item.Value);
                }
            }
            if (lst.Length <= 0)
            {
                WriteErrMsg("<li>请先选择要批量设置的模型！</li>");
            }
            // Empty entries are dropped, so a leading or trailing comma adds no model id.
            string[] array = lst.ToString().Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);

            var strreturn = new StringBuilder();

            foreach (string s in array)
            {
                ModelInfo modelinfo = ModelManager.GetCacheModelById(Convert.ToInt32(s));
                ModelManager.CreateIncludeField(Convert.ToInt32(s));
                // Product models get a label named with the extra "_商品_内容页" suffix, and other
                // models use "_内容页". The link points to that label in Label.aspx.
                if (modelinfo.ModelType == ModelType.Product)
                {
                    strreturn.Append("<li>刷新<font style='color:red'>" + modelinfo.ModelName + "_商品_内容页</font>成功！<a href=\"Label.aspx?name=" +
                                     Server.UrlEncode(modelinfo.ModelName + "_商品_内容页") +
                                     "\"><font style='color:blue'>编辑该标签</font></a></li>");
                }
                else
                {
                    strreturn.Append("<li>刷新<font style='color:red'>" + modelinfo.ModelName + "_内容页</font>成功！<a href=\"Label.aspx?name=" +
                                     Server.UrlEncode(modelinfo.ModelName + "_内容页") +
                                     "\"><font style='color:blue'>编辑该标签</font></a></li>");
                }
            }
            WriteSuccessMsg(strreturn.ToString(), "ModelTemplateCreate.aspx");
        }
    }
}
