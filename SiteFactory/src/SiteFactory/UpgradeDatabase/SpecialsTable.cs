/*
 * Copies special-topic rows from the old PE_Special table into PE_Specials in ascending SpecialID
 * order. Upgrade runs three steps in a fixed order. ClearTable empties the target, then the base
 * upgrade runs using this class's count and select text and its InsertRecord, and then
 * UpdateSiteSpecial moves rows still in category 0 to a category id held in AppDomain data.
 * ClearTable and UpdateSiteSpecial each open and close ConnTarget themselves, so the connection
 * must be closed when each one starts.
 */
using System;
using System.Data.Common;
using System.Text;

namespace SiteFactory.UpgradeDatabase
{
    public class SpecialsTable : AbstractTable
    {
        public override string NewTableName
        {
            get
            {
                return "PE_Specials";
            }
        }

        protected override string CountCommandText
        {
            get 
            {
                return "select count(*) from PE_Special";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "select * from PE_Special order by SpecialID asc";
            }
        }
      
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级专题....\r\n");
           
            // Emptying the target first means the copy leaves only the rows read from PE_Special,
            // not those beside older rows.
            ClearTable();
            base.Upgrade();
            UpdateSiteSpecial();
            // The base result is ignored, and this method reports true either way.
            return true;
        }

        protected void UpdateSiteSpecial()
        {
            //更新默认专题分类
            int Maxid=(int)(AppDomain.CurrentDomain.GetData("MaxSpecialCategoryID"));

                // The stored id must be a boxed int put into AppDomain data before this runs. For
                // example, with 12 stored, every special whose category is 0 moves to category 12.
                this.ConnTarget.Open();
                DbCommand cmd = this.ConnTarget.CreateCommand();
                cmd.CommandText = "update PE_Specials SET SpecialCategoryID=" + Maxid + " where SpecialCategoryID=0";
                cmd.ExecuteNonQuery();
            
                this.ConnTarget.Close();
        }

        protected void ClearTable()
        {
            this.ConnTarget.Open();
            DbCommand cmd = this.ConnTarget.CreateCommand();
            // Deletes every row of the table that NewTableName names, with no filter.
            cmd.CommandText = "delete from " + this.NewTableName;
            cmd.ExecuteNonQuery();
            this.ConnTarget.Close();
        }
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("INSERT INTO PE_Specials (");
            sbSql.Append("SpecialID, SpecialName, SpecialCategoryID, SpecialDir, SpecialIdentifier, SpecialPic, ");
            sbSql.Append("SpecialTips, SpecialTemplatePath, IsElite, OrderId, OpenType,");
			sbSql.Append(" Description, IsCreateListPage, ListPageSavePathType,ListPagePostfix,Custom_Content");
            sbSql.Append(") VALUES (");
            sbSql.Append(rdrSource.GetInt32("SpecialID"));
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertString("SpecialName"));
            sbSql.Append(",");
            // SpecialCategoryID is filled from the old ChannelID. Rows where that value is 0 are
            // reassigned later by UpdateSiteSpecial.
            sbSql.Append(rdrSource.GetInt32("ChannelID"));
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertString("SpecialDir")); //SpecialDir
            sbSql.Append(",");
            // The old SpecialDir fills both SpecialDir and SpecialIdentifier.
            sbSql.Append(rdrSource.GetInsertString("SpecialDir")); //SpecialIdentifier
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertString("SpecialPicUrl")); //SpecialPic
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertString("Tips")); //SpecialTips
            sbSql.Append(",");
            // The template path, IsCreateListPage, ListPageSavePathType and ListPagePostfix have
            // no source column and get fixed defaults.
            sbSql.Append("''"); //SpecialTemplatePath
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertBoolean("IsElite")); //IsElite
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInt32("OrderID")); //OrderId
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInt32("OpenType")); //OpenType
            sbSql.Append(",");
            sbSql.Append(rdrSource.GetInsertString("ReadMe")); //Description
            sbSql.Append(",");
            sbSql.Append("0"); //IsCreateListPage
            sbSql.Append(",");
            sbSql.Append("0"); //ListPageSavePathType
            sbSql.Append(",");
            // This empty literal supplies ListPagePostfix. Values are appended by position, so
            // they must stay in the same order as the column list above.
            sbSql.Append("'',"); 
            sbSql.Append(rdrSource.GetInsertString("Custom_Content"));
           
            sbSql.Append(")");
       
            cmdTarget.CommandText = sbSql.ToString();
            cmdTarget.ExecuteNonQuery();
        }
    }
}
