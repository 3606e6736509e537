/*
 * Admin page that builds per-model template files and field labels from shared HTML templates.
 * Page_Load resolves the template folder into currentDirectory, then on first load fills a paged
 * grid of its .htm* files and a list box of custom content models. The batch-create handler pairs
 * every selected file name from the grid with every selected model id and calls ModelManager once
 * per pair. The field-label handler calls ModelManager once per selected model and ignores the
 * grid. Both handlers report each result with an edit link. Paging reads currentDirectory, which
 * Page_Load sets on every request before any event handler runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;


namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    /// <summary>
    /// 后台——生成模版管理
    /// </summary>   
    public partial class CreateModelTemplateManagess : AdminPage
    {
        /// <summary>
        /// Physical path of the shared template folder. It is rebuilt by Page_Load on each request
        /// rather than kept in view state, so every file listing relies on that reload.
        /// </summary>
        protected string currentDirectory;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ListBox LstModels;
        protected ExtendedGridView EgvFiles;
        protected AspNetPager Pager;
        protected Button TBtnBacthCreate;
        protected Button LBtnBacthCreate;

        #region Page_Load页面载入

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty("/CommonTemplate"))
            {
                // Only the trailing separator literal passes through the Replace calls, so the
                // result is the application path followed by "/CommonTemplate\".
                currentDirectory = Request.PhysicalApplicationPath + "/CommonTemplate" + "/".Replace("/", "\\").Replace("\\\\", "\\");
                if (!Page.IsPostBack)
                {

                    DirectoryInfo dir = new DirectoryInfo(currentDirectory);
                    if (dir.Exists)
                    {
                        // The grid is filled here only on first load and only when the folder
                        // exists; later listings come from page changes.
                        InitializeModelTemplateList();
                    }

                }
            }
            // This is called on every request so the script block gets registered each time; the
            // method itself loads list items only on first load.
            InitializeModelList();
        }
        #endregion

        #region InitializeModelList初始化模型列表========================
        private void InitializeModelList()
        {
            if (!Page.IsPostBack)
            {
                IList<ModelInfo> models = ModelManager.GetModelList(ModelType.ContentModel, ModelShowType.Admin);
                // The placeholder is added disabled with value 0. If models exist but all have ids
                // of 101 or below, the list stays empty and gets no placeholder.
                if (models.Count < 1)
                {
                    LstModels.Items.Add(new ListItem("没有自定义模型，请先添加模型", "0", false));
                }
                else
                {
                    foreach (ModelInfo model in models)
                    {
                        //跳过系统模型
                        if (model.ModelId > 101)
                        {
                            LstModels.Items.Add(new ListItem(model.ModelName, model.ModelId.ToString()));
                        }
                    }
                }
            }

            // This sits outside the postback check because a client script block must be
            // registered on each render to appear in the output. The two functions select or clear
            // every option of the list box, found by its ClientID.
            var sb = new StringBuilder();
            sb.Append("<script type=\"text/javascript\">");
            sb.Append("function SelectAll(){");
            sb.Append("for(var i=0;i<document.getElementById('");
            sb.Append(LstModels.ClientID);
            sb.Append("').length;i++){");
            sb.Append("document.getElementById('");
            sb.Append(LstModels.ClientID);
            sb.Append("').options[i].selected=true;}}");
            sb.Append("function UnSelectAll(){");
            sb.Append("for(var i=0;i<document.getElementById('");
            sb.Append(LstModels.ClientID);
            sb.Append("').length;i++){");
            sb.Append("document.getElementById('");
            sb.Append(LstModels.ClientID);
            sb.Append("').options[i].selected=false;}}");
            sb.Append("</script>");
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "Select", sb.ToString());


        }
        #endregion InitializeModelList初始化模型列表======================


        #region InitializeModelTemplateList

        protected void InitializeModelTemplateList()
        {


            DataTable fileTable = FileSystemObject.SearchFiles(currentDirectory, "*.htm*");
            DataView fileDataView = fileTable.DefaultView;
            // RecordCount takes the full file count so the pager shows every page, even though
            // only one page of rows is bound.
            Pager.RecordCount = fileDataView.Count;

            // CurrentPageIndex is 1-based. With a page size of 10, page 3 covers rows 20 to 29,
            // and the bound check drops indices past the end, so with 25 files that page holds
            // rows 20 to 24.
            int start = (Pager.CurrentPageIndex - 1) * Pager.PageSize;
            int end = start + Pager.PageSize;
            var newDataSource = new List<DataRowView>();
            for (int i = start; i < end; i++)
            {
                if (i < fileDataView.Count)
                {
                    newDataSource.Add(fileDataView[i]);
                }
            }
            EgvFiles.DataSource = newDataSource;
            EgvFiles.DataBind();
        }
        #endregion

        #region pager_PageChanged页码改变
        /// <summary>
        /// 页码改变
        /// </summary>
        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The index must be set before rebinding, because the slice of rows is computed from
            // it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            InitializeModelTemplateList();
        }
        #endregion









        #region TBtnBacthCreate_Click生成批量设置模型模板

        protected void TBtnBacthCreate_Click(object sender, EventArgs e)
        {
            // Holds the names of the files selected in the grid, comma-separated as the later
            // split expects.
            StringBuilder templete = EgvFiles.SelectList;
            var sbSelectModelIds = new StringBuilder();
            int modelId;
            foreach (ListItem li in LstModels.Items)
            {
                // Only items that are selected and whose value parses as an integer are appended
                // to the comma-separated id string.
                if (li.Selected && int.TryParse(li.Value, out modelId))
                {
                    StringHelper.AppendString(sbSelectModelIds, li.Value);
                }
            }
            if (sbSelectModelIds.Length <= 0)
            {
                WriteErrMsg("<li>请先选择要批量设置的模型！</li>");
            }
            if (templete.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要生成的模板项目！</li>");
            }
            else
            {
                ModelInfo model;
                //一个或多个
                if (templete.Length > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    var arrTemplete = templete.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    var arrModelIds = sbSelectModelIds.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Each file is generated once per selected model. For example, two files and
                    // three models give six CreateIncludeModel calls and six result lines.
                    foreach (string fileName in arrTemplete)
                    {
                        foreach (string modelid in arrModelIds)
                        {
                            model = ModelManager.GetCacheModelById(Convert.ToInt32(modelid));
                            ModelManager.CreateIncludeModel(Convert.ToInt32(modelid), fileName);
                            sb.Append("<li>");
                            sb.Append("生成<font style='color:red'>" + model.ModelName + "_" + fileName + "</font>成功！");
                            // The Dir parameter points at ModelName/ModelName_fileName under the
                            // template root. For model News and file index.htm it reads
                            // Dir=%2fNews%2fNews_index.htm.
                            sb.Append("<a href=\"Template.aspx?Action=Modify&Dir=" + Server.UrlEncode("/") + model.ModelName + Server.UrlEncode("/") + model.ModelName + "_" + Server.UrlEncode(fileName) + "\"><font style='color:blue'>编辑该模板</font></a>");
                            sb.Append("</li>");
                        }
                    }
                    // All result lines are shown together in one message, with a return link to
                    // this page.
                    WriteSuccessMsg(sb.ToString(), "ModelTemplateCreate.aspx");
                }
            }
        }
        #endregion TBtnBacthCreate_Click生成批量设置模型标签

        #region LBtnBacthSetModel_Click批量刷新字段标签
        /// <summary>
        /// Regenerates field labels for each selected model, using the same id collection as batch
        /// creation but not the grid selection.
        /// </summary>
        protected void LBtnBacthCreate_Click(object sender, EventArgs e)
        {
            var sbSelectModelIds = new StringBuilder();
            int modelId;
            foreach (ListItem li in LstModels.Items)
            {
                if (li.Selected && int.TryParse(li.Value, out modelId))
                {
                    StringHelper.AppendString(sbSelectModelIds, li.Value);
                }
            }
            if (sbSelectModelIds.Length <= 0)
            {
                WriteErrMsg("<li>请先选择要批量设置的模型！</li>");
            }
            string[] arrModelIds = sbSelectModelIds.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (string modelid in arrModelIds)
            {
                ModelInfo model = ModelManager.GetCacheModelById(Convert.ToInt32(modelid));
                ModelManager.CreateIncludeField(Convert.ToInt32(modelid));
                // Each line links to the model's content-page label, whose name is the model name,
                // an underscore and the URL-encoded content-page suffix.
                sb.Append("<li>刷新<font style='color:red'>" + model.ModelName + "_内容页</font>成功！<a href=\"Label.aspx?name=" + model.ModelName + "_" + Server.UrlEncode("内容页") + "\"><font style='color:blue'>编辑该标签</font></a></li>");
            }
            WriteSuccessMsg(sb.ToString(), "ModelTemplateCreate.aspx");


        }
        #endregion LBtnBacthSetModel_Click批量刷新字段标签



    }
}
