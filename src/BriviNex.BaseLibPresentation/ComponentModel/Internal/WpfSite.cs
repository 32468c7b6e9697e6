/*
 * An ISite for a WPF object that also carries a presentation context. The owner is fixed at
 * construction and is exposed as Component only when it implements IComponent; there is no
 * container, and design mode comes from NameScopeHelper. GetService answers only
 * IReferenceService, building a WpfReferenceService over a WpfNamedReferenceProvider that reads
 * names through this site, so name lookups follow whatever context is current. Replacing the
 * context runs OnPresentationContextChanged both before and after the assignment.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region WpfSite Class

    /// <summary>
    /// Implementation of <see cref="ISite"/> for WPF.
    /// </summary>

    internal class WpfSite : ISite, IServiceProvider, IPresentationContextProvider
    {

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public WpfSite([NotNull] object owner)
        {
            // A null owner is rejected; the invariant requires it to stay non-null.
            ContractUtils.RequiresNotNull(owner, nameof(owner));
            _owner = owner;
        }

    #endregion

    #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_owner != null, "_owner != null");
        }

    #endregion

    #region ISite Members

        /// <summary>
        /// Starts as the empty string rather than null, although it can be set to null.
        /// </summary>
        [CanBeNull]
        public String Name { get; set; } = "";
        #endregion

    #region IServiceProvider Members

        [CanBeNull]
        public Object GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // Each request creates a new service and provider pair, and any other service type
            // yields null.
            if (serviceType == typeof(IReferenceService))
            {
                // The provider receives this site as its IPresentationContextProvider, so lookups
                // use the site's context at the moment they run.
                return new WpfReferenceService(new WpfNamedReferenceProvider(this));
            }
            return null;
        }

    #endregion

    #region ISite members

        [CanBeNull]
        public IComponent Component
        {
            get
            {
                // Null when the owner does not implement IComponent.
                return _owner as IComponent;
            }
        }

        public IContainer Container
        {
            get
            {
                // Always null: this site belongs to no IContainer.
                return null;
            }
        }

        public Boolean DesignMode
        {
            get
            {
                return NameScopeHelper.IsDesignMode();
            }
        }

    #endregion

    #region IPresentationContextProvider members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPresentationContext PresentationContext
        {
            get
            {
                return _presentationContext;
            }
            set
            {
                // The hook runs with before = true while the old context can still be read, then
                // the value is assigned, then the hook runs with before = false. Assigning the
                // same value again still triggers both calls.
                OnPresentationContextChanged(true);
                _presentationContext = value;
                OnPresentationContextChanged(false);
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IPresentationContext _presentationContext;
    #endregion

    #region Protected Methods

        /// <summary>
        /// Empty here, and virtual so a derived site can react around a context switch by reading
        /// PresentationContext for the old or the new value, depending on before.
        /// </summary>
        protected virtual void OnPresentationContextChanged(bool before)
        {
        }

    #endregion

        #region Private Fields

        [NotNull]
        readonly object _owner;

    #endregion
    }

#endregion

}
