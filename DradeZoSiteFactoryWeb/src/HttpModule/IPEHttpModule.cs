/*
 * Contract for modules that PEApplication creates from configuration, calls Init on with itself
 * while loading, and calls Remove on from RemoveAll.
 */
using System.Web;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Web.HttpModule
{
    public interface IPEHttpModule
    {
        void Init(PEApplication context);

        void Add(PEApplication context);

        void Remove(PEApplication context);

        void Dispose();

    }
}
