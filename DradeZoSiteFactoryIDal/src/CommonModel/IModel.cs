using System.Collections.Generic;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.IDal.CommonModel
{
    /// <summary>
    /// 内容模型数据访问接口
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// 取得模型；没有时 IsNull 为 true
        /// </summary>
        ModelInfo GetModelInfoById(int modelId);

        /// <summary>
        /// 所有模型，按模型ID排序
        /// </summary>
        IList<ModelInfo> GetModelList();

        /// <summary>
        /// 添加模型并建立它的表（只有 ID 列，自定义字段的列按字段类型加入）
        /// </summary>
        bool Add(ModelInfo modelInfo);

        /// <summary>
        /// 修改模型；字段列表中新增的自定义字段加为表的列
        /// </summary>
        bool Update(ModelInfo modelInfo);

        /// <summary>
        /// 删除模型、它的表和它与栏目的绑定
        /// </summary>
        bool Delete(int modelId);

        /// <summary>
        /// 模型中是否有内容
        /// </summary>
        bool ExistsContent(int modelId);

        /// <summary>
        /// 设置模型的一个开关（Disabled、EnableCharge、EnableSignin）
        /// </summary>
        bool SetSwitch(int modelId, string switchName, bool value);

        /// <summary>
        /// 写入模型的字段列表（List&lt;FieldInfo&gt; 的 XML）
        /// </summary>
        bool UpdateField(int modelId, string fieldXml);

        /// <summary>
        /// 是否已有此名称的模型
        /// </summary>
        bool ModelNameExists(string modelName);

        /// <summary>
        /// 数据库中是否已有此名称的表
        /// </summary>
        bool TableNameExists(string tableName);

        /// <summary>
        /// 最大的模型ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 栏目绑定的模型ID
        /// </summary>
        IList<int> GetModelIdListByNodeId(int nodeId);

        /// <summary>
        /// 绑定了模型的栏目ID
        /// </summary>
        IList<int> GetNodeIdListByModelId(int modelId);
    }
}
