/*
 * Checks content rules in-process against the shared database: hiding a field of model 1 from
 * forms, turning content rows into typed parameters and insert SQL, member ownership on updates,
 * and node binding and navigation. The tests that change data undo their changes. The disabled
 * field is re-enabled in a finally block and the added item is deleted, so other tests in the
 * collection keep the seeded state.
 */
using System;
using System.Data;
using System.Linq;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using Query = DradeZo.SiteFactory.SqlServerDal.Contents.Query;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The rules under the contents pages, through Bll.Contents and Bll.CommonModel on the seeded article model and node.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class ContentsRulesTests
    {
        [Fact]
        public void ADisabledFieldLeavesTheFormButStaysInTheModel()
        {
            Assert.True(Field.SetDisabled("Keyword", 1, true));
            try
            {
                // Asking for the fields without disabled ones drops Keyword, while the
                // one-argument overload still lists it.
                Assert.DoesNotContain("Keyword", Field.GetFieldList(1, false).Select(f => f.FieldName));
                Assert.Contains("Keyword", Field.GetFieldList(1).Select(f => f.FieldName));
                // The remaining form fields keep the model's order.
                Assert.Equal(new[] { "Title", "Author", "CopyFrom", "Content", "UpdateTime", "Status" }, Field.GetFieldList(1, false).Select(f => f.FieldName));
            }
            finally
            {
                // Re-enabling Keyword in finally keeps it visible to later tests even when an
                // assertion above fails.
                Field.SetDisabled("Keyword", 1, false);
            }
            // SetDisabled returns false for a name the model does not have.
            Assert.False(Field.SetDisabled("NoSuchField", 1, true));
        }

        [Fact]
        public void ContentDataBecomesTypedParameters_EmptyNumbersAndDatesAreNull()
        {
            DataTable contentData = ModelUtility.CreateContentData();
            // A row holds the field name, value, type name and field level. Hits here has an empty
            // value.
            contentData.Rows.Add("Hits", "", FieldType.Number.ToString(), 0);
            contentData.Rows.Add("UpdateTime", "2020-05-06 07:08:09", FieldType.DateTime.ToString(), 0);
            contentData.Rows.Add("Content", "正文", FieldType.Content.ToString(), 1);
            Parameters parameters = Query.GetParameters(contentData, "");
            // The empty Number becomes DBNull, and the DateTime string is parsed into a DateTime
            // value.
            Assert.Equal(DBNull.Value, parameters.Entries[0].Value);
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), parameters.Entries[1].Value);
            // Only rows that match the filter FieldLevel = 1 enter the insert, here Content alone,
            // with a parameter named after the field.
            Assert.Equal("INSERT INTO [PE_U_Article] ([Content]) VALUES (@Content)", Query.GetInsertTableSql("PE_U_Article", contentData, "FieldLevel = 1"));
        }

        [Fact]
        public void AMemberUpdatesOnlyTheirOwnContent()
        {
            DataTable contentData = ModelUtility.CreateContentData();
            contentData.Rows.Add("Title", "规则", FieldType.SingleLine.ToString(), 0);
            contentData.Rows.Add("Inputer", "carol", FieldType.Internal.ToString(), 0);
            contentData.Rows.Add("NodeId", "1", FieldType.NodeType.ToString(), 0);
            Assert.True(ContentManage.Add(1, contentData));
            // Add writes the new id back into the content table's GeneralId row, and it is read
            // from there.
            int generalId = Convert.ToInt32(contentData.Select("FieldName = 'GeneralId'")[0]["FieldValue"]);

            contentData.Select("FieldName = 'Inputer'")[0]["FieldValue"] = "dave";
            contentData.Select("FieldName = 'Title'")[0]["FieldValue"] = "别人改的";
            // With Inputer changed to another member, UpdateByUser refuses and the stored title
            // keeps its first value.
            Assert.False(ContentManage.UpdateByUser(generalId, contentData));
            Assert.Equal("规则", ContentManage.GetCommonModelInfoById(generalId).Title);
            Assert.True(ContentManage.Delete(generalId.ToString()));
            // After Delete, the lookup returns an info whose IsNull is true instead of a null
            // reference.
            Assert.True(ContentManage.GetCommonModelInfoById(generalId).IsNull);
        }

        [Fact]
        public void ANodeTakesOnlyTheModelsBoundToIt()
        {
            Assert.False(ModelManager.CheckBindingModel(1, 1));
            Assert.True(ModelManager.CheckBindingModel(1, 99));
            Assert.Equal("根节点 >> 新闻中心", Nodes.ShowNodeNavigation(1));
            // An unknown node gives an empty navigation string and the workflow id -1.
            Assert.Equal("", Nodes.ShowNodeNavigation(99));
            Assert.Equal(-1, Nodes.GetNodeWorkFlowId(99));
        }
    }
}
