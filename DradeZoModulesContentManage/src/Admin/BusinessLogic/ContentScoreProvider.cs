/*
 * Exposes the current department's members by passing the call to the DispatchDepartmentLogic it
 * receives in its constructor. It holds no other state.
 */
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容积分规则（转换规则）数据提供者
    /// </summary>
    /// <remarks>提供一些业务逻辑数据</remarks>
    public class ContentScoreProvider
    {
        /// <summary>
        /// 部门档案库业务逻辑
        /// </summary>
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dispatchDepartmentLogic"></param>
        public ContentScoreProvider(DispatchDepartmentLogic dispatchDepartmentLogic)
        {
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
        }

        /// <summary>
        /// 获取当前内容库所属部门
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetCurrentDepartmentMembers()
        {
            // The result is returned unchanged. DispatchDepartmentLogic alone decides which
            // department is the current one.
            var logic = this.dispatchDepartmentLogic;
            return logic.GetCurrentDepartmentMembers();
        }
    }
}
