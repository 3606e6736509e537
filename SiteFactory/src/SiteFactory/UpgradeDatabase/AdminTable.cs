/*
 * Migrates administrator rows from the old PE_Admin table into the new PE_Admin table by declaring
 * column relations for the shared SimpleTable copy. SimpleTable clears the target, builds one
 * INSERT from these relations and runs it for each source row, read in ID order. Most columns copy
 * across by type, a few get fixed values, and Hash is computed for each row from the source
 * password.
 */
using System;
using System.Text;
using System.Web.Security;

namespace SiteFactory.UpgradeDatabase
{
    public class AdminTable : SimpleTable
    {
        /// <summary>
        /// 升级表（老表到新表）
        /// </summary>
        /// <returns></returns>
        public override bool Upgrade()
        {
            // Writes a timestamped progress line to the shared log before the base class runs the
            // copy.
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级管理员信息....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_Admin"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ID"; }
        }

        protected override void InitRelation()
        {
            // Each relation becomes one column and one placeholder of the generated INSERT, in the
            // order added here.
            Relation.Add(new Relation("AdminID", "ID", FieldType.Int32));
            Relation.Add(new Relation("AdminName", FieldType.String));
            Relation.Add(new Relation("AdminPassword", "Password", FieldType.String));
            Relation.Add(new Relation("UserName", FieldType.String));
            Relation.Add(new Relation("EnableMultiLogin", FieldType.Boolean));
            Relation.Add(new Relation("RndPassword", FieldType.String));
            Relation.Add(new Relation("LoginTimes", FieldType.Int32));
            Relation.Add(new Relation("LastLoginIP", FieldType.String));
            Relation.Add(new Relation("LastLoginTime", FieldType.DateTime));
            Relation.Add(new Relation("LastLogoutTime", FieldType.DateTime));
            // These three entries take constant values rather than source columns. Every migrated
            // admin therefore starts unlocked and allowed to change the password, with the
            // migration time as the last password change.
            Relation.Add(new Relation("LastModifyPasswordTime", DateTime.Now));
            Relation.Add(new Relation("IsLock", false));
            Relation.Add(new Relation("EnableModifyPassword", true));
            Relation.Add(new Relation("Hash", FieldType.String, new ConvertField(ConvertHashField)));
        }

        /// <summary>
        /// Produces the Hash column by appending the site's hash code to the source Password and
        /// running the result through SHA1 with FormsAuthentication, which returns the digest as an
        /// uppercase hex string.
        /// </summary>
        public string ConvertHashField(NullableDataReader rdrSource) 
        {
            string password = rdrSource.GetString("Password");
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password + DradeZo.Framework.Components.SiteConfig.SiteOptionFromConfig.SiteHashCode, "SHA1");
        }

        public override string NewTableName
        {
            get { return "PE_Admin"; }
        }
    }
}
