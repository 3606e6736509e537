/*
 * Flags a content item as study material and gives its study time in minutes.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 学习资料（学习记录管理模块使用）
    /// </summary>
    public interface IStudyMaterial
    {
        int ContentId { get; set; }

        bool IsStudyMaterial { get; set; }

        /// <summary>
        /// 学习时长（分钟）
        /// </summary>
        int? StudyMaterialTime { get; set; }
    }
}
