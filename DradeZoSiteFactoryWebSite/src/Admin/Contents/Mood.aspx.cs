/*
 * Edits one mood-index scheme: a name, two flags and an ordered list of options, each an option
 * text plus an icon file name from ~/Images/MoodIcon/. The working option list and the next option
 * id live in ViewState across postbacks, read through OptionList and MaxId and written back after
 * each change. Page_Load copies them into _optionList and _id before any grid or button handler
 * runs. Add, Updata and Delete change that list and rebind GdvOption, while BtnSaveClick joins it
 * through GetOptionDetails into one string and passes it to MoodSchemeManage.Add or Update
 * according to the Action query value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public class Mood : AdminPage
    {
        /// <summary>
        /// Action query value; "Modify" and "Add", compared without case, select the edit and
        /// create paths.
        /// </summary>
        private string _action;
        /// <summary>
        /// Copy of MaxId taken at load; Add bases the new option id on it.
        /// </summary>
        private int _id;
        private string _moodId;
        private IList<OptionInfo> _optionList;//存储选项信息
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected Label LblTitle;
        protected CheckBox ChkMoodStatus;
        protected CheckBox ChkIsOnlyMember;
        protected TextBox TxtMoodSchemeName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator NReq;
        protected UpdatePanel UpdatePanel1;
        protected ExtendedGridView GdvOption;
        protected TextBox TxtOption;
        protected TextBox TxtIcon;
        protected Image ImgItemIcon;
        protected DropDownList DrpIcon;
        protected OneClickButton BtnAddMoodScheme;
        protected Button BtnSave;
        protected Button BtnCancelAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // These copies are refreshed on every request, postbacks included, because grid and
            // button handlers run after Page_Load and work only on the fields.
            _id = MaxId;
            _optionList = OptionList;
            _action = RequestString("Action");
            _moodId = RequestString("MoodID");
            if (!Page.IsPostBack)
            {
                // On the first request in Modify mode the stored scheme is loaded and its option
                // string unpacked; for example "A|a.gif$$$B|b.gif" gives options (0, A, a.gif) and
                // (1, B, b.gif) and sets MaxId to 2.
                if (string.Compare(_action, "Modify", true) == 0)
                {
                    BtnSave.Text = "修改";
                    LblTitle.Text = "心情指数方案修改";
                    if (string.IsNullOrEmpty(_moodId))
                    {
                        ResponseRedirect("Mood.aspx");
                    }
                    var modScheme = MoodSchemeManage.GetMoodSchemeByMoodId(DataConverter.CLng(_moodId));
                    var options = modScheme.MoodOption.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var option in options)
                    {
                        var items = option.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        // An entry that does not split into exactly one text and one icon is
                        // skipped, so an entry with an empty part or an extra "|" is dropped.
                        if (items.Length == 2)
                        {
                            _optionList.Add(new OptionInfo(_optionList.Count, items[0], items[1]));
                        }
                    }
                    // New options get MaxId + 1, so after loading ids 0 to n-1 the next added
                    // option gets n+1 and cannot collide with a loaded one.
                    MaxId = _optionList.Count;
                    TxtMoodSchemeName.Text = modScheme.MoodName;
                    ChkMoodStatus.Checked = modScheme.MoodStatus;
                    ChkIsOnlyMember.Checked = modScheme.IsOnlyMember;
                }

                #region 绑定图标清单
                // Fills the icon drop-down once, on the first request, with a placeholder whose
                // value is "chooseAnIcon" followed by one item per file in the icon folder; later
                // postbacks rely on the items being kept in the control's view state.
                var dtPath = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("~/Images/MoodIcon/"), FsoMethod.File);
                DrpIcon.Items.Add(new ListItem("请选择……", "chooseAnIcon"));
                foreach (DataRow dr in dtPath.Rows)
                {
                    DrpIcon.Items.Add(new ListItem(dr["name"].ToString(), dr["name"].ToString()));
                }
                // Client-side onchange hooks copy the chosen file name into TxtIcon and refresh
                // the ImgItemIcon preview, and editing TxtIcon also refreshes the preview;
                // ClientID is used because the rendered ids differ from the server ids.
                DrpIcon.Attributes.Add("onchange", "ChangeTxtItemIcon(this,'" + TxtIcon.ClientID + "');ChangeImgItemIcon(this,'" + ImgItemIcon.ClientID + "')");
                TxtIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this,'" + ImgItemIcon.ClientID + "');");
                #endregion
                // Writes the list to ViewState even when it is empty, so the direct ViewState read
                // on the next line finds it.
                OptionList = _optionList;
                GdvOption.DataSource = ViewState["OptionList"];
                GdvOption.DataBind();
            }
            // Handlers are attached on every request because wiring made in code is not kept
            // between postbacks; attaching them in Load is early enough because postback events
            // are raised after Load.
            GdvOption.RowEditing += GdvOptionRowEditing;
            GdvOption.RowUpdating += GdvOptionRowUpdating;
            GdvOption.RowDeleting += GdvOptionDeleting;
            GdvOption.RowDataBound += GdvOptionRowDataBound;
            GdvOption.RowCancelingEdit += GdvOptionRowCancelingEdit;
            BtnCancelAdd.Click += BtnCancelAddClick;
            BtnSave.Click += BtnSaveClick;
            ScriptManager1.AsyncPostBackError += ScriptManager1_AsyncPostBackError;
        }

        /// <summary>
        /// 保存心情指数方案
        /// </summary>
        protected void BtnSaveClick(object sender, EventArgs e)
        {
            // Rereads the stored list so the count check and GetOptionDetails below see the latest
            // edits.
            _optionList = OptionList;

            if (_optionList.Count < 2)
            {
                WriteErrMsg("至少需要两个心情指数选项！");
            }
            var modInfo = new MoodSchemeInfo();
            modInfo.MoodId = DataConverter.CLng(_moodId);
            modInfo.MoodName = TxtMoodSchemeName.Text;
            // GetOptionDetails reads _optionList, so that field must already hold the current list
            // at this point.
            modInfo.MoodOption = GetOptionDetails();
            modInfo.MoodStatus = ChkMoodStatus.Checked;
            modInfo.IsOnlyMember = ChkIsOnlyMember.Checked;

            // Neither branch runs when Action is missing or has any other value, so nothing is
            // saved in that case.
            if (string.Compare(_action, "Modify", true) == 0)
            {
                if (MoodSchemeManage.Update(modInfo))
                {
                    WriteSuccessMsg("修改心情指数方案成功！", "MoodManage.aspx");
                }
                else
                {
                    WriteErrMsg("修改心情指数方案失败！", "MoodManage.aspx");
                }
            }
            else if (string.Compare(_action, "Add", true) == 0)
            {
                if (MoodSchemeManage.Add(modInfo))
                {
                    WriteSuccessMsg("添加心情指数方案成功！", "MoodManage.aspx");
                }
                else
                {
                    WriteErrMsg("添加心情指数方案失败！", "MoodManage.aspx");
                }
            }
        }

        /// <summary>
        /// 获取选项的拼接字符串
        /// </summary>
        protected string GetOptionDetails()
        {
            // Builds "text|icon" pairs joined by "$$$", the format Page_Load splits on; options
            // (A, a.gif) and (B, b.gif) give "A|a.gif$$$B|b.gif", and an empty list gives an empty
            // string. The round trip holds only while texts and icons contain neither separator.
            var details = new StringBuilder();
            foreach (var optionInfo in _optionList)
            {
                if (details.Length == 0)
                {
                    details.Append(optionInfo.Option + "|" + optionInfo.Icon);
                }
                else
                {
                    details.Append("$$$" + optionInfo.Option + "|" + optionInfo.Icon);
                }
            }
            return details.ToString();
        }

        /// <summary>
        /// 取消添加方案并返回
        /// </summary>
        protected void BtnCancelAddClick(object sender, EventArgs e)
        {
            ResponseRedirect("MoodManage.aspx");
        }

        /// <summary>
        /// 增加选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAddOptionClick(object sender, EventArgs e)
        {
            // The 20-option cap is checked before the content; both checks throw plain exceptions,
            // and if the click runs as an async postback their messages reach the client through
            // ScriptManager1_AsyncPostBackError.
            if (_optionList.Count >= 20)
            {
                throw new Exception("选项数量不能超过20个！");
            }
            CheckOptionValidity(TxtOption.Text, TxtIcon.Text);
            Add();

            //清除原有内容
            TxtOption.Text = string.Empty;
            // The inputs are cleared only when no exception was thrown, so rejected input stays in
            // the boxes.
            TxtIcon.Text = string.Empty;

        }

        /// <summary>
        /// Sets the error text sent to the client to the thrown exception's message, so messages
        /// raised by the validation and limit checks are shown as written.
        /// </summary>
        void ScriptManager1_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            ScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message;
        }
        #region 增、删、改心情指数选项
        #region 点击GridView的操作按钮
        /// <summary>
        /// 删除
        /// </summary>
        protected void GdvOptionDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is read as the option id; Delete matches on id, not row position,
            // so earlier deletions do not change which option a key refers to.
            Delete(DataConverter.CLng(GdvOption.DataKeys[e.RowIndex].Value.ToString()));
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        protected void GdvOptionRowCancelingEdit(object sender,
            GridViewCancelEditEventArgs e)
        {
            // Leaving edit mode needs a rebind from the stored list so the row renders read-only
            // again.
            GdvOption.EditIndex = -1;
            BindData();
        }

        /// <summary>
        /// 修改内容
        /// </summary>
        protected void GdvOptionRowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Reads the edited values from the row's template text boxes; Updata validates them
            // and throws before changing anything if either one is blank.
            var id = GdvOption.DataKeys[e.RowIndex].Value.ToString().Trim();
            var txtOption = GdvOption.Rows[e.RowIndex].FindControl("TxtOptionEdit") as TextBox;
            var txtIcon = GdvOption.Rows[e.RowIndex].FindControl("TxtIconEdit") as TextBox;

            Updata(DataConverter.CLng(id), txtOption.Text.Trim(), txtIcon.Text.Trim());
            // Updata already rebinds, but a second rebind after clearing EditIndex is needed to
            // render the row out of edit mode.
            GdvOption.EditIndex = -1;
            BindData();
        }

        /// <summary>
        /// 更改成编辑状态
        /// </summary>
        protected void GdvOptionRowEditing(object sender, GridViewEditEventArgs e)
        {
            GdvOption.EditIndex = e.NewEditIndex;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void GdvOptionRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // RowState is a set of flags, so masking also matches an edit row that is alternating
            // as well, which a plain equality test would miss.
            if ((e.Row.RowState & DataControlRowState.Edit) == DataControlRowState.Edit)
            {
                var txtOption = e.Row.FindControl("TxtOptionEdit") as TextBox;
                var addIcon = e.Row.FindControl("DrpIconEdit") as DropDownList;
                var txtIcon = e.Row.FindControl("TxtIconEdit") as TextBox;
                var imgIcon = e.Row.FindControl("ImgItemIconEdit") as Image;


                // The edit fields are filled only when all four template controls are found in the
                // row.
                if (addIcon != null && txtIcon != null && txtOption != null && imgIcon != null)
                {
                    txtIcon.Text = ((OptionInfo)e.Row.DataItem).Icon;
                    txtOption.Text = ((OptionInfo)e.Row.DataItem).Option;
                    //绑定图标清单
                    #region 绑定图标清单
                    var dtPath = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("~/Images/MoodIcon/"), FsoMethod.File);
                    // The edit row's drop-down is rebuilt on every bind, so it gets the same
                    // placeholder and file list as DrpIcon each time.
                    addIcon.Items.Add(new ListItem("请选择……", "chooseAnIcon"));
                    foreach (DataRow dr in dtPath.Rows)
                    {
                        addIcon.Items.Add(new ListItem(dr["name"].ToString(), dr["name"].ToString()));
                    }
                    imgIcon.ImageUrl = "~/Images/MoodIcon/" + txtIcon.Text;
                    // Preselects the stored icon only when a file of that name is in the list;
                    // otherwise the placeholder stays selected while the text box keeps the stored
                    // name.
                    if (addIcon.Items.FindByValue(txtIcon.Text) != null) addIcon.SelectedValue = txtIcon.Text;
                    addIcon.Attributes.Add("onchange", "ChangeTxtItemIcon(this,'" + txtIcon.ClientID + "');ChangeImgItemIcon(this,'" + imgIcon.ClientID + "')");
                    txtIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this,'" + imgIcon.ClientID + "');");
                    #endregion
                }
            }
        }
        #endregion

        /// <summary>
        /// 选项的最大Id，用于标记选项ID
        /// </summary>
        private int MaxId
        {
            get
            {
                // Returns 0 until a value has first been stored, which is the case for a new
                // scheme.
                if (ViewState["OptionMaxId"] != null)
                {
                    return (int)ViewState["OptionMaxId"];
                }
                return 0;
            }
            set { ViewState["OptionMaxId"] = value; }
        }

        /// <summary>
        /// 心情指数选项信息
        /// </summary>
        private IList<OptionInfo> OptionList
        {
            get
            {
                if (ViewState["OptionList"] != null)
                {
                    // The cast requires that the stored value is a List<OptionInfo>, so the setter
                    // must be given that type.
                    return (List<OptionInfo>)ViewState["OptionList"];
                }
                // A fresh empty list is returned but not stored, so changes to it are lost unless
                // written back through the setter.
                return new List<OptionInfo>();
            }
            set { ViewState["OptionList"] = value; }
        }
        /// <summary>
        /// 添加
        /// </summary>
        private void Add()
        {
            // Validation repeats here so that Add refuses blank input whichever caller reaches it.
            CheckOptionValidity(TxtOption.Text, TxtIcon.Text);
            // The id is _id + 1 from the MaxId read at load; for example MaxId 5 gives id 6 and
            // stores 6, so ids keep increasing even after deletions.
            _optionList.Add(new OptionInfo(_id + 1, TxtOption.Text.Trim(), TxtIcon.Text.Trim()));
            MaxId = _id + 1;
            OptionList = _optionList;
            BindData();
        }


        /// <summary>
        /// 修改
        /// </summary>
        public void Updata(int id, string option, string icon)
        {
            // Validation runs before the search, so blank input throws even when the id matches no
            // option; when no option matches, the list stays unchanged and the grid is not
            // rebound.
            CheckOptionValidity(option, icon);

            for (var i = 0; i < _optionList.Count; i++)
            {
                if (_optionList[i].Id == id)
                {
                    _optionList[i].Icon = icon;
                    _optionList[i].Option = option;
                    OptionList = _optionList;
                    BindData();
                    return;
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(int id)
        {
            // Only the first option with the id is removed, and an unknown id changes nothing.
            for (var i = 0; i < _optionList.Count; i++)
            {
                if (_optionList[i].Id == id)
                {
                    _optionList.RemoveAt(i);
                    OptionList = _optionList;
                    BindData();
                    return;
                }
            }

        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // Binds from the stored list rather than _optionList; after a setter call both refer
            // to the same data.
            GdvOption.DataSource = OptionList;
            GdvOption.DataBind();
        }
        #endregion

        #region 检验数据
        /// <summary>
        /// 检验选项是否合法
        /// </summary>
        protected void CheckOptionValidity(string option, string icon)
        {
            // The name is checked before the icon, so when both are blank the name message is
            // thrown; whitespace-only input counts as blank.
            if (string.IsNullOrEmpty(option.Trim()) || string.IsNullOrEmpty(icon.Trim()))
            {
                if (string.IsNullOrEmpty(option.Trim()))
                {
                    throw new Exception("选项名称不能为空！");
                }
                throw new Exception("选项图标不能为空！");
            }
        }
        #endregion
    }

    /// <summary>
    /// 图标信息
    /// </summary>
    [Serializable]
    public class OptionInfo
    {
        /// <summary>
        /// Id is the option's key in the page's working list and is matched by Updata and Delete.
        /// GetOptionDetails does not save it, so ids are numbered again from 0 each time a scheme
        /// is loaded; the class is marked Serializable so that OptionList can keep instances in
        /// ViewState.
        /// </summary>
        public OptionInfo(int id, string option, string icon)
        {
            Id = id;
            Icon = icon;
            Option = option;
        }
        /// <summary>
        /// 标记图标的属性
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 对应的图标
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// 图标的文本
        /// </summary>
        public string Option { get; set; }
    }
}
