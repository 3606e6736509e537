// Namespaces that pages import and that hold none of the enums the code names.
namespace DradeZo.SiteFactory.Enumerations.Shop
{
}

namespace DradeZo.SiteFactory.Enumerations.Extend
{
}

namespace DradeZo.SiteFactory.Enumerations.Accessories
{
}
