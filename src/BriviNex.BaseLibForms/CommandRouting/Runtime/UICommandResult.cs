/*
 * Routing outcomes; None, declared first, is the enum's zero default.
 */
namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum UICommandResult
    {
        None,
        WasProcessed,
        ContinueRouting
    }
}
