namespace DradeZo.Foundation.Abstractions
{
    /// <summary>
    /// A class that implements this marker is registered in the service container by the host's assembly scan
    /// (scoped, as itself and as each interface it implements).
    /// </summary>
    public interface IInjectedService
    {
    }
}
