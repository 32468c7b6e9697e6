using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines a contract between the <see cref="IBrowsePresentation">browse presentation</see> object and its host.
    /// </summary>
    /// <seealso cref="IBrowsePresentation"/>
    /// <preliminary/>
    /// <note type="inheritors">
    /// In most situations, you will not need to inherit from this interface to implement your own browse presentation host,
    /// because most browse presentation hosts are internal, private or provided by the base classes.
    /// </note>
    [ContractClass(typeof(IBrowsePresentationHostContract))]
    [ComVisible(false)]
    public interface IBrowsePresentationHost
    {

        /// <summary>
        /// (Re-)draws the whole browsing form based on the provided configuration parameters.
        /// </summary>
        /// <param name="configuration">Form configuration parameters.</param>
        /// <remarks>
        /// Normally, the form gets (re-)drawn automatically when the root node changes (i.e. on
        /// entering a new node). However, in order to update the form when it is opened (because the current
        /// environment changed) or the form's appearance has to be changed in some other way, this method is to be used.
        /// </remarks>
        void Redraw([NotNull] BrowsePresentationHostConfigurationObject configuration);
    }

    /// <summary>
    /// Contract class for the interface; its checks apply to every Redraw implementation and it is
    /// never instantiated.
    /// </summary>
    [ContractClassFor(typeof(IBrowsePresentationHost))]
    internal abstract class IBrowsePresentationHostContract : IBrowsePresentationHost
    {
        #region IBrowsePresentationHost Members

        /// <summary>
        /// Callers must pass a configuration, and every column width entry in it is expected to be
        /// non-null.
        /// </summary>
        void IBrowsePresentationHost.Redraw(BrowsePresentationHostConfigurationObject configuration)
        {
            Contract.Requires(configuration != null);
            // Assert, not Requires: the checker assumes this holds for the caller's data rather
            // than demanding the caller prove it.
            Contract.Assert(ArrayUtilities.TrueForAll(configuration.ColumnWidths, columnWidth => columnWidth != null));
        }

        #endregion
    }
}
