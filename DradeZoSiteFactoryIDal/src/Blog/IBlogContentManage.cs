using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博文数据访问接口
    /// </summary>
    public interface IBlogContentManage
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加博文信息
        /// </summary>
        int Add(BlogContentInfo blogInfo);

        /// <summary>
        /// 更新博文信息
        /// </summary>
        bool Update(BlogContentInfo blogInfo);

        /// <summary>
        /// 更新博文点击数
        /// </summary>
        bool UpdateHits(int logId);

        /// <summary>
        /// Writes the counters as absolute values rather than adding to them, so the caller supplies the already computed totals and the last hit time.
        /// </summary>
        bool UpdateHits(int logId, int hits, int dayhits, int weekhits, int monthhits, DateTime lasthittime);

        /// <summary>
        /// 更新博文推荐级别
        /// </summary>
        bool UpdateEliteLevel(int logId, int grade);

        /// <summary>
        /// 批量修改博文状态
        /// </summary>
        bool ChangeState(int state, string id);

        /// <summary>
        /// 审核全部待审核博文
        /// </summary>
        bool ChangeState(int state);

        /// <summary>
        /// 批量批准/批示博文
        /// </summary>
        bool ChangeFildValue(int state, string filed, string id);

        /// <summary>
        /// 批量删除博文
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 根据博客ID批量删除博文内容
        /// </summary>
        bool DeleteByBlogID(string blogID);

        /// <summary>
        /// 删除ByUserCategoryID
        /// </summary>
        bool DeleteByUserCategoryID(int userCategoryID);

        /// <summary>
        /// 按状态批量删除博文
        /// </summary>
        bool Delete(int state);

        /// <summary>
        /// 根据博文LogId返回实体
        /// </summary>
        BlogContentInfo GetContentManageById(int id);

        /// <summary>
        /// 获取博文
        /// </summary>
        IList<BlogContensDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string state);

        /// <summary>
        /// 获取博文列表信息
        /// </summary>
        IList<BlogContensDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string state, int listType, string keyWord, DateTime startTime, DateTime overTime);

        /// <summary>
        /// 获取博客博文列表
        /// </summary>
        IList<BlogContentInfo> GetLogIDList(string blogID);

        /// <summary>
        /// 返回列表分页总数
        /// </summary>
        int GetTotalOfBlog();

        /// <summary>
        /// 批量删除删除到回收站
        /// </summary>
        bool DeleteToRecycle(string id);

        /// <summary>
        /// 是否存在Category
        /// </summary>
        bool IsExistCategory(string id);

        /// <summary>
        /// CancelClassByCategoryId
        /// </summary>
        bool CancelClassByCategoryId(string categoryId);

        /// <summary>
        /// 更新Category
        /// </summary>
        bool UpdateCategory(string logid, string categoryId);

        /// <summary>
        /// 根据博文LogId返回实体
        /// </summary>
        BlogContentInfo GetContentManageById(int id, int blogId);

        /// <summary>
        /// 批量删除删除到回收站
        /// </summary>
        bool DeleteToRecycle(string id, int blogId);

        /// <summary>
        /// 更新日志用户分类ID为0
        /// </summary>
        bool UpateUserCateoryID(int userCategoryID);

        /// <summary>
        /// 批量删除博文
        /// </summary>
        bool Delete(string id, int blogId);
    }
}
