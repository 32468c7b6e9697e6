namespace BriviNex.BaseLib.Forms.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms.Design;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComponentModel.Design;
    using BriviNex.BaseLib.ComponentModel.Extensions;
    using BriviNex.BaseLib.Forms.Design.Extensions;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.LiveBinding;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Design-time settings for an instance of the <see cref="BindingExtender"/> class.
    /// </summary>
    [ComVisible(false)]
    public class BindingExtenderDesigner : ExtenderProviderDesigner
    {
        /// <summary>
        /// Created once in the constructor, so the cached verb collection always holds these same
        /// two instances.
        /// </summary>
        [NotNull]
        private readonly CommandVerb _designOfflineVerb;
        [NotNull]
        private readonly CommandVerb _designOnlineVerb;
        [NotNull]
        private readonly object _synchronize = new object();
        /// <summary>
        /// Built on the first read of Verbs and reused after that. The two verbs are added to it
        /// only once.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        private DesignerVerbCollection _verbs;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BindingExtenderDesigner()
        {
            // Failures inside either verb's action are routed to OnCommandVerbUnexpectedError.
            _designOnlineVerb = new CommandVerb(Resource1.BindingExtenderDesigner_Verbs_DesignOnline, DesignOnline,
                OnCommandVerbUnexpectedError, Commands.DesignOnline);
            _designOfflineVerb = new CommandVerb(Resource1.BindingExtenderDesigner_Verbs_DesignOffline, DesignOffline,
                OnCommandVerbUnexpectedError, Commands.DesignOffline);
        }

        /// <summary>
        /// Gets a reference to the component being designer.
        /// </summary>
        [CanBeNull]
        public BindingExtender BindingExtender
        {
            // A null component gives null here. A component of any other type throws
            // InvalidCastException.
            [Pure]
            get { return (BindingExtender)ExtenderProvider; }
        }

        /// <summary>Gets the design-time action lists supported by the component associated with the designer.</summary>
        /// <returns>The design-time action lists supported by the component associated with the designer.</returns>
        [ItemNotNull]
        public override DesignerVerbCollection Verbs
        {
            [Pure]
            get
            {
                // The lock makes concurrent first reads build and extend the collection only once.
                // Without it, the two verbs could be appended twice.
                lock (_synchronize)
                {
                    // Optimization
                    if (_verbs == null)
                    {
                        _verbs = base.Verbs;
                        _verbs.Add(_designOnlineVerb);
                        _verbs.Add(_designOfflineVerb);
                    }
                    return _verbs;
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ComponentDesigner"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void
            Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (BindingExtender != null)
            {
                // Detaches the handlers attached in UnsafeInitialize, so the extender stops
                // calling into this designer.
                BindingExtender.BindingErrors -= BindingExtenderOnBindingErrors;
                BindingExtender.BindingProvidersChanged -= BindingExtenderOnBindingProvidersChanged;
            }
        }

        /// <summary>
        /// Retrieves the designer verbs that will be available for the extendee
        /// </summary>
        /// <param name="extendee">The extendee to retrieve verbs for</param>
        /// <returns>A list of designer verbs</returns>
        [ItemNotNull]
        protected override DesignerVerbCollection GetExtendeeVerbs(IComponent extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            // Process the base class implementation first
            DesignerVerbCollection result = base.GetExtendeeVerbs(extendee);
            // We are interested only in controls
            if (!(extendee is System.Windows.Forms.Control))
                return result;
            // Get the design host
            IDesignerHost designerHost = BindingExtender.GetSiteService<IDesignerHost>();
            // It may happen that we do not manage to get the Design Host in circumstances when it should be available, 
            // such as on control creation in a dynamically constructed form; however, using those verbs will raise 
            // further exceptions. If the designer host cannot be retrieved, we bow out here as well.
            if (designerHost == null)
                return result;
            // Process all binders specific extender verbs
            foreach (IBindingProvider bindingProvider in BindingExtender.BindingProviders)
            {
                // Only providers that are AbstractBinder instances and have an
                // AbstractBinderDesigner add verbs. Other providers are skipped.
                AbstractBinder abstractBinder = bindingProvider as AbstractBinder;
                if (abstractBinder != null)
                {
                    AbstractBinderDesigner designer = designerHost.GetDesigner(abstractBinder) as AbstractBinderDesigner;
                    if (designer != null)
                        result.AddRange(designer.GetExtendeeVerbs(BindingExtender, extendee));
                }
            }
            // Add verbs that apply for all TagSyncBinders
            result.Add(new CommandVerb(Resource1.BindingExtenderDesigner_GetExtendeeVerbs_EditLiveBindings,
                delegate { EditBindings(extendee); }, OnCommandVerbUnexpectedError));
            // Both delegates capture this extendee. A verb acts on the component it was built for,
            // even if the selection has moved since.
            result.Add(new CommandVerb(Resource1.BindingExtenderDesigner_GetExtendeeVerbs_RemoveLiveBindings,
                delegate { RemoveBindings(extendee); }, OnCommandVerbUnexpectedError));

            return result;
        }

        /// <summary>
        /// Performs the initialization of the designer for the object.
        /// </summary>
        /// <param name="component">The component to be designed. In most cases, the component will already be sited.</param>
        protected override void UnsafeInitialize(IComponent component)
        {
            Always.RequiresNotNull(component, nameof(component));

            // BindingExtender is read through Component, so base initialization runs before the
            // handlers are attached.
            base.UnsafeInitialize(component);
            if (BindingExtender != null)
            {
                BindingExtender.BindingErrors += BindingExtenderOnBindingErrors;
                BindingExtender.BindingProvidersChanged += BindingExtenderOnBindingProvidersChanged;
            }
        }

        private void BindingExtenderOnBindingErrors([NotNull] object sender,
            [NotNull] BindingErrorsEventArgs bindingErrorsEventArgs)
        {
            // Without an IUIService, for example when the extender is not sited, the errors are
            // dropped and no dialog is shown.
            IUIService uiService = BindingExtender.GetSiteService<IUIService>();
            if (uiService == null)
                return;
            // The form is shown modally and disposed once the dialog closes.
            using (ErrorListForm errorListForm = new ErrorListForm())
            {
                errorListForm.Text = Resource1.BindingExtenderDesigner_BindingErrorsCaption;
                errorListForm.Exceptions = bindingErrorsEventArgs.BindingExceptions;
                uiService.ShowDialog(errorListForm);
            }
        }

        private void BindingExtenderOnBindingProvidersChanged([NotNull] object sender, 
            [NotNull] EventArgs eventArgs)
        {
            // The set of binders decides the binder-specific verbs, so the current extendee's
            // verbs are rebuilt. With no selection there is nothing to rebuild.
            if (SelectedExtendee != null)
                RefreshExtendeeVerbs(SelectedExtendee);
        }

        /// <summary>
        /// Switches to On-Line design in design-time.
        /// </summary>
        private void DesignOnline()
        {
            // The flag is set first and then reported, so the designer sees the new value.
            BindingExtender.OnlineDesign = true;
            BindingExtender.NotifyDesignerOfChange();
        }
        
        /// <summary>
        /// Returns to Off-Line design in design-time.
        /// </summary>
        private void DesignOffline()
        {
            BindingExtender.OnlineDesign = false;
            BindingExtender.NotifyDesignerOfChange();
        }

        private void EditBindings([NotNull] IComponent extendee)
        {
            // This may be null when the extender is not sited. It is passed on as is.
            IWindowsFormsEditorService editorService = Component.GetSiteService<IWindowsFormsEditorService>();
            BindingBag bindingBag = BindingExtender.GetBindingBag(extendee);
            BindingBagEditor test = new BindingBagEditor();
            BindingBag editedBindingBag = test.EditBindingBag(editorService, extendee,
                BindingExtender.Container, bindingBag, true);
            // A null result leaves the stored bindings and the designer state untouched.
            if (editedBindingBag == null)
                return;
            // The bag is stored through the extender for this extendee, so both the extender and
            // the extendee are reported as changed.
            BindingExtender.SetBindingBag(extendee, editedBindingBag);
            BindingExtender.NotifyDesignerOfChange();
            extendee.NotifyDesignerOfChange();
        }

        private void RemoveBindings([NotNull] IComponent extendee)
        {
            // Binding components must be removed while the bag still lists them, because
            // ResetBindingBag runs afterwards. Without a container the bag is still reset, but no
            // components are removed.
            IContainer container = BindingExtender.Container;
            if (container != null)
            {
                foreach (IAbstractBinding abstractBinding in BindingExtender.GetBindingBag(extendee).Bindings)
                {
                    IComponent component = abstractBinding as IComponent;
                    if (component != null)
                        container.Remove(component);
                }
            }
            BindingExtender.ResetBindingBag(extendee);
            BindingExtender.NotifyDesignerOfChange();
            extendee.NotifyDesignerOfChange();
        }

        /// <summary>Verifies that the object invariant holds true for this instance.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
