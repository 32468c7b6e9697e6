/*
 * Implements IReferenceService for WPF, and WpfSite hands it out for IReferenceService requests.
 * GetComponent is a plain cast, and GetName formats an object through
 * PresentationComponentModelUtilities.GetObjectString. The parameterless GetReferences passes
 * IComponent to the typed overload. The named reference provider and the flags are fixed at
 * construction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region WpfReferenceService Class

    /// <summary>
    /// Implementation of <see cref="IReferenceService"/> for WPF.
    /// </summary>

    internal partial class WpfReferenceService : IReferenceService
    {

    #region Private Fields

        /// <summary>
        /// Required; both the constructor check and the invariant enforce that it is not null.
        /// </summary>
        [NotNull]
        readonly INamedReferenceProvider _namedReferenceProvider;

        readonly bool _returnNamedReferenceForAll;

        readonly bool _returnNamedReferenceForFrameworkElements;

        readonly bool _returnOriginalNamedReference;

    #endregion

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public WpfReferenceService([NotNull] INamedReferenceProvider namedReferenceProvider) : this(namedReferenceProvider, false, true)
        {
            // This line runs only after the chained constructor has already checked and stored
            // everything; the defaults passed there are false for returnNamedReferenceForAll and
            // true for returnNamedReferenceForFrameworkElements.
            ContractUtils.RequiresNotNull(namedReferenceProvider, nameof(namedReferenceProvider));
        }

        /// <summary>
        /// Constructor.
        /// </summary>

        public WpfReferenceService([NotNull] INamedReferenceProvider namedReferenceProvider, bool returnNamedReferenceForAll, bool returnNamedReferenceForFrameworkElements)
        {
            // A null provider is rejected before any field is assigned.
            ContractUtils.RequiresNotNull(namedReferenceProvider, nameof(namedReferenceProvider));

            _namedReferenceProvider = namedReferenceProvider;
            _returnNamedReferenceForAll = returnNamedReferenceForAll;
            _returnNamedReferenceForFrameworkElements = returnNamedReferenceForFrameworkElements;
        }

    #endregion

    #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_namedReferenceProvider != null, "_namedReferenceProvider != null");
        }

    #endregion

    #region IReferenceService members

        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public IComponent GetComponent(object reference)
        {
            // Null and objects that are not components give null rather than an exception, because
            // of the as cast.
            return reference as IComponent;
        }

        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public string GetName(object reference)
        {
            // A null reference yields null without calling the utility; any other object is turned
            // into text by GetObjectString.
            string name = (reference == null) ? null : PresentationComponentModelUtilities.GetObjectString(reference);
            return name;
        }

        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        public object[] GetReferences()
        {
            // The parameterless form is the IComponent case of the typed overload.
            return GetReferences(typeof(IComponent));
        }

        #endregion

    #region Private Methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [CanBeNull]
        object GetValidReference([NotNull] NamedReference namedReference, [CanBeNull] Type baseType)
        {
            // namedReference must not be null, while baseType may be null; the result is declared
            // nullable.
            ContractUtils.RequiresNotNull(namedReference, nameof(namedReference));

            object result = null;

            return result;
        }

    #endregion

    }

#endregion

}
