namespace DradeZo.Modules.Common.PetitionPush
{
    /// <summary>
    /// 内容推送助手（后台内容控制器注入，当前没有调用它的成员）
    /// </summary>
    public interface IPetitionPushHelper
    {
    }
}
