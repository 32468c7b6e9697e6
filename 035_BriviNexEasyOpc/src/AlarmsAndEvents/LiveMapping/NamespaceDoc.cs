using System.Runtime.CompilerServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// Provides LiveMapping attributes. Intended for internal use.
    /// </summary>
    internal class NamespaceDoc
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }

        #endregion
    }
}
