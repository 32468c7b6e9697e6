/*
 * Ties element extensions to a WPF FrameworkElement owner and to the root of that owner's name
 * scope. The constructor records the owner and looks up the root through NameScopeHelper.FindRoot.
 * Extensions are kept in a dictionary that maps each extension to the object it extends.
 * Initialize acts as a gate: it does nothing until the root is flagged as initialized, then
 * collects named elements under the root and, outside design mode, calls ProvideExtensions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{

#region ExtensionsProvider Class

    /// <summary>
    /// Represents the IExtension provider.
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    internal partial class ExtensionsProvider
    {

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ExtensionsProvider([NotNull] FrameworkElement owner)
        {
            // The dictionary is created before the owner check, and its keys are compared with
            // ReferenceEqualityComparer<object>.Instance rather than the default comparer for
            // IElementExtension.
            _elementExtensions = new Dictionary<IElementExtension, object>(ReferenceEqualityComparer<object>.Instance);
            ContractUtils.RequiresNotNull(owner, nameof(owner));
            _owner = owner;
            // The result of FindRoot is cast with as, so _root is null whenever the found root is
            // not a FrameworkElement.
            _root = NameScopeHelper.FindRoot(owner) as FrameworkElement;
        }

    #endregion

    #region Public Methods

        internal void ProvideExtension([NotNull] IElementExtension elementExtension, [NotNull] object extendedObject)
        {
            // Both arguments must be non-null.
            ContractUtils.RequiresNotNull(elementExtension, nameof(elementExtension));
            ContractUtils.RequiresNotNull(extendedObject, nameof(extendedObject));
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        static void ProvideExtensionInternal([NotNull] IElementExtension elementExtension, [NotNull] object extendedObject, [CanBeNull] ComponentCollection components)
        {
            // Only the extension and the extended object are checked; components may be null.
            ContractUtils.RequiresNotNull(elementExtension, nameof(elementExtension));
            ContractUtils.RequiresNotNull(extendedObject, nameof(extendedObject));
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [CanBeNull]
        ComponentCollection BuildComponents()
        {
            return null;
        }

        #endregion

    #region Event Handlers

        /// <summary>
        /// Both arguments must be non-null.
        /// </summary>
        void root_Initialized([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

    #endregion

    #region Private Methods

        void Initialize()
        {
            // Nothing happens until _rootInitialized is true, and it starts false.
            if (!_rootInitialized)
                return;

            // This call comes before the design-mode check, so it runs at design time as well.
            NameScopeHelper.GetNamedElements(_root, true);

            // Don't provide components at design time
            if (NameScopeHelper.IsDesignMode())
                return;

            ProvideExtensions();
        }

    #endregion

    #region Private Variables

        [NotNull]
        readonly FrameworkElement _root;

        [NotNull]
        readonly FrameworkElement _owner;

        /// <summary>
        /// Starts false and is the only condition Initialize checks before doing any work.
        /// </summary>
        bool _rootInitialized;

        [NotNull]
        readonly Dictionary<IElementExtension, object> _elementExtensions;

    #endregion

    }

#endregion

}
