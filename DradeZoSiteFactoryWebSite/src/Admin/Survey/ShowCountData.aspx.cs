/*
 * Shows the stored answers of one survey in a grid, with one column per question. Page_Load reads
 * the survey id and name from the request and, on the first request only, adds a BoundField for
 * each question. It also sorts question positions into an option list and a text list, which it
 * keeps in ViewState along with the field list. EgvSurvey_RowDataBound reads those lists back for
 * each data row and rewrites cells: option numbers become option text, booleans become yes or no
 * text, and free text is shortened with the full value kept as a tooltip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Survey
{
    public class ShowCountData4 : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        /// <summary>
        /// Survey id from the SurveyID request value; it selects the questions that become columns.
        /// </summary>
        protected int m_SurveyId;
        /// <summary>
        /// Survey name from the request, URL-encoded.
        /// </summary>
        protected string m_SurveyName;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvSurvey;
        protected ObjectDataSource OdsSurveryRecord;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_SurveyId = RequestInt32("SurveyID");
            string _SurveyName = RequestString("SurveyName");
            m_SurveyName = Server.UrlEncode(_SurveyName);

            //填充字段列头
            if (!IsPostBack)
            {
                // Position i in this list is the question's column position, which is why the
                // index lists below store i.
                IList<DradeZo.SiteFactory.Model.Survey.SurveyFieldInfo> fieldList = DradeZo.SiteFactory.Bll.Survey.SurveyField.GetFieldList(m_SurveyId);
                // Kept in ViewState so RowDataBound can read question types and option settings
                // for every row.
                ViewState["FieldInfoList"] = fieldList;
                List<int> optionIndexList = new List<int>();
                List<int> textList = new List<int>();
                for (int i = 0; i < fieldList.Count; i++)
                {
                    BoundField filed = new BoundField();
                    // Binds to "Q" plus the question id, for example question 12 binds column Q12;
                    // RowDataBound builds the same name to read each row.
                    filed.DataField = "Q" + fieldList[i].QuestionId.ToString();
                    filed.HeaderText = fieldList[i].QuestionContent;
                    filed.HeaderStyle.Wrap = false;
                    // Encoding is off so RowDataBound can join options with <br />; text answers
                    // are encoded there instead.
                    filed.HtmlEncode = false;
                    // Types 0 and 1 go to textList, and types 2, 3, 4, 5 and 7 go to
                    // optionIndexList; type 6 and unknown types are in neither list, so their
                    // cells keep the bound value.
                    switch (fieldList[i].QuestionType)
                    {
                        case 0://单行文本框
                        case 1://多行文本框
                            filed.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
                            textList.Add(i);
                            break;
                        case 2://单选按钮
                        case 4://下拉菜单
                        case 7://布尔（真/假）
                            optionIndexList.Add(i);//记录选项序号
                            break;
                        case 3://多选按钮
                        case 5://列表框
                            filed.ItemStyle.HorizontalAlign = HorizontalAlign.Left;
                            optionIndexList.Add(i);//记录选项序号
                            break;
                        case 6://日期时间
                            filed.DataFormatString = "{0:yyyy-MM-dd HH:mm:ss}";
                            break;
                    }
                    EgvSurvey.Columns.Add(filed);
                }
                ViewState["OptionIndexList"] = optionIndexList;
                ViewState["TextList"] = textList;
            }
        }

        protected void EgvSurvey_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                IList<DradeZo.SiteFactory.Model.Survey.SurveyFieldInfo> fieldList = (IList<DradeZo.SiteFactory.Model.Survey.SurveyFieldInfo>)ViewState["FieldInfoList"];
                List<int> optionIndexList = (List<int>)ViewState["OptionIndexList"];
                List<int> textList = (List<int>)ViewState["TextList"];
                System.Data.DataRowView rdv = (System.Data.DataRowView)e.Row.DataItem;

                //转换选项数据列表
                foreach (int item in optionIndexList)
                {
                    DradeZo.SiteFactory.Model.Survey.SurveyFieldInfo fieldInfo = fieldList[item];
                    string bindField = "Q" + fieldInfo.QuestionId.ToString();
                    // The stored answer is an option number, or a comma-separated list of numbers.
                    string optionIndex = rdv[bindField].ToString();
                    string strTrans = string.Empty;
                    if (!string.IsNullOrEmpty(optionIndex))
                    {
                        switch (fieldInfo.QuestionType)
                        {
                            case 2://单选按钮
                                // The number indexes the field's Settings, so "2" shows
                                // Settings[2].
                                strTrans = fieldInfo.Settings[DradeZo.Framework.Common.DataConverter.CLng(optionIndex)];
                                break;
                            case 3://多选按钮
                            case 4://下拉菜单
                            case 5://列表框
                                // For example, "0,2" becomes Settings[0] + "<br />" + Settings[2];
                                // empty pieces from stray commas are dropped.
                                string[] selectedOptionIndex = optionIndex.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < selectedOptionIndex.Length; i++)
                                {
                                    strTrans += fieldInfo.Settings[DradeZo.Framework.Common.DataConverter.CLng(selectedOptionIndex[i])];
                                    if (i != selectedOptionIndex.Length - 1)
                                    {
                                        strTrans += "<br />";
                                    }
                                }
                                break;
                            case 7://布尔（真/假）
                                // Only "1" shows 是; any other non-empty value shows 否.
                                strTrans = optionIndex == "1" ? "是" : "否";
                                break;
                        }
                    }
                    // Field i lands in cell i + 3 because three cells precede the question
                    // columns; an empty answer leaves the cell blank.
                    e.Row.Cells[item + 3].Text = strTrans;
                }

                //截取文本列表数据              
                foreach (int item in textList)
                {
                    DradeZo.SiteFactory.Model.Survey.SurveyFieldInfo fieldInfo = fieldList[item];
                    string bindField = "Q" + fieldInfo.QuestionId.ToString();
                    string drvText = rdv[bindField].ToString();
                    // The tooltip keeps the full answer, while the cell shows the text cut by
                    // SubString with limit 30 and suffix "...", then HTML-encoded.
                    e.Row.Cells[item + 3].ToolTip = drvText;
                    e.Row.Cells[item + 3].Text = Server.HtmlEncode(DradeZo.Framework.Common.StringHelper.SubString(drvText, 30, "..."));
                }
            }
        }
    }
}
