namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
	/// <summary>
    /// 在学习资料中包含的文章 视图模型
    /// </summary>
    public class StudySetContentStudyMaterialViewModel : StudyMaterialViewModel
    {
    }
}
