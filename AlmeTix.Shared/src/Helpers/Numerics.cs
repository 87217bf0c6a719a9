using System;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Numbers shared across the app. Rand is one Random for the whole app; views built in code
    /// take their ids from it (imported with "using static").
    /// </summary>
    public static class Numerics
    {
        public static Random Rand { get; } = new Random();
    }
}
