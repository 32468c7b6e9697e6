#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

#endregion

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// A <strong>CollectionEditor</strong> class that supports creating instances of arbitrary types.
    /// </summary>
#if !BASELIB
    [ComVisible(false)]
#endif
    [ExcludeFromCodeCoverage]
    public class NewItemTypesCollectionEditor : CollectionEditor2
    {
        /// <summary>
        /// Array of types that are offered when creating new items.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        private Type[] _newItemTypes;

        [CanBeNull]
        [ItemNotNull]
        private List<object> _oldInstances;

        /// <summary>
        /// Determines the object that will be returned by <see cref="CreateInstance"/>
        /// when an empty instance is returned from the instance creating event handler.
        /// </summary>
        [NotNull]
        public static readonly object EmptyInstance = new object();

        // <summary>
        // Signals, whether we hooked the ComponentChangeService events or not.
        // </summary>
        private bool _componentChangeServiceHooked;

        [CanBeNull]
        private PropertyGrid _propertyGrid;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">
        /// Type of the collection items. It also defines the default new-item type - if no item type hint mechanism
        /// is used.
        /// </param>
        public NewItemTypesCollectionEditor([NotNull] Type type)
            : base(Always.PassThroughNonNull(type, nameof(type)))
        {
            Parameters.SupportOrdering = false;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">
        /// Type of the collection items. It also defines the default new-item type - if no item type hint mechanism
        /// is used.
        /// </param>
        /// <param name="sizeFactorName">
        /// Name of the size factor attribute to apply, e.g. <strong>Small</strong> or <strong>Large</strong>.
        /// </param>
        public NewItemTypesCollectionEditor([NotNull] Type type, [NotNull] string sizeFactorName)
            : this(Always.PassThroughNonNull(type, nameof(type)))
        {
            Always.RequiresNotNull(sizeFactorName, nameof(sizeFactorName));

            Parameters.SizeFactorName = sizeFactorName;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">
        /// Type of the collection items. It also defines the default new-item type - if no item type hint mechanism
        /// is used.
        /// </param>
        /// <param name="newItemTypes">
        /// Array of types that will be used when the user creates a new element.
        /// Setting this array to <strong>null</strong> will use the default mechanism
        /// (some code that comes from Microsoft).
        /// </param>
        public NewItemTypesCollectionEditor([NotNull] Type type, [CanBeNull, ItemNotNull] Type[] newItemTypes)
            : this(Always.PassThroughNonNull(type, nameof(type)))
        {
            Always.RequiresNullOrAllNotNull(newItemTypes, nameof(newItemTypes));

            _newItemTypes = newItemTypes;
        }

        /// <summary>
        /// When set, returns possible new-item types described by the type instance.
        /// </summary>
        /// <remarks>
        /// This parameter does not have to be set at all.
        /// A common alternative is specifying the <see cref="NewItemTypesAttribute"/> on the attribute.
        /// </remarks>
        /// <seealso cref="NewItemTypesCollectionEditor(System.Type,System.Type[])"/>
        /// <seealso cref="NewItemTypesAttribute"/>
        [ItemNotNull]
        protected override Type[] CreateNewItemTypes()
        {
            return _newItemTypes ?? base.CreateNewItemTypes();
        }

        /// <summary>
        /// Sets a new type list if a property grid is provided.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider">The first thing being returned from Edit.</param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null)
            {
                var contextPropertyDescriptor = context.PropertyDescriptor;

                if (contextPropertyDescriptor != null)
                {
                    _newItemTypes = GetNewItemTypes(contextPropertyDescriptor.Attributes.OfType<NewItemTypesAttribute>());
                    if (_newItemTypes == null)
                    {
                        if (value != null)
                        {
                            var attribute = value.GetType().GetCustomAttributes(typeof(NewItemTypesAttribute), true);
                            _newItemTypes = GetNewItemTypes(attribute.Cast<NewItemTypesAttribute>());
                        }
                        if ((_newItemTypes == null) && !ReferenceEquals(contextPropertyDescriptor.PropertyType, null))
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            object[] attributes =
                                contextPropertyDescriptor.PropertyType.GetCustomAttributes(typeof(NewItemTypesAttribute),
                                    true);
                            _newItemTypes = GetNewItemTypes(attributes.Cast<NewItemTypesAttribute>());
                        }
                    }
                }
            }

            IComponentChangeService componentChangeService = GetComponentChangeService(context);

            if (componentChangeService != null)
            {
                // Refresh the propertygrid when components are changed...
                componentChangeService.ComponentChanging += ComponentChangeService_ComponentChanging;
                componentChangeService.ComponentChanged += ComponentChangeService_ComponentChanged;
                _componentChangeServiceHooked = true;
            }

            _oldInstances = null;
            ChangesCanceled = false;

            object retVal = base.EditValue(context, provider, value);

            _oldInstances?.Clear();

            // Remove the component changeservice events...
            if (_componentChangeServiceHooked && componentChangeService != null)
            {
                componentChangeService.ComponentChanged -= ComponentChangeService_ComponentChanged;
                componentChangeService.ComponentChanging -= ComponentChangeService_ComponentChanging;
            }

            return retVal;
        }

        /// <summary>
        /// Creates an instance of the new item type.
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        protected override object CreateInstance(Type itemType)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));

            var newInstanceEventArgs = new NewInstanceEventArgs(itemType, null);
            NewInstanceCreating?.Invoke(this, newInstanceEventArgs);

            // If not handled, do it here
            if ((newInstanceEventArgs.Instance == null) &&
                (!ReferenceEquals(newInstanceEventArgs.InstanceType, null)))
            {
                newInstanceEventArgs.Instance = base.CreateInstance(newInstanceEventArgs.InstanceType);
            }

            newInstanceEventArgs.Handled = false;
            NewInstanceCreated?.Invoke(this, newInstanceEventArgs);

            return newInstanceEventArgs.Instance ?? EmptyInstance;
        }

        /// <summary>
        /// Invoked when the user cancels the collection editor.
        /// </summary>
        protected override void CancelChanges()
        {
            base.CancelChanges();
            ChangesCanceled = true;
        }

        /// <summary>
        /// Returns a list of objects from the instance.
        /// </summary>
        /// <param name="instance">Can be an <see cref="IComponent"/>, for example.</param>
        /// <returns></returns>
        [ItemNotNull]
