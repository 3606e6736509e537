// A namespace that data-access classes import and that holds none of the types the code names.
namespace DradeZo.Framework.Components.Cache
{
}
