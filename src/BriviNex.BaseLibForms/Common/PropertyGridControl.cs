/*
 * Shows a value in a hosted PropertyGrid. When the control is not read-write, SetControlValue
 * replaces the value with copies tagged with ReadOnlyAttribute before selecting it into the grid.
 * The Load handler enables the grid extensions and applies the visual settings, and the same
 * visual update runs again when PropertyPagesButtonVisible or StaticReadOnlyBehavior changes. The
 * first subscriber to UseBoldFont installs a PropertyCustomOrderTab, and its events are relayed
 * with this control as sender. StaticObject2 and ExpandableStaticObjectConverter let a Type's
 * static members appear as expandable child properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ComponentModel.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// User control for displaying objects in a property grid.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)] // This is to prevent infinite recursion when the designer attempts to re-create the control.
    [System.Runtime.InteropServices.ComVisible(false)]
    [Annotations.Designable(false)]
    public partial class PropertyGridControl : UserValueControl
    {
        /// <summary>
        /// A negative value leaves the grid's label column width alone. The width is only applied
        /// by UpdatePropertyGridVisuals, so changing it after Load has no effect until one of the
        /// properties that trigger that update changes.
        /// </summary>
        [DefaultValue(-1)]
        public int LabelColumnWidth { get; set; } = -1;

        /// <summary>
        /// This is read only in the Load handler, where it is passed to
        /// EnablePropertyGridExtensions.
        /// </summary>
        [DefaultValue(true)]
        public bool PropertyNameInDescription { get; set; } = true;

        #region Private fields

        /// <summary>
        /// Holds the value actually selected into the grid. In read-only mode that is the tagged
        /// copy, not the caller's object, and GetControlValue returns it.
        /// </summary>
        [CanBeNull] private object _controlValue;

        private bool _propertyPagesButtonVisible = true;
        /// <summary>
        /// Captured right after InitializeComponent so the grid's own disabled color can be
        /// restored whenever static read-only behavior is off.
        /// </summary>
        private readonly Color _originalDisabledItemForeColor;
        private bool _staticReadOnlyBehavior;

        [CanBeNull]
        [ItemNotNull]
        private string[] _preCollapsedCategories;

        [CanBeNull] private PropertyCustomOrderTab _propertyCustomOrderTab;
        #endregion

        public PropertyGridControl()
        {
            this.InitializeComponent();
            _originalDisabledItemForeColor = this.propertyGrid1.GetDisabledItemForeColor();
        }

        /// <summary>
        /// The ReadOnlyAttribute is added through TypeDescriptor to the copy returned by WeakClone,
        /// not to value. This makes the grid show that copy's properties as read-only.
        /// </summary>
        [NotNull]
        private static object WeakCloneAndAddReadOnlyAttribute([NotNull] object value)
        {
            var objectCopy = ObjectUtilities.WeakClone(value);
            TypeDescriptor.AddAttributes(objectCopy, new ReadOnlyAttribute(true));
            return objectCopy;
        }

        [DefaultValue(true)]
        public bool PropertyPagesButtonVisible
        {
            get => _propertyPagesButtonVisible;
            set
            {
                // An unchanged value returns early and skips the visual update.
                if (value == _propertyPagesButtonVisible)
                {
                    return;
                }

                _propertyPagesButtonVisible = value;
                UpdatePropertyGridVisuals();
            }
        }

        [CanBeNull]
        [ItemNotNull]
        [DefaultValue(null)]
        [DisplayName("Pre-collapsed Categories")]
        public string[] PreCollapsedCategories
        {
            get => _preCollapsedCategories;
            set => _preCollapsedCategories = Always.PassThroughNullOrAllNonNull(value, nameof(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [DefaultValue(false)]
        [DisplayName("Static Read-Only Behavior")]
        public bool StaticReadOnlyBehavior
        {
            get { return _staticReadOnlyBehavior; }
            set
            {
                if (value == _staticReadOnlyBehavior)
                {
                    return;
                }

                _staticReadOnlyBehavior = value;
                UpdatePropertyGridVisuals();
            }
        }

        /// <summary>
        /// Occurs when the property font style is determined.
        /// </summary>
        /// <remarks>
        /// Click on the imaginary plus (+) sign next to the event name to see a list of event sender and event argument types.
        /// Or, type the event name followed by a period - and wait for the IntelliSense to show you the list.
        /// </remarks>
        [Description("Occurs when the property font style is determined.")]
        [DisplayName("Use Bold Font")]
        [Browsable(true)]
        public event EventHandler<UseBoldFontEventArgs> UseBoldFont
        {
            add
            {
                // The first subscription calls AddPropertyCustomOrderTab, which removes the
                // existing tabs, keeps the toolbar and leaves properties editable. Later
                // subscriptions reuse that tab. Removing a handler never removes the tab.
                if (_propertyCustomOrderTab == null)
                {
                    _propertyCustomOrderTab = PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid1, false, true, false);
                    // The tab raises its event once per descriptor subscription, and this handler
                    // forwards each one with this control as sender.
                    _propertyCustomOrderTab.UseBoldFont += this.propertyCustomOrderTab_UseBoldFont;
                }

                this._useBoldFontEvent += value;
            }
            remove { this._useBoldFontEvent -= value; }
        }

        [field: NonSerialized]
        [CanBeNull]
        private event EventHandler<UseBoldFontEventArgs> _useBoldFontEvent;

        #region Overrides

        [MustUseReturnValue]
        public override string ToString()
        {
            return "PropertyGridControl";
        }

        #endregion

        #region Extended overridables

        public override bool IsNullable => false;

        public override bool IsPolymorphic => false;

        public override int PageId => 1000;

        public override object GetControlValue()
        {
            return this._controlValue;
        }

        public override void SetControlValue(object value)
        {
            object newValue = value;

            // A one-dimensional array is cloned and each non-null element is replaced by a
            // read-only copy, while null elements stay null. The loop runs from GetLowerBound to
            // GetUpperBound, so arrays with a nonzero lower bound work. Any other non-null value,
            // including a multi-dimensional array, is copied as a whole.
            if ((!this.IsReadWrite) && (value != null))
            {
                Array array = value as Array;
                if ((array != null) && (array.Rank == 1))
                {
                    Array arrayCopy = (Array) array.Clone();
                    for (int iIndex = arrayCopy.GetLowerBound(0); iIndex <= arrayCopy.GetUpperBound(0); iIndex++)
                    {
                        object element = arrayCopy.GetValue(iIndex);
                        if (element != null)
                        {
                            arrayCopy.SetValue(WeakCloneAndAddReadOnlyAttribute(element), iIndex);
                        }
                    }
                    newValue = arrayCopy;
                }
                else
                {
                    newValue = WeakCloneAndAddReadOnlyAttribute(value);
                }
            }

            this._controlValue = newValue;
            // Only object[] goes to SelectedObjects, so the grid shows the properties those
            // objects share. Arrays of other element types, such as int[], are selected as a
            // single object.
            var objects = newValue as object[];
            if (objects != null)
            {
                this.propertyGrid1.SelectedObjects = objects;
            }
            else
            {
                this.propertyGrid1.SelectedObject = newValue;
            }

            // This runs after every assignment, so the listed categories are collapsed again each
            // time a value is set.
            if (PreCollapsedCategories != null)
            {
                foreach (string categoryName in PreCollapsedCategories)
                {
                    this.propertyGrid1.ExpandOrCollapseCategory(categoryName, false);
                }
            }
        }

        #endregion

        #region Private and protected members

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void UpdatePropertyGridVisuals()
        {
            this.propertyGrid1.SetPropertyPagesButtonVisible(this._propertyPagesButtonVisible);
            if (this.LabelColumnWidth >= 0)
            {
                this.propertyGrid1.SetLabelColumnWidth(this.LabelColumnWidth);
            }
            // SystemColors.WindowText is used only when the control is not read-write and
            // StaticReadOnlyBehavior is on, so disabled items look like normal text. Otherwise the
            // captured original color is restored.
            this.propertyGrid1.SetDisabledItemForeColor(IsReadWrite || (!StaticReadOnlyBehavior) ? _originalDisabledItemForeColor : SystemColors.WindowText);
        }

        private void propertyCustomOrderTab_UseBoldFont([NotNull] object sender, [NotNull] UseBoldFontEventArgs e)
        {
            this._useBoldFontEvent?.Invoke(this, e);
        }

        private void PropertyGridControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // This handler is attached to Load in InitializeComponent, so the extensions are
            // enabled once the control loads.
            this.propertyGrid1.EnablePropertyGridExtensions(true, this.PropertyNameInDescription, true, false);
            UpdatePropertyGridVisuals();
        }

        #endregion

    }

    /// <summary>
    /// Wraps a Type so that the converter below can show its static members instead of instance
    /// members.
    /// </summary>
    [TypeConverter(typeof(ExpandableStaticObjectConverter))]
    internal class StaticObject2
    {
        public StaticObject2([NotNull] Type type)
        {
            this.ObjectType = type;
        }

        [NotNull]
        public Type ObjectType { get;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    internal class ExpandableStaticObjectConverter : TypeConverter
    {
        #region Overrides

        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(
            [CanBeNull] ITypeDescriptorContext context, Object value, [CanBeNull, ItemNotNull] Attribute[] attributes)
        {
            // The conditional access passes a null type when value is not a StaticObject2.
            return PropertyDescriptorUtilities.GetStaticPropertiesAndFields((value as StaticObject2)?.ObjectType, attributes, false, true);
        }

        public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
        {
            // Returning true for any context tells the grid that the value can be expanded, so it
            // calls GetProperties above to list the children.
            return true;
        }

        #endregion

    }
}
