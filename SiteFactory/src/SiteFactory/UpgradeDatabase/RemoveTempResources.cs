/*
 * Performs a closing step instead of a table copy. Upgrade logs a start line, sets ItemID to
 * GeneralID in every PE_CommonModel row whose TableName is not 'PE_U_Product', logs the end of the
 * database upgrade and returns true. It does not call the base Upgrade. The empty count and select
 * texts, the zero NumberToUpgrade and the empty InsertRecord only fill the abstract members.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    public class RemoveTempResources : AbstractTable
    {
        #region AbstractTable 成员

        public override string NewTableName
        {
            get { return "清除临时资源"; }
        }

        protected override string CountCommandText
        {
            get { return ""; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***清除临时资源....\r\n")));
            RemoveItemId();

            LogMessage.Append((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /*******************************************升级数据库结束*****************************************/\r\n"));
            return true;
        }

        public override int NumberToUpgrade
        {
            get { return 0; }
        }
        #endregion

        #region 功能

        protected void RemoveItemId()
        {
            ConnTarget.Open();
            System.Data.Common.DbCommand cmdTarget1 = ConnTarget.CreateCommand();
            // Rows with TableName 'PE_U_Product' keep the ItemID they already have; every other
            // row gets an ItemID equal to its own GeneralID.
            cmdTarget1.CommandText = "UPDATE PE_CommonModel SET ItemID=GeneralID Where TableName<>'PE_U_Product'";
            cmdTarget1.ExecuteNonQuery();
            ConnTarget.Close();
        }
        #endregion

        #region abstractTable
        protected override string SelectCommandText
        {
            get { return ""; }
        }

        protected override void InsertRecord(System.Data.Common.DbCommand cmdTarget, NullableDataReader rdrSource)
        {
             
        }
        #endregion


    }
}