#if !BASELIB
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
#endif
        protected override IList GetObjectsFromInstance(object instance)
        {
            IList retVal;

            // ReSharper disable once UseNullPropagation
            if (instance is IComponent[] components)
            {
                retVal = new ArrayList(components);
            }
            else
            {
                retVal = !ReferenceEquals(instance, EmptyInstance)
                    ? base.GetObjectsFromInstance(instance) ?? new ArrayList()
                    : new ArrayList();
            }

            NewObjectsCreated?.Invoke(this, new NewObjectsEventArgs(instance, retVal));

            return retVal;
        }

        /// <summary>
        /// Creates a collection form for the collection editor.
        /// </summary>
        /// <returns></returns>
        protected override CollectionForm CreateCollectionForm()
        {
            var collectionForm = base.CreateCollectionForm();

            var listBox = collectionForm.GetFieldValueOrNull67<ListBox>("listbox");

            if (listBox != null)
            {
                listBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
                if (ItemPresentation != null)
                {
                    try
                    {
                        object onDrawFieldValue =
                            typeof(ListBox).GetField("EVENT_DRAWITEM",
                                    BindingFlags.NonPublic | BindingFlags.Static)
                                ?.GetValue(listBox);

                        var events =
                            listBox.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance)?
                                .GetValue(listBox, null) as EventHandlerList;

                        events?.RemoveHandler(onDrawFieldValue, events[onDrawFieldValue]);
                        // ReSharper disable once PossibleNullReferenceException
                        listBox.DrawItem += ListBox_DrawItem;
                        listBox.DrawMode = DrawMode.OwnerDrawVariable;
                        listBox.MeasureItem += ListBox_MeasureItem;
                    }
                    catch
                    {
                        // Nevermind
                    }
                }
            }

            return collectionForm;
        }

        /// <summary>
        /// Overrides the ModifyControls.
        /// References the property grid that will be refreshed when needed.
        /// </summary>
        /// <param name="collectionForm"></param>
        /// <param name="collectionEditorControls"></param>
        protected override void ModifyControls(CollectionForm collectionForm, CollectionEditorControls collectionEditorControls)
        {
            Always.RequiresNotNull(collectionForm, nameof(collectionForm));
            Always.RequiresNotNull(collectionEditorControls, nameof(collectionEditorControls));
            base.ModifyControls(collectionForm, collectionEditorControls);

            _propertyGrid = collectionEditorControls.PropertyGrid;
        }

        /// <summary>
        /// Event handler for onChange of selected items in the editor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var newInstances = new List<object>();

            if (sender is ListBox listBox)
            {
                newInstances
                    .AddRange(listBox.Items.Cast<object>()
                        .Select(UnwrapItem).Where(item => !ReferenceEquals(item, null)));
            }

            if (_oldInstances != null)
            {
                foreach (object instance in _oldInstances)
                {
                    // ReSharper disable once UseIsOperator.1
                    if (instance is IComponent)
                    {
                        // ReSharper disable once PossibleInvalidCastException
                        if (newInstances.Find(obj => ReferenceEquals(obj, instance)) == null)
                            InstanceRemoved?.Invoke(this,
                                new NewInstanceEventArgs(instance.GetType(), instance));
                    }
                    else if (!newInstances.Contains(instance))
                    {
                        InstanceRemoved?.Invoke(this,
                            new NewInstanceEventArgs(instance.GetType(), instance));
                    }
                }
            }

            _oldInstances = newInstances;
        }

        /// <summary>
        /// Event handler for MeasureItem on the Collection editor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_MeasureItem([NotNull] object sender, [NotNull] MeasureItemEventArgs e)
        {
            e.ItemHeight = 18;
            if (!(sender is ListBox listBox))
            {
                return;
            }
            if (e.Index < 0)
                return;
            object listItem = UnwrapItem(listBox.Items[e.Index]);
            var g = e.Graphics;
            if (g == null)
            {
                return;
            }
            // measure string
            SizeF size = g.MeasureString(GetDisplayText(listItem), listBox.Font);
            int imageWidth = 0;
            if (ItemPresentation?.GetImage(listItem) != null)
            {
                imageWidth = 18;
            }
            // ReSharper disable once PossibleLossOfFraction
            e.ItemWidth = 2 + (int)Math.Ceiling(size.Width) + listBox.Font.Height + imageWidth + SystemInformation.BorderSize.Width * 4;
        }

        /// <summary>
        /// Event handler for DrawItem on the Collection editor. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            if (!(sender is ListBox listBox))
            {
                return;
            }
            if (e.Index < 0)
                return;
            object listItem = listBox.Items[e.Index];
            object unwrappedListItem = UnwrapItem(listItem);

            var g = e.Graphics;
            if (g == null)
            {
                return;
            }

            int x = 0;
            Color backgroundColor = SystemColors.Window;
            var foregroundColor = SystemColors.WindowText;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // the item is selected                    
                backgroundColor = SystemColors.Highlight;
                foregroundColor = SystemColors.HighlightText;
            }

            // Create a rectangle the size of the item bounds adjusted
            // by the size to indent items at their new level.
            Rectangle rect = e.Bounds;
            rect.X = e.Bounds.X + x;
            rect.Width = e.Bounds.Width - x;
            using (var backgroundBrush = new SolidBrush(backgroundColor))
            {
                g.FillRectangle(backgroundBrush, rect);
            }

            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                ControlPaint.DrawFocusRectangle(g, rect);
            }

            x += 2;

            var itemImage = ItemPresentation?.GetImage(unwrappedListItem);
            if (itemImage != null)
            {
                g.DrawImage(itemImage, x + e.Bounds.X, e.Bounds.Y + 1);
                x += 18;

            }

            Brush foregroundBrush = null;
            string listItemText = listItem?.ToString() ?? string.Empty;
            try
            {
                int height = listBox.Font.Height + SystemInformation.BorderSize.Width * 2;
                int textHeight = Math.Min(height, e.Bounds.Height - 2);

                foregroundBrush = new SolidBrush(foregroundColor);
                g.DrawString(listItemText, listBox.Font, foregroundBrush,
                    new Rectangle(x + e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width - x, textHeight));
            }
            finally
            {
                foregroundBrush?.Dispose();
            }

            int calculatedWidth = x + (int)g.MeasureString(listItemText, listBox.Font).Width + listBox.Font.Height;
            if (calculatedWidth > e.Bounds.Width && listBox.HorizontalExtent < calculatedWidth)
                listBox.HorizontalExtent = calculatedWidth;
        }

        /// <summary>
        /// Sometimes, the items stored in the listbox are wrapped
        /// in another object and we need to retrieve the underlying item.
        /// </summary>
        /// <param name="listItem"></param>
        /// <returns></returns>
        [CanBeNull]
        private static object UnwrapItem([CanBeNull] object listItem)
        {
            var propertyInfo = listItem?.GetType().GetProperty("Value");
            return ReferenceEquals(propertyInfo, null) ? listItem : propertyInfo.GetValue(listItem);
        }

        /// <summary>
        /// Get the new item types from the attribute.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns>
        /// Type attribute
        /// </returns>
        [CanBeNull, ItemNotNull]
        private static Type[] GetNewItemTypes([CanBeNull] IEnumerable<NewItemTypesAttribute> attributes)
        {
            bool contains = false;
            var types = new List<Type>();
            if (attributes != null)
            {
                foreach (var attribute in attributes)
                {
                    contains = true;
                    foreach (var type in attribute.Types)
                    {
                        if (type.IsInterface || type.IsAbstract)
                        {
                            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                            var assemblyName = type.Assembly.GetName();

                            foreach (var assembly in loadedAssemblies)
                            {
#pragma warning disable CA1416 // Validate platform compatibility
                                if (assembly.IsDynamic)
                                    continue;
#pragma warning restore CA1416
                                if (ReferenceEquals(assembly, type.Assembly) ||
                                    assembly.GetReferencedAssemblies().Any(referencedName =>
                                        string.Equals(referencedName.FullName, assemblyName.FullName, StringComparison.Ordinal)))
                                {
                                    foreach (var definedType in assembly.DefinedTypes)
                                    {
                                        if (!definedType.IsInterface && !definedType.IsAbstract &&
                                            !definedType.IsGenericType && type.IsAssignableFrom(definedType))
                                        {
                                            types.Add(definedType);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            types.Add(type);
                        }
                    }
                }
            }
            return contains ? types.ToArray() : null;
        }

        /// <summary>
        /// Event handler for the ComponentChanged event on the change service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComponentChangeService_ComponentChanged([NotNull] object sender, [NotNull] ComponentChangedEventArgs e)
        {
            if (_propertyGrid != null && ReferenceEquals(e.Component, _propertyGrid.SelectedObject))
            {
                _propertyGrid.Refresh();
            }
        }
        /// <summary>
        /// Event handler for the ComponentChanging event on the change service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComponentChangeService_ComponentChanging([NotNull] object sender, [NotNull] ComponentChangingEventArgs e)
        {
            if (_propertyGrid != null && ReferenceEquals(e.Component, _propertyGrid.SelectedObject))
            {
                _propertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Returns the type array defined by the <see cref="NewItemTypesAttribute"/> on any element within the type.
        /// </summary>
        /// <param name="type"></param>
        [CanBeNull, ItemNotNull]
        public static Type[] GetNewItemTypes([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return GetNewItemTypes(type.GetCustomAttributes(typeof(NewItemTypesAttribute), true)
                .Cast<NewItemTypesAttribute>());
        }

        /// <summary>
        /// Returns the type array defined by the <see cref="NewItemTypesAttribute"/> on a given member.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="memberName">Member name.</param>
        [CanBeNull, ItemNotNull]
        public static Type[] GetNewItemTypes([NotNull] Type type, [NotNull] string memberName)
        {
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(memberName, nameof(memberName));

            var members = type.GetMember(memberName);
            // ReSharper disable once PossibleNullReferenceException
            return (!members.Any() || members[0] == null)
                ? Type.EmptyTypes
                : GetNewItemTypes(
                    members[0].GetCustomAttributes(typeof(NewItemTypesAttribute), true)
                        .Cast<NewItemTypesAttribute>());
        }

        /// <summary>
        /// The method that will be called when an invariant fails.
        /// </summary>
        [UsedImplicitly]
#if !JETBRAINS_ANNOTATIONS
        [ContractAnnotation("halt <= condition: false")]
#endif
        private static void ClassInvariant()
        {
            // Hint: the person debugging this issue could...
            // ...Invoke ExecutionContext.ExplainInvariant()
            // ...Invoke ExecutionContext.CaptureSnapshot()
            // ...Check the parameters to see why we were not accepted
            // ...Look at the stack-trace to see how we are being called
            // ...Look at who else is accessing fields of our object concurrently
            // ...Debug-step through our code and watch what is happening
        }

        /// <summary>
        /// Signals, whether the changes of the collection were cancelled.
        /// </summary>
        public bool ChangesCanceled { get; private set; }

        /// <summary>
        /// Item presentation.
        /// </summary>
        [CanBeNull]
        public IItemPresentation ItemPresentation { get; set; }

        /// <summary>
        /// Returns a helper component change service instance.
        /// </summary>
        /// <param name="context"></param>
        [CanBeNull]
        private static IComponentChangeService GetComponentChangeService([CanBeNull] ITypeDescriptorContext context)
        {
            // Hint: ComponentChangeService is missing when compiling against .NET for Silverlight.

            if (context == null)
            {
                return null;
            }

            var retVal = context.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (retVal != null)
            {
                return retVal;
            }


            retVal = (context.GetService(typeof(IDesignerHost)) as IDesignerHost)?.GetService(
                typeof(IComponentChangeService)) as IComponentChangeService;

            return retVal;
        }

        /// <summary>
        /// Raised by the <see cref="NewItemTypesCollectionEditor"/> instance
        /// when creating a new element in the collection.
        /// </summary>
        /// <remarks>
        /// Handlers may supply the new element by setting the <strong>Instance</strong> member of the event arguments.
        /// When no instance is supplied, the editor creates an instance of the <strong>InstanceType</strong>.
        /// Afterwards, the <see cref="NewInstanceCreated"/> event is raised.
        /// </remarks>
        [field: NonSerialized]
        [Browsable(false)]
        public event EventHandler<NewInstanceEventArgs> NewInstanceCreating;

        /// <summary>
        /// Raised by the <see cref="NewItemTypesCollectionEditor"/> instance
        /// after a new element for the collection has been created.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event EventHandler<NewInstanceEventArgs> NewInstanceCreated;

        /// <summary>
        /// Raised by the <see cref="NewItemTypesCollectionEditor"/> instance when the list of objects
        /// has been obtained from the collection instance.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event EventHandler<NewObjectsEventArgs> NewObjectsCreated;

        /// <summary>
        /// Raised by the <see cref="NewItemTypesCollectionEditor"/> instance when an element is removed from the collection.
        /// </summary>
        /// <remarks>This can be when the <strong>Remove</strong> button is pressed</remarks>
        [field: NonSerialized]
        [Browsable(false)]
        public event EventHandler<NewInstanceEventArgs> InstanceRemoved;
    }

    /// <summary>
    /// <strong>EventArgs</strong> class that is passed to the NewObjectsCreated event of
    /// the <see cref="NewItemTypesCollectionEditor"/> class. This class cannot be instantiated.
    /// </summary>
#if !BASELIB
    [ComVisible(false)]
#endif
    public class NewObjectsEventArgs : HandledEventArgs
    {
        internal NewObjectsEventArgs([CanBeNull] object instance, [NotNull, ItemNotNull] IList objects)
        {
            _instance = instance;
            _objects = objects;
        }

        /// <summary>
        /// The instance that was created. Read-only.
        /// </summary>
        [CanBeNull]
        public object Instance
        {
            [Pure]
            get { return _instance; }
        }

        /// <summary>
        /// The list of <strong>IComponent</strong>s. Read-only.
        /// </summary>
        [NotNull, ItemNotNull]
        public IList Objects
        {
            [Pure]
            get { return _objects; }
        }

        /// <summary>
        /// The instance that was created.
        /// </summary>
        private readonly object _instance;

        /// <summary>
        /// The list of <strong>IComponent</strong>s.
        /// </summary>
        private readonly IList _objects;

        /// <summary>
        /// The method that will be called when an invariant fails.
        /// </summary>
        [UsedImplicitly]
#if !JETBRAINS_ANNOTATIONS
        [ContractAnnotation("halt <= condition: false")]
#endif
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Hint: the person debugging this issue could...
            // ...Invoke ExecutionContext.ExplainInvariant()
            // ...Invoke ExecutionContext.CaptureSnapshot()
            // ...Check the parameters to see why we were not accepted
            // ...Look at the stack-trace to see how we are being called
            // ...Look at who else is accessing fields of our object concurrently
            // ...Debug-step through our code and watch what is happening
        }
    }
}
