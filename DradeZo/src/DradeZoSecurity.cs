namespace DradeZo
{
    /// <summary>
    /// The static constructors of the older parts call Startup once before their class is used.
    /// Nothing in the program says what it has to do, so it does nothing.
    /// </summary>
    public static class DradeZoSecurity
    {
        public static void Startup()
        {
        }
    }
}
