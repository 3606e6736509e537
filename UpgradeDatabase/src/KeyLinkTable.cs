/*
 * Copies PE_KeyLink rows into PE_WordReplaceItem through the SimpleTable relation list. It renames
 * ID, Source and ReplaceText and fills Title and IsEnabled with fixed values. The old LinkType
 * byte decides three derived columns. For LinkType 0, the site link replacement case, ReplaceType
 * becomes 1, ScopesType becomes 0 and ReplaceTimes takes the old ReplaceType. Any other LinkType,
 * the word filtering case, gives ReplaceType 0, ScopesType the old ReplaceType and ReplaceTimes 0.
 * Upgrade only logs a start line before handing off to the base.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 推广连接及字符串自动处理表(PE_KeyLink)
    /// </summary>
    public class KeyLinkTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级站内链接和字符过滤数据....\r\n");
            return base.Upgrade();
        }

        /// <summary>
        /// 新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_WordReplaceItem"; }
        }

        /// <summary>
        /// 旧表名
        /// </summary>
        protected override string OldTableName
        {
            get { return "PE_KeyLink"; }
        }

        /// <summary>
        /// 泛型参数填写转换数据的主键
        /// </summary>
        protected override string OldPrimaryKey
        {
            get { return "ID"; }
        }

        /// <summary>
        /// 根据新表的字段，填写相应的数据转换关系
        /// 数据转换关系的填写顺序与新表的字段顺序一致
        /// </summary>
        protected override void InitRelation()
        {
            //ItemID -> ID
            //SourceWord -> source
            //TargetWord -> ReplaceText
            //Title -> ''(空字符)
            //ReplaceType(字段复合转换)
            //ScopesType(字段复合转换)
            //ReplaceTimes(字段复合转换)
            //Priority 
            //OpenType
            //IsEnabled -> true
            this.Relation.Add(new Relation("ItemID", "ID", FieldType.Int32));
            // In the two-name form the new column comes first and the old column second, as in the
            // mapping list above.
            this.Relation.Add(new Relation("SourceWord", "Source", FieldType.String));
            this.Relation.Add(new Relation("TargetWord", "ReplaceText", FieldType.String));
            // These three relations each read LinkType through their own converter, so all three
            // must agree on which LinkType values count as link rows.
            this.Relation.Add(new Relation("ReplaceType", FieldType.Int32, new ConvertField(ConvertLinkTypeField)));
            this.Relation.Add(new Relation("ScopesType", FieldType.Int32, new ConvertField(ConvertReplaceTypeField)));
            this.Relation.Add(new Relation("ReplaceTimes", FieldType.Int32, new ConvertField(ConvertReplaceTimesField)));
            this.Relation.Add(new Relation("Priority", FieldType.Int16));
            this.Relation.Add(new Relation("OpenType", FieldType.Byte));
            // Title is an empty string and IsEnabled is true for every row; no source column is
            // read for either.
            this.Relation.Add(new Relation("Title", ""));
            this.Relation.Add(new Relation("IsEnabled", true));
        }

        /// <summary>
        /// Returns "1" for LinkType 0 and "0" for every other value, as text, although the relation
        /// declares the column Int32.
        /// </summary>
        public string ConvertLinkTypeField(NullableDataReader rdrSource)
        {
            // LinkType is read with GetByte, so only 0 selects link replacement; values such as 1
            // or 2 all take the filtering branch.
            int linkType = rdrSource.GetByte("LinkType");

            //站内链接替换
            if (linkType == 0)
            {
                return "1";
            }

            //敏感字过滤
            return "0"; 
        }

        /// <summary>
        /// For LinkType 3 with old ReplaceType 2, ScopesType becomes "2"; for LinkType 0 it is "0"
        /// whatever ReplaceType holds.
        /// </summary>
        public string ConvertReplaceTypeField(NullableDataReader rdrSource)
        {
            int linkType = rdrSource.GetByte("LinkType");

            //站内链接替换
            if (linkType == 0)
            {
                return "0";
            }

            //敏感字过滤
            return rdrSource.GetInt16("ReplaceType").ToString(); 
        }

        /// <summary>
        /// Moves the old ReplaceType into ReplaceTimes for link rows: LinkType 0 with ReplaceType 5
        /// gives "5", while any other LinkType gives "0".
        /// </summary>
        public string ConvertReplaceTimesField(NullableDataReader rdrSource)
        {
            int linkType = rdrSource.GetByte("LinkType");

            //站内链接替换
            if (linkType == 0)
            {
                return rdrSource.GetInt16("ReplaceType").ToString();
            }

            //敏感字过滤
            return "0"; 
        }
    }
}
