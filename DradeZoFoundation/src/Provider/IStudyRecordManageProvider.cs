namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 学习记录管理模块提供的学习时长设置
    /// </summary>
    public interface IStudyRecordManageProvider
    {
        /// <summary>
        /// 节点中学习资料的默认学习时长（分钟）
        /// </summary>
        int GetDefaultStudyMaterialTime(int nodeId);
    }
}
