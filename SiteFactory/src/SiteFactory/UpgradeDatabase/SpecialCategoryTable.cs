using System;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 专题分类：有专题的频道各成一个专题分类（分类ID即频道ID，专题升级时以旧 ChannelID 为 SpecialCategoryID），
    /// 另加一个全站专题分类，其ID（最大的分类ID）放在 MaxSpecialCategoryID 中，供频道为 0 的全站专题使用。
    /// </summary>
    public class SpecialCategoryTable : AbstractTable
    {
        private int m_MaxSpecialCategoryId;

        public override string NewTableName
        {
            get { return "PE_SpecialCategory"; }
        }

        protected override string CountCommandText
        {
            get { return "select count(*) from PE_Channel where ChannelID in (select ChannelID from PE_Special)"; }
        }

        protected override string SelectCommandText
        {
            get { return "select * from PE_Channel where ChannelID in (select ChannelID from PE_Special) order by ChannelID asc"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级专题分类....\r\n");
            ConnTarget.Open();
            DbCommand cmdTarget = ConnTarget.CreateCommand();
            cmdTarget.CommandText = "delete from " + NewTableName;
            cmdTarget.ExecuteNonQuery();
            ConnTarget.Close();

            m_MaxSpecialCategoryId = 0;
            bool result = base.Upgrade();
            if (result)
            {
                ConnTarget.Open();
                cmdTarget = ConnTarget.CreateCommand();
                m_MaxSpecialCategoryId++;
                InsertCategory(cmdTarget, m_MaxSpecialCategoryId, "全站专题", "Special");
                ConnTarget.Close();
                AppDomain.CurrentDomain.SetData("MaxSpecialCategoryID", m_MaxSpecialCategoryId);
            }
            return result;
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("ChannelID");
            m_MaxSpecialCategoryId = Math.Max(m_MaxSpecialCategoryId, channelId);
            InsertCategory(cmdTarget, channelId, rdrSource.GetString("ChannelName"), rdrSource.GetString("ChannelDir"));
        }

        private static void InsertCategory(DbCommand cmdTarget, int id, string name, string dir)
        {
            cmdTarget.CommandText = "INSERT INTO PE_SpecialCategory (SpecialCategoryID, SpecialCategoryName, SpecialCategoryDir, OrderID) VALUES (@ID, @Name, @Dir, @ID)";
            cmdTarget.Parameters.Clear();
            AddParameter(cmdTarget, "@ID", id);
            AddParameter(cmdTarget, "@Name", name);
            AddParameter(cmdTarget, "@Dir", dir);
            cmdTarget.ExecuteNonQuery();
            cmdTarget.Parameters.Clear();
        }
    }
}
