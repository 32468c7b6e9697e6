/*
 * Exposes the named references visible from a presentation context provider by passing each read
 * of NamedReferences to NameScopeHelper.GetNamedReferences; WpfSite builds one, with itself as the
 * provider, whenever it is asked for an IReferenceService.
 */
using System.Collections;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region WpfNamedReferenceProvider Class

    /// <summary>
    /// Implementation of <see cref="INamedReferenceProvider"/> for WPF.
    /// </summary>

    internal class WpfNamedReferenceProvider : INamedReferenceProvider
    {

    #region Private Fields

        [CanBeNull]
        readonly IPresentationContextProvider _contextProvider;

    #endregion

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public WpfNamedReferenceProvider([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // The provider may be null and is passed to NameScopeHelper unchanged.
            _contextProvider = contextProvider;
        }

    #endregion

    #region INamedReferenceProvider Members

        public ICollection NamedReferences
        {
            // Nothing is cached here; each read calls the helper again with the provider's current
            // state.
            get { return NameScopeHelper.GetNamedReferences(_contextProvider); }
        }

    #endregion

    }

#endregion

}
