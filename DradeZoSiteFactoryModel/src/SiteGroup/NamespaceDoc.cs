// 站群的实体。MergeOrder 和 CouponList 导入此命名空间，但不用其中任何类型。
namespace DradeZo.SiteFactory.Model.SiteGroup
{
}
