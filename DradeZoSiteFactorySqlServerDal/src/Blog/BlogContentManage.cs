/*
 * Stores and reads blog posts in the PE_BG_Log table through DBHelper and the Enterprise Library
 * Database, turning rows into BlogContentInfo entities and back. Add and Update share one
 * parameter builder, and all full-row reads share one row mapper, so the column list lives in
 * these two private helpers. Batch operations take an id string that goes through
 * DBHelper.ToValidId and is inlined into an IN list, while single values go in as parameters. The
 * paged GetList builds a filter from a state keyword and optional search criteria, runs a shared
 * paging stored procedure, and keeps the row total in an instance field that GetTotalOfBlog
 * returns, so GetTotalOfBlog must be called after GetList on the same instance. A post's State is
 * -2 in the recycle bin, -1 for a draft, 0 while awaiting review and 1 once approved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;


namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
	
	//数据层：博客内容

    public class BlogContentManage:IBlogContentManage
    {
        #region 变量

        /// <summary>
        /// Row total from the latest GetList call. It stays 0 until GetList runs and each call
        /// overwrites it, so it only describes the most recent query on this instance.
        /// </summary>
        private int m_TotalOfBlog;

        #endregion

        #region IBlogContentManage 成员
        /// <summary>
        /// Returns the highest LogID through DBHelper. Add adds one to this value to choose the
        /// LogID it inserts explicitly.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_log", "LogID");
        }
        /// <summary>
        /// 添加博文信息
        /// </summary>
        /// <param name="blogInfo">实体</param>
        /// <returns>自增ID</returns>
        public int Add(BlogContentInfo blogInfo)
        {
            // The new id is the current maximum plus one, e.g. a highest LogID of 41 gives 42. It
            // is written back into the entity so that GetParameters sends it as @LogID.
            int id = this.GetMaxId() + 1;
            blogInfo.LogID = id;

            string comText = "INSERT INTO PE_BG_Log(\r\n" +
                    "\t\t    LogID,\r\n" +
                    "            BlogID, \r\n" +
                    "\t\t    CategoryID, \r\n" +
                    "\t\t    UserCategoryID, \r\n" +
                    "\t\t    Title, \r\n" +
                    "\t\t    Content, \r\n" +
                    "\t\t    Tags, \r\n" +
                    "\t\t    State, \r\n" +
                    "\t\t    IsComment, \r\n" +
                    "\t\t    IndexState, \r\n" +
                    "\t\t    ClassState, \r\n" +
                    "\t\t    Hits, \r\n" +
                    "\t\t    CreateTime, \r\n" +
                    "\t\t    UpdateTime,\r\n" +
                    "            EliteLevel,\r\n" +
                    "            WeekHits,\r\n" +
                    "            MonthHits,\r\n" +
                    "            DayHits,\r\n" +
                    "            TitlePicUrl\r\n" +
                    "\t\t    ) VALUES(\r\n" +
                    "\t\t    @LogID, \r\n" +
                    "            @BlogID,\r\n" +
                    "\t\t    @CategoryID, \r\n" +
                    "\t\t    @UserCategoryID, \r\n" +
                    "\t\t    @Title, \r\n" +
                    "\t\t    @Content, \r\n" +
                    "\t\t    @Tags, \r\n" +
                    "\t\t    @State, \r\n" +
                    "\t\t    @IsComment, \r\n" +
                    "\t\t    @IndexState, \r\n" +
                    "\t\t    @ClassState, \r\n" +
                    "\t\t    @Hits, \r\n" +
                    "\t\t    @CreateTime, \r\n" +
                    "\t\t    @UpdateTime,\r\n" +
                    "            @EliteLevel,\r\n" +
                    "            @WeekHits,\r\n" +
                    "            @MonthHits,\r\n" +
                    "            @DayHits,\r\n" +
                    "            @TitlePicUrl\r\n" +
                    "\t\t    )";

            // On success the caller gets the new id. When ExecuteSql reports failure the method
            // returns 0, so callers treat 0 as "not inserted", while blogInfo.LogID still holds
            // the attempted id.
            if (DBHelper.ExecuteSql(comText, GetParameters(blogInfo)))
            {
                return id;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新博文信息
        /// </summary>
        /// <param name="blogInfo">实体</param>
        /// <returns>true/false</returns>
        public bool Update(BlogContentInfo blogInfo)
        {
            Parameters ps = GetParameters(blogInfo);
            ps.AddInParameter("@LogID", DbType.Int32, blogInfo.LogID);
            string comText = "UPDATE PE_BG_Log SET\r\n" +
                    "            BlogID=@BlogID,\r\n" +
                    "\t\t\tCategoryID=@CategoryID,\r\n" +
                    "\t\t\tUserCategoryID=@UserCategoryID,\r\n" +
                    "\t\t\tTitle=@Title,\r\n" +
                    "\t\t\tContent=@Content,\r\n" +
                    "\t\t\tTags=@Tags,\r\n" +
                    "\t\t\tState=@State,\r\n" +
                    "\t\t\tIsComment=@IsComment,\r\n" +
                    "\t\t\tIndexState=@IndexState,\r\n" +
                    "\t\t\tClassState=@ClassState,\r\n" +
                    "\t\t\tHits=@Hits,\r\n" +
                    "            EliteLevel=@EliteLevel,\r\n" +
                    "            WeekHits=@WeekHits,\r\n" +
                    "            MonthHits=@MonthHits,\r\n" +
                    "            DayHits=@DayHits,\r\n" +
                    "\t\t\tCreateTime=@CreateTime,\r\n" +
                    "\t\t\tUpdateTime=@UpdateTime,\r\n" +
                    "            TitlePicUrl=@TitlePicUrl\r\n" +
                    "            WHERE  LogID=@LogID AND BlogID=@BlogID";

            // The WHERE clause needs both @LogID and @BlogID, and GetParameters supplies both from
            // the entity, so a row changes only when the entity's BlogID matches the stored one.
            // Every listed column is overwritten with the entity's values, so the entity should be
            // fully loaded (for example through GetContentManageById) before it is edited.
            return DBHelper.ExecuteSql(comText, GetParameters(blogInfo));
        }
        /// <summary>
        /// 更新博文点击数
        /// </summary>
        /// <param name="logId">博文LogID</param>
        /// <returns>修改成功返回true</returns>
        public bool UpdateHits(int logId)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@LogID", DbType.Int32, logId);
            // ISNULL makes a NULL count start from 0, so a post with no recorded hits goes to 1.
            // The increment happens inside the single UPDATE, so the count is not read into the
            // application and written back.
            return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET Hits = ISNULL(Hits,0) + 1  WHERE LogID=@LogID", ps);
        }

        public bool UpdateHits(int logId, int hits, int dayhits, int weekhits, int monthhits,DateTime lasthittime)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@LogID", DbType.Int32, logId);
            ps.AddInParameter("@Hits", DbType.Int32, hits);
            ps.AddInParameter("@DayHits", DbType.Int32, dayhits);
            ps.AddInParameter("@WeekHits", DbType.Int32, weekhits);
            ps.AddInParameter("@MonthHits", DbType.Int32, monthhits);
            ps.AddInParameter("@LastHitTime", DbType.DateTime, lasthittime);
            // Unlike the one-argument overload, this writes absolute values: the caller works out
            // the new total, daily, weekly and monthly counts before calling, and LastHitTime is
            // stored with them.
            return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET Hits = @Hits, DayHits = @DayHits, WeekHits = @WeekHits, MonthHits = @MonthHits, LastHitTime = @LastHitTime WHERE LogID = @LogID", ps);
        }

        /// <summary>
        /// 更新博文推荐级别
        /// </summary>
        /// <param name="logId">博文LogID</param>
        /// <returns>修改成功返回true</returns>
        public bool UpdateEliteLevel(int logId, int grade)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@LogID", DbType.Int32, logId);
            ps.AddInParameter("@grade", DbType.Int32, grade);
            // Only EliteLevel changes. The range of grade is not checked here.
            return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET EliteLevel = @grade  WHERE LogID=@LogID", ps);
        }

        /// <summary>
        /// 批量修改博文状态
        /// </summary>
        /// <param name="state">将博文修改成该状态</param>
        /// <param name="id">ID</param>
        /// <returns>修改成功返回true</returns>
        public bool ChangeState(int state, string id)
        {
            // An id list cannot be passed as one SQL parameter, so it is cleaned by ToValidId and
            // inlined into the IN clause, while the state goes in as @State. Passing -2 has the
            // same effect as DeleteToRecycle.
            string comText = "UPDATE PE_BG_Log SET State=@State WHERE LogID IN ("+DBHelper.ToValidId(id)+")";

            Parameters ps = new Parameters();
            ps.AddInParameter("@State", DbType.Int32, state);
            return DBHelper.ExecuteSql(comText, ps);
        }

        /// <summary>
        /// 审核全部待审核博文
        /// </summary>
        /// <param name="state">将博文修改成该状态</param>
        /// <returns>修改成功返回true</returns>
        public bool ChangeState(int state)
        {
            // Changes every post whose State is currently 0, the value GetList uses for posts
            // awaiting review.
            string comText = "UPDATE PE_BG_Log SET State = @State WHERE State = 0";

            Parameters ps = new Parameters();
            ps.AddInParameter("@State", DbType.Int32, state);
            return DBHelper.ExecuteSql(comText, ps);
        }

        /// <summary>
        /// 批量批准/批示博文
        /// </summary>
        /// <param name="state">状态参数</param>
        /// <param name="filed">
        /// 字段名
        /// state=2 批准：(State改成审核，并添加字段)
        /// state=3 批示：添加字段
        /// state=0 屏蔽:取消字段
        /// </param>
        /// <param name="id">博文ID</param>
        /// <returns>true/false</returns>
        public bool ChangeFildValue(int state, string filed, string id)
        {
            // Column names cannot be parameters, so the field name goes through
            // DataSecurity.FilterBadChar and is concatenated, and the ids are inlined through
            // ToValidId. The chosen column receives the state value itself: state 3 writes 3 and
            // state 0 writes 0 into that column.
            string sql = "UPDATE PE_BG_Log SET " + DataSecurity.FilterBadChar(filed) + " = @State WHERE LogId IN ("+DBHelper.ToValidId(id)+")";
            // Approval (state 2) also sets State to 1 in the same statement, so the post becomes
            // approved whatever its previous State was. States 3 and 0 leave State unchanged.
            if (state == 2)
            {
                sql = "UPDATE PE_BG_Log SET " + DataSecurity.FilterBadChar(filed) + " = @State,State=1 WHERE LogId IN ("+DBHelper.ToValidId(id)+")";
            }
            Parameters ps = new Parameters();
            ps.AddInParameter("@State", DbType.Int32, state);
            ps.AddInParameter("@id", DbType.String, id);
            return DBHelper.ExecuteSql(sql, ps);
        }

        /// <summary>
        /// 批量删除博文
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>删除成功返回true</returns>
        public bool Delete(string id)
        {
            // Permanently deletes the listed posts, unlike DeleteToRecycle, which only sets State
            // to -2.
            return DBHelper.ExecuteSql("Delete FROM PE_BG_log where LogID IN ("+DBHelper.ToValidId(id)+")");
        }

        /// <summary>
        /// 根据博客ID批量删除博文内容
        /// </summary>
        /// <param name="blogID">博客ID</param>
        /// <returns>删除成功返回true</returns>
        public bool DeleteByBlogID(string blogID)
        {
            // Removes every post of each listed blog. GetLogIDList with the same argument returns
            // these posts' ids, so callers that need them must read them before deleting.
            return DBHelper.ExecuteSql("DELETE FROM PE_BG_Log WHERE BlogID IN (" + DBHelper.ToValidId(blogID) + ")");
        }

        public bool DeleteByUserCategoryID(int userCategoryID)
        {
            // Deletes the posts of one user category. UpateUserCateoryID is the alternative: it
            // keeps the posts and sets their UserCategoryID to 0.
            return DBHelper.ExecuteSql("DELETE FROM PE_BG_Log WHERE UserCategoryID=@UserCategoryID",new Parameters("@UserCategoryID",DbType.Int32,userCategoryID));
        }

        /// <summary>
        /// 按状态批量删除博文
        /// </summary>
        /// <param name="state">状态参数</param>
        /// <returns>删除成功返回true</returns>
        public bool Delete(int state)
        {
            Parameters ps = new Parameters("@State",DbType.Int32,state);

            // Deletes every post with exactly this State across all blogs, e.g. passing -2 empties
            // the whole recycle bin.
            return DBHelper.ExecuteSql("DELETE FROM PE_BG_log WHERE State=@State", ps);
        }
        /// <summary>
        /// 根据博文LogId返回实体
        /// </summary>
        /// <param name="id">博文LogId</param>
        /// <returns>包含读取博文信息的BlogEntity对象</returns>
        public BlogContentInfo GetContentManageById(int id)
        {
            BlogContentInfo blogInfo = new BlogContentInfo();

            // The row is selected by LogID alone, with no blog check. The overload that takes
            // blogId adds one.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_log WHERE LogID=@LogID", new Parameters("@LogID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    BlogContensFromrdr(rdr, blogInfo);
                }
                else
                {
                    // When no row matches, the result is the instance built by the bool
                    // constructor rather than a default-filled one, so callers get a non-null
                    // object in both cases.
                    blogInfo = new BlogContentInfo(true);
                }
            }
            return blogInfo;
        }

        /// <summary>
        /// 获取博文
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public IList<BlogContensDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string state)
        {
            // Passes listType 0, so the keyword and date arguments are ignored and only the state
            // filter applies.
            return GetList(startRowIndexId, maxNumberRows, state, 0, "", DateTime.MinValue, DateTime.MinValue);
        }
        /// <summary>
        /// 获取博文列表信息
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">页面的大小</param>
        /// <param name="state">博文的类型</param>
        /// <returns>博文列</returns>
        public IList<BlogContensDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string state, int listType, string keyWord,DateTime startTime,DateTime overTime)
        {
            string cateID = ""; //查看的当前分类ID
            // state can carry extra parts separated by '|': the first part is the state keyword,
            // the second a category id, and an optional third is appended to the keyword. For
            // example "Category|5" gives state "Category" with cateID "5", and
            // "Recycle|5|Category" gives "RecycleCategory" with cateID "5". Without '|', cateID
            // stays empty.
            if (state.IndexOf('|') > -1)
            {
                string[] stateIDs = state.Split('|');
                state = stateIDs[0];
                cateID = stateIDs[1];

                if (stateIDs.Length == 3)
                {
                    //博文回收站的博文分类
                    state += stateIDs[2];
                }
            }
            // sb collects the WHERE text sent to the stored procedure as @Filter. Columns are
            // prefixed L for the log table and B for the joined blog table.
            StringBuilder sb = new StringBuilder();

            //按条件返回数据
            switch (state)
            {
                // Each keyword maps to a fixed condition, and a keyword not listed adds none.
                // "All" uses State > -2, meaning every post except those in the recycle bin.
                case "All":
                    sb.Append("L.State > -2");
                    break;
                case "Apply":  //特指文摘待审
                    sb.Append("L.State = 0");
                    break;
                case "Approval":
                    sb.Append("L.State =1");
                    break;
                case "Draft":
                    sb.Append("L.State =-1");
                    break;
                // The recycle variants all require State = -2. The suffixed forms narrow this by
                // index or category state, and RecycleCategory also uses the category id from the
                // second '|' part.
                case "Recycle":
                    sb.Append("L.State =-2");
                    break;
                case "RecycleAll":
                    sb.Append("L.State =-2");
                    break;
                case "RecycleIndex":
                    sb.Append("L.State =-2 AND L.IndexState=2");
                    break;
                case "RecyclePrivate":
                    sb.Append("L.State =-2 AND L.IndexState < 2 AND L.ClassState < 2");
                    break;
                case "RecycleCategory":
                    // cateID is passed through DBHelper.ToNumber before it is inlined into the
                    // filter.
                    sb.Append("L.State =-2 AND L.ClassState = 2 AND L.CategoryID=" + DBHelper.ToNumber(cateID));
                    break;
                case "AllAll":
                    sb.Append("L.State > -2");
                    break;
                case "AllApply":
                    sb.Append("L.State = 0");
                    break;
                case "AllApproval":
                    sb.Append("L.State =1");
                    break;
                case "AllDraft":
                    sb.Append("L.State =-1");
                    break;
                case "AllRecycle":
                    sb.Append("L.State =-2");
                    break;
                // IndexState and ClassState above 0 mark posts submitted to the index or to a
                // category. Going by the case comments, 1 means awaiting approval and 2 means
                // approved, and these lists also require State 1.
                case "Index":
                    sb.Append("L.IndexState>0 AND L.State =1");
                    break;
                case "Category":
                    sb.Append("L.ClassState>0 AND L.State =1 AND L.CategoryID=" + DBHelper.ToNumber(cateID));
                    break;
                case "CategoryAll":
                    //分类文摘全部状态
                    sb.Append("L.ClassState>0 AND L.State =1 AND L.CategoryID=" + DBHelper.ToNumber(cateID));
                    break;
                case "CategoryApply":
                    //分类文摘待审
                    sb.Append("L.ClassState=1 AND L.State =1 AND L.CategoryID=" + DBHelper.ToNumber(cateID));
                    break;
                case "CategoryApproval":
                    //分类文摘已审
                    sb.Append("L.ClassState=2 AND L.State =1 AND L.CategoryID=" + DBHelper.ToNumber(cateID));
                    break;
                // Private means neither index nor category submission and sets no State condition,
                // so recycled posts appear here. PrivateAll adds State > -2 and so excludes them.
                case "Private":
                    sb.Append("L.IndexState=0 AND L.ClassState=0");
                    break;
                case "IndexAll":
                    //精华文摘全部状态
                    sb.Append("L.IndexState> 0 AND L.State =1");
                    break;
                case "IndexApply":
                    //精华文摘待审
                    sb.Append("L.IndexState=1 AND L.State =1");
                    break;
                case "IndexApproval":
                    //精华文摘已审
                    sb.Append("L.IndexState=2 AND L.State =1");
                    break;
                case "PrivateAll":
                    //私人文摘全部状态
                    sb.Append("L.ClassState=0 AND L.IndexState=0 AND L.State > -2");
                    break;
                case "PrivateApply":
                    //私人文摘待审
                    sb.Append("L.ClassState=0 AND L.IndexState=0 AND L.State =0");
                    break;
                case "PrivateApproval":
                    //私人文摘已审
                    sb.Append("L.ClassState=0 AND L.IndexState=0 AND L.State =1");
                    break;
                case "PrivateDraft":
                    //私人文摘草稿
                    sb.Append("L.ClassState=0 AND L.IndexState=0 AND L.State =-1");
                    break;

            }

            //关键字搜索
            if (listType > 0)
            {
                // When listType is above 0, the optional dates bound CreateTime, and
                // DateTime.MinValue means "no bound". The end date is moved forward one day and
                // compared with <, so an end day D takes in every post created during D, e.g. an
                // end of the 10th admits posts up to, but not including, midnight at the start of
                // the 11th.
                if (startTime != DateTime.MinValue || overTime != DateTime.MinValue)
                {
                    if (startTime != DateTime.MinValue)
                        sb.Append(" AND L.CreateTime >='" + startTime.ToShortDateString() + "'");
                    if (overTime != DateTime.MinValue)
                        sb.Append(" AND L.CreateTime < '" + overTime.AddDays(1).ToShortDateString() + "'"); 
                }
                // Types 1 to 3 choose the text column searched with LIKE: 1 is the post title, 2
                // the user name and 3 the blog name from the joined table. Other positive types
                // apply only the date bounds. The keyword goes through FilterBadChar because it is
                // concatenated into the filter text.
                switch (listType)
                { 
                    case 1:
                        sb.Append(" AND L.Title like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    case 2:
                        sb.Append(" AND B.UserName like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    case 3:
                        sb.Append(" AND B.BlogName like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                }
            }

            Database db = DatabaseFactory.CreateDatabase();
            IList<BlogContensDetailInfo> blogContentInfoList = new List<BlogContensDetailInfo>();
            // Paging and the total count come from the shared PR_Common_GetList procedure. It
            // receives the start row, the page size, the sort column L.logID in descending order
            // (highest ids first), the filter and the joined table expression, and it returns the
            // total row count through @Total.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "L.logID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sb.ToString());
            // The join to PE_BG_Blog provides B.UserName and B.BlogName for the filters and the
            // BlogName and UserName columns read below. Posts whose BlogID has no matching blog
            // row are not listed.
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_BG_log L INNER JOIN PE_BG_Blog B ON L.BlogID = B.BlogID");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    BlogContensDetailInfo blogInfo = new BlogContensDetailInfo();
                    // The generic mapper fills the shared post columns, and the two blog columns
                    // are then copied from the joined row.
                    BlogContensFromrdr(rdr, blogInfo);
                    blogInfo.BlogName = rdr.GetString("BlogName");
                    blogInfo.UserName = rdr.GetString("UserName");
                    blogContentInfoList.Add(blogInfo);
                }
            }

            // The output parameter is read after the using block because an output value is only
            // available once the reader has been closed. The count is kept for GetTotalOfBlog.
            this.m_TotalOfBlog = (int)db.GetParameterValue(dbCommand, "@Total");

            return blogContentInfoList;
        }

        /// <summary>
        /// 获取博客博文列表
        /// </summary>
        /// <param name="blogID">博客ID</param>
        /// <returns></returns>
        public IList<BlogContentInfo> GetLogIDList(string blogID)
        {
            IList<BlogContentInfo> blogContentInfoList = new List<BlogContentInfo>();

            // Only LogID is selected, so the returned entities carry nothing but their ids.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT LogID FROM PE_BG_Log WHERE BlogID IN (" + DBHelper.ToValidId(blogID) + ")"))
            {
                while (rdr.Read())
                {
                    BlogContentInfo blogInfo = new BlogContentInfo();
                    blogInfo.LogID = rdr.GetInt32("LogID");
                    blogContentInfoList.Add(blogInfo);
                }
            }

            return blogContentInfoList;
        }

        /// <summary>
        /// 返回列表分页总数
        /// </summary>
        /// <returns>查询出的总数</returns>
        public int GetTotalOfBlog()
        {
            // Returns the total stored by the last GetList call, not a fresh count. It is 0 if
            // GetList has not run on this instance.
            return m_TotalOfBlog;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// 获取添加、修改博文信息所需参数集合
        /// </summary>
        /// <param name="blogInfo">包含博文信息的BlogContentInfo对象</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(BlogContentInfo blogInfo)
        {
            // Builds the parameter set used by Add and Update. The names must match the
            // placeholders in both statements, and Update also takes the @LogID and @BlogID values
            // for its WHERE clause from here.
            Parameters ps = new Parameters();
            ps.AddInParameter("@LogID", DbType.Int32, blogInfo.LogID);
            ps.AddInParameter("@BlogID", DbType.String, blogInfo.BlogID);
            ps.AddInParameter("@CategoryID", DbType.Int32, blogInfo.CategoryID);
            ps.AddInParameter("@UserCategoryID", DbType.Int32, blogInfo.UserCategoryID);
            ps.AddInParameter("@Title", DbType.String, blogInfo.Title);
            ps.AddInParameter("@Content", DbType.String, blogInfo.Content);
            ps.AddInParameter("@Tags", DbType.String, blogInfo.Tags);
            ps.AddInParameter("@State", DbType.Int32, blogInfo.State);
            ps.AddInParameter("@IsComment", DbType.Boolean, blogInfo.IsComment);
            ps.AddInParameter("@IndexState", DbType.Int32, blogInfo.IndexState);
            ps.AddInParameter("@ClassState", DbType.Int32, blogInfo.ClassState);
            ps.AddInParameter("@Hits", DbType.Int32, blogInfo.Hits);
            ps.AddInParameter("@CreateTime", DbType.DateTime, blogInfo.CreateTime);
            ps.AddInParameter("@UpdateTime", DbType.DateTime, blogInfo.UpdateTime);
            ps.AddInParameter("MonthHits",DbType.Int32,blogInfo.MonthHits);
            ps.AddInParameter("DayHits",DbType.Int32,blogInfo.DayHits);
            ps.AddInParameter("WeekHits",DbType.Int32,blogInfo.WeekHits);
            ps.AddInParameter("EliteLevel",DbType.Int32,blogInfo.EliteLevel);
            ps.AddInParameter("LastHitTime", DbType.DateTime,blogInfo.LastHitTime);
            ps.AddInParameter("TitlePicUrl", DbType.String,blogInfo.TitlePicUrl);
            return ps;
        }

        /// <summary>
        /// 读取博文表，将每行给相应的博文对象赋值
        /// </summary>
        /// <param name="rdr">读取博文表获取的NullableDataReader对象</param>
        /// <param name="BlogContensInfo">要赋值的博文对象</param>
        private static void BlogContensFromrdr<T>(NullableDataReader rdr, T BlogContensInfo) where T : BlogContentInfo
        {
            // Generic over BlogContentInfo, so the same mapping fills both plain entities and the
            // BlogContensDetailInfo rows from GetList. Each column read here must be in the result
            // set, and the callers select "*" so that it is.
            BlogContensInfo.LogID = rdr.GetInt32("LogID");
            BlogContensInfo.BlogID = rdr.GetInt32("BlogID");
            BlogContensInfo.CategoryID = rdr.GetInt32("CategoryID");
            BlogContensInfo.UserCategoryID = rdr.GetInt32("UserCategoryID");
            BlogContensInfo.Title = rdr.GetString("Title");
            BlogContensInfo.Content = rdr.GetString("Content");
            BlogContensInfo.Tags = rdr.GetString("Tags");
            BlogContensInfo.State = rdr.GetInt32("State");
            BlogContensInfo.IsComment = rdr.GetBoolean("IsComment");
            BlogContensInfo.IndexState = rdr.GetInt32("IndexState");
            BlogContensInfo.ClassState = rdr.GetInt32("ClassState");
            BlogContensInfo.Hits = rdr.GetInt32("Hits");
            // The time columns use the nullable getter, while the numeric and text columns use
            // NullableDataReader's plain getters.
            BlogContensInfo.CreateTime = rdr.GetNullableDateTime("CreateTime");
            BlogContensInfo.UpdateTime = rdr.GetNullableDateTime("UpdateTime");
            BlogContensInfo.EliteLevel = rdr.GetInt32("EliteLevel");
            BlogContensInfo.WeekHits = rdr.GetInt32("WeekHits");
            BlogContensInfo.DayHits = rdr.GetInt32("DayHits");
            BlogContensInfo.MonthHits = rdr.GetInt32("MonthHits");
            BlogContensInfo.LastHitTime = rdr.GetNullableDateTime("LastHitTime");
            BlogContensInfo.TitlePicUrl = rdr.GetString("TitlePicUrl");
        }
        #endregion

        #region IBlogContentManage 成员


        /// <summary>
        /// 批量删除删除到回收站
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>删除成功返回true</returns>
        public bool DeleteToRecycle(string id)
        {
            // Moving a post to the recycle bin is a State change to -2. The Recycle lists select
            // these posts, the "All" lists (State > -2) leave them out, and Delete(-2) later
            // removes them permanently.
            Parameters ps = new Parameters("@state", DbType.Int32, -2);
            return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET State=@state WHERE LogID IN (" + DBHelper.ToValidId(id) + ")", ps);
        }

        #endregion

        #region 前台方法

        #region 博客文摘分类

        //判断指定日志ID的日志是否存在分类所属
        public bool IsExistCategory(string id)
        {
            Parameters ps = new Parameters("@id", DbType.String, id);
            // True only if the post exists and has a category id above 0.
            return DBHelper.ExistsSql("SELECT * FROM PE_BG_log WHERE CategoryID>0 AND LogId=@id", ps);
        }

        //根据所属日志分类ID取消关联
        public bool CancelClassByCategoryId(string categoryId)
        {
            // Clears the category link of every post in the listed categories and resets
            // ClassState to 0, so the posts drop out of the category lists. If their IndexState is
            // also 0, they then match the Private filters.
            return DBHelper.ExecuteSql(@"UPDATE PE_BG_log SET ClassState=0,CategoryID=0 WHERE CategoryID IN(" + DBHelper.ToValidId(categoryId) + ")");
        }

        //修改日志所属类别
        public bool UpdateCategory(string logid, string categoryId)
        {
            Parameters ps = new Parameters("@category", DbType.String, categoryId);
            // Assigning a category marks the category link approved (ClassState 2) and the post
            // approved (State 1) in one step, which matches GetList's CategoryApproval filter.
            return DBHelper.ExecuteSql(@"UPDATE PE_BG_log SET CategoryID=@category,ClassState=2,State=1 WHERE LogID IN(" + DBHelper.ToValidId(logid) + ")", ps);
        }

        #endregion
        #region 博客内

        /// <summary>
        /// 根据博文LogId返回实体
        /// </summary>
        /// <param name="id">博文LogId</param>
        /// <returns>包含读取博文信息的BlogEntity对象</returns>
        public BlogContentInfo GetContentManageById(int id, int blogId)
        {
            // Adds a blog check to the single-argument overload, so a post is returned only when
            // it belongs to blogId. Otherwise the bool-constructed entity comes back.
            Parameters ps = new Parameters("@LogID", DbType.Int32, id);
            ps.AddInParameter("@BlogID", DbType.String, blogId);

            BlogContentInfo blogInfo = new BlogContentInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_log WHERE LogID=@LogID AND BlogID=@BlogID", ps))
            {
                if (rdr.Read())
                {
                    BlogContensFromrdr(rdr, blogInfo);
                }
                else
                {
                    blogInfo = new BlogContentInfo(true);
                }
            }
            return blogInfo;
        }

        /// <summary>
        /// 批量删除删除到回收站
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="blogId">博客ID</param>
        /// <returns>删除成功返回true</returns>
        public bool DeleteToRecycle(string id, int blogId)
        {
            Parameters ps = new Parameters("@BlogID", DbType.Int32, blogId);

            // Makes the same recycle move as DeleteToRecycle(string), but only for posts of
            // blogId. Listed ids that belong to another blog are left unchanged.
            return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET State=-2 WHERE LogID IN (" + DBHelper.ToValidId(id) + ") AND BlogID=@BlogID", ps);
        }
		   /// <summary>
		   /// 更新日志用户分类ID为0
		   /// </summary>
		   /// <param name="userCategoryID"></param>
		   /// <returns></returns>
		   public bool UpateUserCateoryID(int userCategoryID)
		   {
			    Parameters ps = new Parameters("@UserCategoryID", DbType.Int32, userCategoryID);
			    // Keeps the posts but detaches them from the category by setting UserCategoryID to
			    // 0. DeleteByUserCategoryID removes them instead.
			    return DBHelper.ExecuteSql("UPDATE PE_BG_Log SET UserCategoryID = 0 WHERE UserCategoryID = @UserCategoryID", ps);
		   }

        /// <summary>
        /// 批量删除博文
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="blogId">博客ID</param>
        /// <returns>删除成功返回true</returns>
        public bool Delete(string id,int blogId)
        {
            Parameters ps = new Parameters("@BlogID", DbType.Int32, blogId);

            // Permanent delete limited to posts of blogId. Listed ids from other blogs are not
            // removed.
            return DBHelper.ExecuteSql("Delete FROM PE_BG_log WHERE LogID IN ("+DBHelper.ToValidId(id)+") AND BlogID=@BlogID", ps);
        }

        #endregion

        #endregion
    }
}
