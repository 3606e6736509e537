/*
 * Upgrades promotion projects from PE_PresentProject into the same-named table. Most columns carry
 * over by name, and Disabled is set to false. The comma-separated PresentID list is rewritten
 * through a product-to-present lookup table that an earlier step stored in AppDomain data under
 * "ProductRelationPresent_Key". InitRelation loads that table before the per-row conversion uses
 * it.
 */
using System;
using System.Data;
using DradeZo.Framework.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 促销方案表
    /// </summary>
    public class PresentProjectTable : SimpleTable
    {
        private DataTable m_ProductRelationPresent;

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级促销方案....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_PresentProject"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ProjectID"; }
        }

        public override string NewTableName
        {
            get { return "PE_PresentProject"; }
        }

        protected override void InitRelation()
        {
            // The entry must hold a DataTable with ProductID and PresentID columns, since
            // GetNewPresentID selects on the first and reads the second.
            m_ProductRelationPresent = AppDomain.CurrentDomain.GetData("ProductRelationPresent_Key") as DataTable;
            Relation.Add(new Relation("ProjectName", FieldType.String));
            Relation.Add(new Relation("BeginDate", FieldType.DateTime));
            Relation.Add(new Relation("EndDate", FieldType.DateTime));
            Relation.Add(new Relation("MinMoney", FieldType.Decimal));
            Relation.Add(new Relation("MaxMoney", FieldType.Decimal));
            Relation.Add(new Relation("PresentContent", FieldType.String));
            Relation.Add(new Relation("Price", FieldType.Decimal));
            Relation.Add(new Relation("PresentID", FieldType.String,
                    new ConvertField(GetNewPresentID)));
            Relation.Add(new Relation("Cash", FieldType.Decimal));
            Relation.Add(new Relation("PresentExp", FieldType.Int32));
            Relation.Add(new Relation("PresentPoint", FieldType.Int32));
            Relation.Add(new Relation("Disabled", false));
        }

        public string GetNewPresentID(NullableDataReader rdrSource)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            //逗号分割转化为数组
            string oldPresentID = rdrSource.GetString("PresentID");
            string[] presentIdValue = oldPresentID.Split(',');
            //获取新ProductId值
            foreach (string presentIdValueTemp in presentIdValue)
            {
                // Each old id is converted with CLng and matched against ProductID. Only the first
                // matching row's PresentID is used, and ids with no match are dropped.
                DataRow[] drs = m_ProductRelationPresent.Select("ProductID =" + DataConverter.CLng(presentIdValueTemp));
                if (drs.Length > 0)
                {
                    result.Append(drs[0]["PresentID"].ToString());
                    result.Append(",");
                }
            }
            // For example, old "5,9", where 5 maps to 12 and 9 has no row, builds "12," and the
            // trailing comma is trimmed to give "12".
            return result.ToString().TrimEnd(',');
        }
    }
}
