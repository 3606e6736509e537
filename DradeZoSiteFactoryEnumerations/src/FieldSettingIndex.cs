/*
 * Index of a field-setting item: RegionType is 0 and FullFieldName is 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 字段设置项的序号
    /// </summary>
    public enum FieldSettingIndex
    {
        RegionType = 0,
        FullFieldName = 1
    }
}
