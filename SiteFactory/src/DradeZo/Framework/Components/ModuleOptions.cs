namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点启用的模块
    /// </summary>
    [System.Flags]
    public enum ModuleOptions
    {
        EnableSupervisionComment = 1
    }
}
