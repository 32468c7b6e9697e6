namespace BriviNex.BaseLib.Threading.Utilities
{
    /// <summary>
    /// A static class with utilities for <see cref="System.Threading.WaitHandle"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class WaitHandleUtilities
    {
    }
}
