using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Design
{
    /// ------------------------------------------------------------------------------------------------
    /// <summary>
    /// Provides a user interface for editing a <see cref="BindingBag"/>.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// ------------------------------------------------------------------------------------------------
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class BindingBagEditor : FormsUITypeEditor
    {
        #region Public Properties

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets or sets the binding provider used to create new items.
        /// </summary>
        /// <seealso cref="CreateItem"/>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        public IBindingProvider BindingProvider { get; set; }

        #endregion

        #region Protected Properties

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the component being edited, if the editor is editing a specific component only;
        /// <c>null</c> otherwise.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        protected IComponent Component { get; private set; }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the container.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        protected IContainer Container { get; private set; }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets or sets the site in which the editor is acting, if editing in the designer;
        /// <c>null</c> otherwise.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        public ISite Site { get; protected set; }

        #endregion

        #region Public Methods

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates the item to be added.
        /// </summary>
        /// <param name="itemType">The type of item.</param>
        /// <returns>
        /// The item to be added.
        /// </returns>
        /// <remarks>
        /// The new item is created by the current binding provider (<see cref="BindingProvider"/>).
        /// </remarks>
        /// <seealso cref="BindingProvider"/>
        /// --------------------------------------------------------------------------------------------
        [NotNull]
        public virtual object CreateItem([NotNull] Type itemType)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));
            // The provider comes from the edited bag, so editing a bag without one makes this
            // throw. The new binding's target is the edited component, or null when no specific
            // component is edited.
            Always.RequiresStateNotNull(BindingProvider, Resource1.BindingBagEditor_CreateItem_NullBindingProvider);

            // Create the binding.
            var binding = BindingProvider.CreateBinding(itemType);

            // Assign a default target component.
            binding.ValueTarget.TargetComponent = Component;

            // Return the created binding.
            return binding;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Called when an item is added to the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// --------------------------------------------------------------------------------------------
        public virtual void OnAddingItem([NotNull] object item)
        {
            // Only IComponent items are added, and only while a container is known; other items
            // are left alone. Components added here are not in the snapshot, so a cancel removes
            // them again.
            Always.RequiresNotNull(item, nameof(item));

            // Add the item to the container.
            if (Container != null)
            {
                // We have a Component referenced; the container is expected to exist as well;
                // if not, do not add to a container.
                if (item is IComponent component)
                {
                    // Add it.
                    Container.Add(component);
                }
            }
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Edits the passed binding bag.
        /// </summary>
        /// <param name="editorService">The editor service.</param>
        /// <param name="component">The component with which this editor is associated.</param>
        /// <param name="container">The container.</param>
        /// <param name="bindingBag">The current binding bag.</param>
        /// <param name="singleTarget">
        /// If <c>true</c>, the bindings are limited to a single target component, and the target cannot
        /// be edited.
        /// </param>
        /// <returns>
        /// The new binding bag contents; <b>null</b> in case the user canceled making the changes.
        /// </returns>
        /// <seealso cref="UnsafeEditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)"/>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        public BindingBag EditBindingBag([CanBeNull] IWindowsFormsEditorService editorService, [CanBeNull] IComponent component,
            [CanBeNull] IContainer container, [CanBeNull] BindingBag bindingBag, bool singleTarget)
        {
            // A BindingExtender is never treated as the specific component, so bindings created
            // while editing it get no default target.
            Component = (component is BindingExtender) ? null : component;
            Site = component?.Site;
            Container = container;

            var valueBeingEdited = bindingBag?.Bindings;
            var originalList = new List<KeyValuePair<AbstractBinding, string>>();
            // OfType also drops null entries and anything that is not an AbstractBinding, so such
            // entries never reach the returned bag. The site name is read now because the original
            // is removed from the container below and is re-added under this name on cancel.
            if (valueBeingEdited != null)
            {
                // This filtering is necessary, since the user could accidentally select a single component
                // bound on more target components, which would yield repetitions. This could be actually
                // useful, but actually does not work.
                originalList.AddRange(valueBeingEdited
                    .OfType<AbstractBinding>()
                    .Distinct(ReferenceEqualityComparer<AbstractBinding>.Default)
                    .Select(abstractBinding => new KeyValuePair<AbstractBinding, string>(abstractBinding,
                        abstractBinding?.Site?.Name)));
            }

            // Null when no bag is passed; then GetNewItemTypes yields an empty list and CreateItem
            // throws.
            BindingProvider = bindingBag?.BindingProvider;

            // Snapshot of the container taken before any replacement. ToArray fixes it, so later
            // Add and Remove calls do not change it; on cancel it decides what gets removed.
            var originalComponents = container?.Components?.Cast<IComponent>().ToArray();

            // Make a clone of the value. The form will edit it, but eventually the clone get garbage
            // collected. The caller gets a new collection of cloned items if the user wants so.
            var clonedItems = new List<AbstractBinding>();
            // Each original is replaced in the container by its clone under the original's site
            // name, so the designer works on the clones and the originals stay intact for a
            // cancel. The original is removed before the clone is added so that the name is free
            // again.
            foreach (var kvp in originalList)
            {
                var clonedItem = (AbstractBinding)((ICloneable)kvp.Key).Clone();
                clonedItems.Add(clonedItem);

                // The Clone method does not copy components.
                // Therefore, we need to replace the item.
                // This is confusing in the case of the design-time component, since the component appears
                // to be changed while editing. But we must.
                if (container != null)
                {
                    container.Remove(kvp.Key);
                    container.Add(clonedItem, kvp.Value);
                }
            }

            // Create the form.
            BindingBagEditorForm bindingBagEditorForm = CreateCollectionForm();

            // Preset the list to edit.
            bindingBagEditorForm.BindingList = clonedItems;
            bindingBagEditorForm.BindingBagEditor = this;
            // With singleTarget the form may not change a binding's target.
            bindingBagEditorForm.AllowChangeTarget = !singleTarget;

            // Display the form as a dialog box.
            DialogResult dialogResult =
                (editorService != null)
                ? editorService.ShowDialog(bindingBagEditorForm)
                : bindingBagEditorForm.ShowDialog();
            // Any result other than OK, including closing the window, counts as a cancel.
            bool cancelled = (dialogResult != DialogResult.OK);

            // Was the form cancelled?
            if (cancelled)
            {
                // Yes: restore the changes made.
                if ((container != null) && (originalComponents != null))
                {
                    // First, remove all newly added components
                    if (container.Components != null)
                    {
                        // On cancel, every component not in the snapshot is removed. That takes
                        // out the clones put in place of the originals, and anything added through
                        // OnAddingItem while the dialog was open. ToList builds the selection
                        // first, because removing while enumerating Components would change the
                        // sequence being read.
                        foreach (IComponent component2 in container.Components.Cast<IComponent>()
                            .Where(c => !originalComponents.ContainsReference(c)).ToList())
                        {
                            container.Remove(component2);
                        }
                    }

                    // Then add back the originals.
                    foreach (var kvp in originalList)
                    {
                        // This does not copy components, but that is OK, since we have not
                        // changed any existing components.
                        container.Add(kvp.Key, kvp.Value);
                    }
                }
                // Null tells the caller nothing changed. Without a container the originals were
                // never removed, so dropping the clones is all the restoring needed.
                return null;
            }

            // Return the cloned and modified bindings.
            return new BindingBag(BindingProvider, clonedItems.Cast<IAbstractBinding>().ToArray());
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the available new item types.
        /// </summary>
        /// <returns>
        /// The available new item types
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [NotNull]
        public virtual IEnumerable<Type> GetNewItemTypes()
        {
            // A fresh list on each call, empty when there is no provider.
            var list = new List<Type>();
            if (BindingProvider != null)
            {
                list.AddRange(BindingProvider.GetBindingTypes());
            }
            return list;
        }

        #endregion

        #region Protected Methods

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates an instance of a <see cref="BindingBagEditorForm"/> to use as the top-level
        /// form for editing collections.
        /// </summary>
        /// <returns>
        /// An instance of a <see cref="BindingBagEditorForm"/> to use as a top-level window
        /// for editing the <see cref="BindingBag"/>.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [NotNull]
        protected virtual BindingBagEditorForm CreateCollectionForm()
        {
            return new BindingBagEditorForm();
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Implements mid-level functionality of <see cref="UnsafeEditValue(ITypeDescriptorContext,IServiceProvider,object)"/>.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="provider">
        /// The provider.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <remarks>
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override object UnsafeEditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            if (provider == null)
            {
                return value;
            }

            // Without a provider or an editor service no dialog is shown and the value comes back
            // unchanged.
            if (!(provider.GetService(typeof(IWindowsFormsEditorService))
                    is IWindowsFormsEditorService windowsFormsEditorService))
            {
                return value;
            }

            var component = context?.Instance as IComponent;
            var container = context?.Container;

            var bindingBag = value as BindingBag;
            var modifiedBindingBag = EditBindingBag(windowsFormsEditorService, component, container, bindingBag, component is not null and not BindingExtender);

            // This method has a strong contract, so do not return null.
            if (modifiedBindingBag == null)
            {
                // A cancel hands back the bag that came in, so the property keeps its value.
                return bindingBag;
            }

            // Either the actual one, or a new one (if the value type is read-only,
            // and the job has already been done by SetValue).
            return modifiedBindingBag;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets an unchecked value indicating the editing style of the Edit property.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.
        /// </param>
        /// <returns>
        /// Returns <see cref="UITypeEditorEditStyle.Modal"/> if the method that calls this method
        /// is <see cref="Safe.GetEditStyle"/>.
        /// </returns>
        /// <remarks>
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when there is an instance to edit; otherwise the base style applies.
            if ((context != null) && (context.Instance != null))
            {
                return UITypeEditorEditStyle.Modal;
            }

            return base.UnsafeGetEditStyle(context);
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns an unchecked value indicating whether the editor is capable to painting 
        /// a representation of the given value.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext" /> that indicates the requested editing
        /// style; can be used to gain more context information.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> to indicate that the method <see cref="UnsafePaintValue"/>
        /// is implemented.
        /// </returns>
        /// <remarks>
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override bool UnsafeGetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Paints the value, without checking whether <paramref name="e"/> is not <c>null</c>.
        /// </summary>
        /// <param name="e">The <see cref="PaintValueEventArgs"/> instance containing the event data.</param>
        /// <remarks>
        /// For more information about painting a value, refer to <see cref="UITypeEditor.PaintValue(PaintValueEventArgs)"/>.
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override void UnsafePaintValue(PaintValueEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // Determine if the value is a collection.
            if (!(e.Value is BindingBag bindingBag))
            {
                // No: call the base implementation, which paints the name of the type.
                base.UnsafePaintValue(e);
                return;
            }

            // Determine if the collection items are of the same type.
            Type type = null;
            // An empty bag leaves type null, so it is painted by the base implementation just like
            // a bag of mixed types.
            foreach (IAbstractBinding item in bindingBag.Bindings)
            {
                Type itemType = item.GetType();
                if (type == null)
                {
                    // Assume that the item's type is the type common to all items.
                    type = itemType;
                }
                else if (itemType != type)
                {
                    // At least one item has a different type. Stop checking and indicate that
                    // there is no common type.
                    type = null;
                    break;
                }
            }

            // Check if we have a common type.
            if (type == null)
            {
                // No: call the base implementation, which paints the name of the type.
                base.UnsafePaintValue(e);
                return;
            }

            // Retrieve the image for the type.
            Bitmap bitmap = AbstractBindingEditor.GetBindingTypeBitmap(type);
            // Without a bitmap nothing is painted at all, not even the base text.
            if (bitmap == null)
            {
                return;
            }

            // Determine a rectangle into which the image would fit as a square (width = height).
            Rectangle rectangle = e.Bounds;
            // Centres a square of the bounds' height horizontally. Bounds at left 0, 40 wide and
            // 16 high give left 0 + (40 - 16) / 2 = 12 and a 16 by 16 square. When the bounds are
            // narrower than they are high, the offset is negative and the square overhangs on both
            // sides.
            rectangle = new Rectangle(rectangle.Left + (rectangle.Width - rectangle.Height) / 2, rectangle.Top,
               rectangle.Height, rectangle.Height);

            // Adorn the image.
            bitmap.MakeTransparent();

            // Paint the image onto the canvas.
            if (e.Graphics == null)
            {
                return;
            }
            e.Graphics.DrawImage(bitmap, rectangle);
        }

        #endregion
    }
}
