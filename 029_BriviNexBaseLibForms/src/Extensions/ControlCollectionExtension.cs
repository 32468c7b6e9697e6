using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for ControlCollection class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class ControlCollectionExtension
    {
        /// <summary>
        /// Clear the collection, optionally disposing all the contained objects.
        /// </summary>
        /// <param name="controlCollection"></param>
        /// <param name="dispose"></param>
        /// <exception cref="ArgumentNullException"><paramref name="controlCollection"/> is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Clear([NotNull] this Control.ControlCollection controlCollection, bool dispose)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(controlCollection, "controlCollection");
        }
    }
}
