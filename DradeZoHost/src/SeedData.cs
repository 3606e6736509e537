using System;

namespace DradeZo.Host
{
    public static class SeedData
    {
        public static void Seed(IServiceProvider provider)
        {
        }
    }
}
