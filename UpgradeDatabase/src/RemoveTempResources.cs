/*
 * A closing step that copies no rows: the count and select text are empty, NumberToUpgrade is 0
 * and InsertRecord does nothing. Upgrade only overwrites ItemID with GeneralID in every
 * PE_CommonModel row, then logs the end of the database upgrade.
 */
using System;
using System.Data.Common;

namespace UpgradeDatabase
{
    /// <summary>
    /// 清除临时资源
    /// </summary>
    public class RemoveTempResources : AbstractTable
    {
        /// <summary>
        /// 获得新表名
        /// </summary>
        public override string NewTableName
        {
            get
            {
                return "清除临时资源";
            }
        }
        /// <summary>
        /// 计算记录数
        /// </summary>
        protected override string CountCommandText
        {
            get
            {
                return "";
            }
        }
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***清除临时资源....\r\n");
            this.RemoveItemId();
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /*******************************************升级数据库结束*****************************************/\r\n");
            return true;
        }
        public override int NumberToUpgrade
        {
            get
            {
                return 0;
            }
        }
        protected void RemoveItemId()
        {
            this.ConnTarget.Open();
            DbCommand cmdTarget = this.ConnTarget.CreateCommand();
            // CommentTable looks up GeneralId by ItemId, so this overwrite must come after
            // comments are upgraded. Afterwards ItemID no longer holds the old item IDs.
            cmdTarget.CommandText = "UPDATE PE_CommonModel SET ItemID=GeneralID";
            cmdTarget.ExecuteNonQuery();
            this.ConnTarget.Close();
        }
        protected override string SelectCommandText
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// 插入数据记录
        /// </summary>
        /// <param name="cmdTarget"></param>
        /// <param name="rdrSource"></param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
        }
    }
}
