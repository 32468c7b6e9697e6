using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// A static class with utilities for <see cref="System.Int32"/>.
    /// </summary>
    [ComVisible(false)]
    public static class Int32Utilities
    {
    }
}
