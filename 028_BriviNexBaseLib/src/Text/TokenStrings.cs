namespace BriviNex.BaseLib.Text
{
    /// <summary>
    /// A static class with utilities for token strings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TokenStrings
    {
    }
}
