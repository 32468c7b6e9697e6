using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// The action that the object testbed form performs when it is shown.
    /// </summary>
    [ComVisible(false)]
    public enum ObjectTestbedFormAction
    {
        /// <summary>
        /// No action.
        /// </summary>
        None,

        /// <summary>
        /// Uses the type entered (as the "Use Type" button does).
        /// </summary>
        UseType,

        /// <summary>
        /// Creates an instance of the type (as the "Instantiate" button does).
        /// </summary>
        Instantiate,
    }
}
