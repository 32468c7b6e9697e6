namespace BriviNex.BaseLib.Forms.Design
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComponentModel.Design;
    using BriviNex.BaseLib.ComponentModel.Extensions;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Testing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Designer class provides design-time settings for an extender that extends windows forms controls.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ExtenderProviderDesigner : FormsComponentDesigner
    {
        /// <summary>
        /// Gets a reference to the extender provider being designed.
        /// </summary>
        [CanBeNull]
        public IExtenderProvider ExtenderProvider
        {
            // A component that does not implement IExtenderProvider throws InvalidCastException
            // here.
            get { return (IExtenderProvider)Component; }
        }

        /// <summary>
        /// Gets a reference to the currently selected extendee.
        /// </summary>
        /// <remarks>
        /// The designer tracks selection service to catch change of selection, and then it creates or removes designer verbs
        /// </remarks>
        [CanBeNull]
        public IComponent SelectedExtendee
        {
            get
            {
                return _selectedExtendee;
            }
            // Setting the same reference again is a no-op, so the menu is not rebuilt. Setting
            // null only removes the old verbs.
            private set
            {
                // Optimization
                if (ReferenceEquals(value, _selectedExtendee))
                    return;
                // Remove the old verbs
                RemoveExtendeeVerbs();
                // Create new verbs
                _selectedExtendee = value;
                if (_selectedExtendee != null)
                {
                    // GetExtendeeVerbs is virtual, so derived designers decide which verbs appear.
                    DesignerVerbCollection newExtendeeVerbs = GetExtendeeVerbs(_selectedExtendee);
                    AddExtendeeVerbs(newExtendeeVerbs);
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ComponentDesigner"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (SelectionService != null)
                SelectionService.SelectionChanged -= SelectionServiceOnSelectionChanged;
            // Takes this designer's extendee verbs out of the menu service so they do not outlive
            // it.
            RemoveExtendeeVerbs();
        }

        /// <summary>
        /// Retrieves the designer verbs that will be available for the extendee
        /// </summary>
        /// <param name="extendee">The extendee to retrieve verbs for</param>
        /// <returns>A list of designer verbs</returns>
        [ItemNotNull]
        [NotNull]
        protected virtual DesignerVerbCollection GetExtendeeVerbs([NotNull] IComponent extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            // A fresh, empty collection on every call. Overrides may add to it freely.
            return new DesignerVerbCollection();
        }

        /// <summary>
        /// Refreshes the list of extendee verbs.
        /// </summary>
        /// <param name="extendee">The extendee to refresh verbs for.</param>
        protected void RefreshExtendeeVerbs([NotNull] IComponent extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            // Use this when the verb set changes for the same extendee. The SelectedExtendee
            // setter ignores an unchanged reference.
            RemoveExtendeeVerbs();
            DesignerVerbCollection newExtendeeVerbs = GetExtendeeVerbs(extendee);
            AddExtendeeVerbs(newExtendeeVerbs);
        }

        /// <summary>
        /// Performs the initialization of the designer for the object.
        /// </summary>
        /// <param name="component">The component to be designed. In most cases, the component will already be sited.</param>
        protected override void UnsafeInitialize([NotNull] IComponent component)
        {
            Always.RequiresNotNull(component, nameof(component));

            base.UnsafeInitialize(component);
            // Without a selection service, selection is never tracked and no extendee verbs are
            // shown.
            SelectionService = component.GetSiteService<ISelectionService>();
            if (SelectionService != null)
                SelectionService.SelectionChanged += SelectionServiceOnSelectionChanged;
        }

        [CanBeNull]
        private ISelectionService SelectionService { get; set; }

        private void AddExtendeeVerbs([ItemNotNull][NotNull] DesignerVerbCollection extendeeVerbs)
        {
            if (Component == null)
                return;
            IMenuCommandService menuCommandService = Component.GetSiteService<IMenuCommandService>();
            if (menuCommandService != null)
            {
                // Every item must be a CommandVerb. Any other DesignerVerb throws
                // InvalidCastException on the cast.
                foreach (CommandVerb commandVerb in extendeeVerbs)
                    menuCommandService.AddVerb(commandVerb);
            }
            // The verbs are recorded even without a menu service, so removal later stays paired
            // with this call.
            _currentExtendeeVerbs = extendeeVerbs;
        }

        private void RemoveExtendeeVerbs()
        {
            if (_currentExtendeeVerbs == null)
                return;
            // No component means no site to reach the menu service, so the recorded verbs are
            // kept.
            if (Component == null)
                return;
            IMenuCommandService menuCommandService = Component.GetSiteService<IMenuCommandService>();
            if (menuCommandService != null)
            {
                foreach (CommandVerb commandVerb in _currentExtendeeVerbs)
                    menuCommandService.RemoveVerb(commandVerb);
            }
            // Cleared even when no menu service was found, so the same verbs are never removed
            // twice.
            _currentExtendeeVerbs = null;
        }

        private void SelectionServiceOnSelectionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            IComponent component = null;
            // Only the primary selection counts when several components are selected.
            object primarySelection = SelectionService.PrimarySelection;
            // We need to check CanExtend, otherwise with a selection of two sliders (one of which being the selected extendee)
            // we would receive extendee being the one of the two.
            if (primarySelection != null && ExtenderProvider.CanExtend(primarySelection))
                component = primarySelection as IComponent;
            // A selection that cannot be extended gives null, which withdraws the current extendee
            // verbs.
            SelectedExtendee = component;
        }

        [CanBeNull]
        [ItemNotNull]
        private DesignerVerbCollection _currentExtendeeVerbs;
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IComponent _selectedExtendee;
    }
}
