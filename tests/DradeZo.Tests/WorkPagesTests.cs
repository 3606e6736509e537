using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Work pages on the site, with the custom form 请假单 (model 9, table PE_U_Leave with its field 事由, Reason)
    /// as its fields would be set up, and the review flow 1 of the script.
    /// </summary>
    public class WorkPagesTests : IClassFixture<WorkPagesTests.Site>
    {
        readonly Site m_Site;

        public WorkPagesTests(Site site)
        {
            m_Site = site;
        }

        SiteFixture.Reply Post(string path, CookieContainer cookies, params string[] fields)
        {
            return PostOn(m_Site.Send(path, cookies).Body, path, cookies, fields);
        }

        SiteFixture.Reply PostOn(string page, string path, CookieContainer cookies, params string[] fields)
        {
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Where(m => !fields.Any(f => f.StartsWith(m.Groups[1].Value + "=")))
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(fields.Select(f => HttpUtility.UrlEncode(f.Substring(0, f.IndexOf('='))) + "=" + HttpUtility.UrlEncode(f.Substring(f.IndexOf('=') + 1))));
            return m_Site.Send(path, cookies, string.Join("&", form));
        }

        static int Count(string sql)
        {
            using (var conn = new SqlConnection("Data Source=127.0.0.1,14330;Initial Catalog=DradeZo;User ID=sa;Password=sa;Pooling=false"))
            using (var command = new SqlCommand(sql, conn))
            {
                conn.Open();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        CookieContainer Admin()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            return cookies;
        }

        /// <summary>Adds a category bound to the form 请假单 and returns its id from the tree.</summary>
        string AddCategory(CookieContainer admin, string name)
        {
            Assert.Contains("添加成功！", Post("/Admin/Work/WorkCategory.aspx?action=add&pid=0", admin, "TxtName=" + name, "TxtDescription=",
                "DropWorkFlow=1", "RepCustomFormTemplate$ctl00$ChkModel=on", "RepCustomFormTemplate$ctl00$FileCUserTemplate=",
                "RepCustomFormTemplate$ctl00$FileCAdminTemplate=", "RepCustomFormTemplate$ctl00$FileCAdminViewTemplate=", "BtnSubmit=添加").Body);
            string tree = m_Site.Send("/Admin/Work/WorkTreeXml.aspx", admin).Body;
            Match node = Regex.Match(tree, "text=\"" + name + "\"[^>]*nodeId=\"(\\d+)\" arrModelId=\"9\" arrModelName=\"请假\"");
            Assert.True(node.Success, tree);
            return node.Groups[1].Value;
        }

        string AddWork(CookieContainer admin, string categoryId, string name, string reason)
        {
            Assert.Contains("添加成功", Post("/Admin/Work/Work.aspx?action=add&workcategoryid=" + categoryId + "&customformid=9", admin,
                "TxtWorkName=" + name, "RepModel$ctl00$Field$DradeZo2007$TxtSingleLine=" + reason, "WorkStatus$RadlStatus=0", "BtnSubmit=添加").Body);
            return Regex.Match(m_Site.Send("/Admin/Work/WorkManage.aspx?cid=" + categoryId, admin).Body, "WorkView.aspx\\?WorkID=(\\d+)\">" + name + "<").Groups[1].Value;
        }

        [Fact]
        public void AWorkIsAddedUnderItsCategoryWithItsFormViewedModifiedAndDeleted()
        {
            CookieContainer admin = Admin();
            string category = AddCategory(admin, "人事");
            string work = AddWork(admin, category, "张三请假", "看病");
            Assert.NotEqual("", work);
            string view = m_Site.Send("/Admin/Work/WorkView.aspx?WorkID=" + work, admin).Body;
            Assert.Contains("value=\"看病\"", view);
            Assert.Contains("value=\"张三请假\"", view);

            string modify = "/Admin/Work/Work.aspx?Action=Modify&WorkID=" + work + "&customformid=9";
            Assert.Contains("修改成功", Post(modify, admin, "TxtWorkName=张三请假两天", "RepModel$ctl00$Field$DradeZo2007$TxtSingleLine=看牙",
                "WorkStatus$RadlStatus=99", "BtnSubmit=修改").Body);
            Assert.Contains("value=\"看牙\"", m_Site.Send("/Admin/Work/WorkView.aspx?WorkID=" + work, admin).Body);

            string list = m_Site.Send("/Admin/Work/WorkManage.aspx?cid=" + category, admin).Body;
            Assert.Contains(">张三请假两天<", list);
            Assert.Contains("LabStatusName_0\">终审通过<", list);
            string deleted = PostOn(list, "/Admin/Work/WorkManage.aspx?cid=" + category, admin, "__EVENTTARGET=EgvContent$ctl02$ContentDelete").Body;
            Assert.Contains("删除成功", deleted);
            Assert.Contains("WorkManage.aspx?cid=" + category, deleted);
            string recycle = PostOn(m_Site.Send("/Admin/Work/WorkManage.aspx?cid=" + category, admin).Body, "/Admin/Work/WorkManage.aspx?cid=" + category, admin,
                "__EVENTTARGET=LinkRecycle").Body;
            Assert.Contains(">彻底删除<", recycle);
            Assert.Contains("彻底删除成功", PostOn(recycle, "/Admin/Work/WorkManage.aspx?cid=" + category, admin, "__EVENTTARGET=EgvContent$ctl02$ContentDelete").Body);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM PE_U_Leave WHERE ID = " + work));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM PE_Work WHERE WorkID = " + work));
        }

        [Fact]
        public void DeletingACategoryPutsItsWorksInTheRecycleBin()
        {
            CookieContainer admin = Admin();
            string category = AddCategory(admin, "行政");
            AddWork(admin, category, "李四出差", "开会");
            Assert.Contains("删除类别成功！", m_Site.Send("/Admin/Work/WorkCategoryManage.aspx?action=d&id=" + category, admin).Body);
            string recycle = PostOn(m_Site.Send("/Admin/Work/WorkManage.aspx?cid=" + category, admin).Body, "/Admin/Work/WorkManage.aspx?cid=" + category, admin,
                "__EVENTTARGET=LinkRecycle").Body;
            Assert.Contains(">李四出差<", recycle);
        }

        [Fact]
        public void BothFormListsShowTheCustomForms()
        {
            CookieContainer admin = Admin();
            Assert.Contains("<td>请假单</td>", m_Site.Send("/Admin/Work/CustomFormManage.aspx", admin).Body);
            Assert.Contains("<td>请假单</td>", m_Site.Send("/Admin/Work/ModelManage.aspx", admin).Body);
        }

        [Fact]
        public void ACustomFormIsCreatedWithItsTable_ATableNameInUseIsRefused()
        {
            CookieContainer admin = Admin();
            string[] form = { "TxtModelName=报销单", "TxtTableName=Expense", "TxtItemName=报销", "TxtItemUnit=份", "TxtItemIcon=Default.gif",
                "DrpItemIcon=Default.gif", "TxtDescription=", "EBtnSubmit=保存" };
            Assert.Contains("添加自定义表单成功", Post("/Admin/Work/setcustomform.aspx", admin, form).Body);
            Assert.Contains("报销单", m_Site.Send("/Admin/CustomForm/ManageGuide.aspx", admin).Body);
            form[0] = "TxtModelName=报销单二";
            Assert.Contains("数据库中已经存在要创建的表名", Post("/Admin/Work/setcustomform.aspx", admin, form).Body);
        }

        [Fact]
        public void AFormWithWorksIsKeptWhenDeleted_AnEmptyFormIsDeleted()
        {
            CookieContainer admin = Admin();
            string work = AddWork(admin, AddCategory(admin, "后勤"), "王五请假", "搬家");
            Assert.Contains("删除的模型中包含有数据", m_Site.Send("/Admin/Work/CustomFormManage.aspx?Action=Delete&ModelID=9", admin).Body);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM PE_U_Leave WHERE ID = " + work));

            Assert.Contains("添加自定义表单成功", Post("/Admin/Work/setcustomform.aspx", admin, "TxtModelName=出差单", "TxtTableName=Trip", "TxtItemName=出差",
                "TxtItemUnit=份", "TxtItemIcon=Default.gif", "DrpItemIcon=Default.gif", "TxtDescription=", "EBtnSubmit=保存").Body);
            int empty = m_Site.Scalar("SELECT ModelID FROM PE_Model WHERE ModelName = @Value", "出差单");
            Assert.Contains("删除指定的表单成功", m_Site.Send("/Admin/Work/CustomFormManage.aspx?Action=Delete&ModelID=" + empty, admin).Body);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM PE_Model WHERE ModelID = " + empty));
        }

        public sealed class Site : SiteFixture
        {
            const string Fields = "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfFieldInfo><FieldInfo><Id>Reason</Id><FieldName>Reason</FieldName>"
                + "<FieldAlias>事由</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>255</string><string>50</string>"
                + "<string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>true</EnableNull><OrderId>1</OrderId>"
                + "<Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo></ArrayOfFieldInfo>";

            public Site()
            {
                Execute("INSERT INTO PE_Model (ModelID, ModelName, ModelType, TableName, ItemName, ItemUnit, ItemIcon, Disabled, Field) VALUES (9, N'请假单', 7, 'PE_U_Leave', N'请假', N'份', 'Default.gif', 0, @Value)", Fields);
                Execute("CREATE TABLE [PE_U_Leave] ([ID] int NOT NULL PRIMARY KEY, [Reason] nvarchar(255) NULL)");
            }
        }
    }
}
