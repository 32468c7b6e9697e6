using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Designable flags enum listview, allowing to set flags by checking checkboxes.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class FlagsEnumListView: UserControl
    {

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FlagsEnumListView()
        {
            InitializeComponent();

            // Remembers the size set by InitializeComponent. ShouldSerializeSize and ResetSize
            // compare against this size.
            _initialSize = Size;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The current border style of the control.
        /// </summary>
        [DefaultValue(BorderStyle.FixedSingle)]
        [Category("Appearance")]
        [Description("Gets or sets the border style of the control.")]
        [DisplayName("Border Style")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DispId(-504)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        /// <summary>
        /// Mask indicating which flags are enabled.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EnabledMask
        {
            get
            {
                var enumType = EnumType;
                if (enumType == null)
                    return null;
                return Enum.ToObject(enumType, _numericEnabledMask);
            }
            set
            {
                // Convert.ToInt64 turns null into 0, so assigning null disables every flag.
                // Negative values are rejected here with their own error id, before
                // NumericEnabledMask checks the same rule.
                var numericValue = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                if (numericValue < 0)
                    throw (new ArgumentException("Enabled mask must not be negative.", nameof(value)))
                        .SetErrorId("BriviNex.{8E137921}");
                NumericEnabledMask = numericValue;
            }
        }

        /// <summary>
        /// Gets or sets the type of the enum.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EnumType
        {
            get
            {
                if (!String.IsNullOrEmpty(_enumTypeName))
                    return TypeUtilities.SafeGetType(_enumTypeName);
                return null;
            }
            set
            {
                EnumTypeName = (value == null) ? "" : value.AssemblyQualifiedName ?? "";
            }
        }

        /// <summary>
        /// Gets or sets the enum type name.
        /// </summary>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EnumTypeName
        {
            get { return _enumTypeName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                var oldValue = _enumTypeName;
                _enumTypeName = value;
                OnEnumTypeNameChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the numeric mask indicating which flags are enabled.
        /// </summary>
        [DefaultValue(0x7fffffffffffffff)]
        public long NumericEnabledMask
        {
            get { return _numericEnabledMask; }
            set
            {
                // Masks must leave the sign bit clear. Because of this, a flag with a negative
                // value never passes the mask tests in RefreshListView.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

                var oldValue = _numericEnabledMask;
                _numericEnabledMask = value;
                // The list is rebuilt only when the mask actually changes. A rebuild discards and
                // recreates every item.
                if (_numericEnabledMask != oldValue)
                {
                    OnNumericEnabledMaskChanged(oldValue);
                }
            }
        }

        /// <summary>
        /// Numeric value corresponding to flags set in the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long NumericValue
        {
            get
            {
                var objectValue = Value;
                if (objectValue != null)
                    return Convert.ToInt64(objectValue, CultureInfo.InvariantCulture);
                // -1 means no value. It cannot be told apart from an enum value that is itself -1.
                return -1;
            }
        }

        /// <summary>
        /// Gets or sets the numeric mask indicating which flags are visible.
        /// </summary>
        [DefaultValue(0x7fffffffffffffff)]
        public long NumericVisibleMask
        {
            get { return _numericVisibleMask; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

                var oldValue = _numericVisibleMask;
                _numericVisibleMask = value;
                if (_numericVisibleMask != oldValue)
                {
                    OnNumericVisibleMaskChanged(oldValue);
                }
            }
        }

        /// <summary>
        /// Gets and sets the value expressed in the control, assuming that it is a flags enumeration value.
        /// </summary>
        [CanBeNull]
        public object Value
        {
            get
            {
                var enumType = EnumType;
                if (enumType != null)
                {
                    // The value is rebuilt from the names of the checked items, using the comma
                    // form that Enum.Parse accepts. For example, "Read,Write" gives Read | Write.
                    // Bits of the stored value that have no visible item are dropped at this
                    // point.
                    string numericText = String.Join(",", listView1.Items.Cast<ListViewItem>()
                        .Where(item => item.Checked)
                        .Select(item => ((ValueTuple<string, object, bool>) item.Tag).Item1));

                    _value = Enum.Parse(enumType, String.IsNullOrEmpty(numericText) ? "0" : numericText);
                }

                return _value;
            }
            set
            {
                // The value is kept even without an enum type, so a later RefreshListView can tick
                // items from it.
                _value = value;

                // Throws InvalidCastException when the value is not an enum.
                var numericValue = (Enum) _value;

                if (EnumType != null)
                {
                    try
                    {
                        // Suppresses the ItemCheck veto, so that disabled items can still be set
                        // from code.
                        _inUpdateListView = true;
                        foreach (ListViewItem item in listView1.Items)
                        {
                            var tag = ((ValueTuple<string, object, bool>) item.Tag).Item2;
                            // Compare flag bit in the enum value
                            var check = numericValue?.HasFlag((Enum) tag) ?? false;
                            // Add value to the composite
                            item.Checked = check;
                        }

                    }
                    finally
                    {
                        _inUpdateListView = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mask indicating which flags are visible.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object VisibleMask
        {
            get
            {
                var enumType = EnumType;
                if (enumType == null)
                    return null;
                return Enum.ToObject(enumType, _numericVisibleMask);
            }
            set
            {
                var numericValue = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                if (numericValue < 0)
                    throw (new ArgumentException("Visible mask must not be negative.", nameof(value)))
                        .SetErrorId("BriviNex.{0BD3C827}");
                NumericVisibleMask = numericValue;
            }
        }

        /// <summary>
        /// Gets or sets the version to display.
        /// </summary>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string VisibleVersion
        {
            get { return _visibleVersion; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                var oldValue = _visibleVersion;
                _visibleVersion = value;
                OnVisibleVersionChanged(oldValue);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Resets back to the initial size of the control.
        /// </summary>
        /// <remarks>
        /// <para>It is especially useful for continuous components, because we do not have a chance at design time to reset their size
        ///  to an empty string.</para>
        /// </remarks>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Determines whether the Size property should be persisted.
        /// </summary>
        /// <returns>
        /// true if the Size property should be reset; otherwise, false.
        /// </returns>
        /// <remarks>
        /// <para>This method was introduced to support for continuous components, because we do not have a chance at design time to reset their size
        ///  to an empty string.</para>
        /// </remarks>
        protected bool ShouldSerializeSize()
        {
            // Size is written by the designer only when it differs from the initial size.
            return (Size != _initialSize);
        }

        #endregion

        #region Event handlers

        private void FlagsEnumListView_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The list view is one pixel smaller than the control, matching its location at (1, 1)
            // inside the border.
            listView1.Width = Width - 1;
            // The list view is first made taller by one scroll bar height, which extends it past
            // the bottom of the control. If a horizontal scroll bar is still showing at that
            // height, the list is shrunk back to the control's height.
            listView1.Height = Height - 1 + SystemInformation.HorizontalScrollBarHeight;
            if (listView1.GetVisibleScrollBars().HasScrollBars(ScrollBars.Horizontal))
            {
                listView1.Height = Height - 1;
            }
        }

        private void listView1_ItemCheck([NotNull] object sender, [NotNull] ItemCheckEventArgs e)
        {
            // Changes made from code are never vetoed.
            if (_inUpdateListView)
                return;
            // The third tuple element is the enabled state stored by RefreshListView. For a
            // disabled item, restoring the current value cancels the user's click.
            if (!((ValueTuple<string, object, bool>) listView1.Items[e.Index].Tag).Item3)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Dummy method to avoid warnings.
        /// </summary>
        /// <remarks>
        /// Invariant statements go there.
        /// </remarks>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private methods

        private void OnEnumTypeNameChanged([NotNull] string oldValue)
        {
            RefreshListView();
        }

        private void OnNumericEnabledMaskChanged(long oldValue)
        {
            RefreshListView();
        }

        private void OnNumericVisibleMaskChanged(long oldValue)
        {
            RefreshListView();
        }

        private void OnVisibleVersionChanged([NotNull] string oldValue)
        {
            RefreshListView();
        }

        private void RefreshListView()
        {
            // The guard stays set during the rebuild, so creating items with Checked already set
            // passes through ItemCheck without the veto.
            try
            {
                _inUpdateListView = true;
                // The user's checks are kept; bits of the value that no item shows stay as they were.
                _value = FlagsListView.MergeCheckedItems(listView1, _value);
                listView1.Items.Clear();

                var enumType = EnumType;
                if (enumType == null)
                    return;

                // A value of another enum type is taken over by its number, as HasFlag needs the
                // same type.
                if ((_value != null) && (_value.GetType() != enumType))
                    _value = Enum.ToObject(enumType, Convert.ToInt64(_value, CultureInfo.InvariantCulture));

                // Throws InvalidCastException when _value is not an enum. A null value leaves
                // every item unchecked.
                var value = (Enum) _value;

                foreach (string enumName in Enum.GetNames(enumType))
                {
                    var memberInfo = enumType.GetSingleMember(enumName);
                    // Items are limited to members in the visible version. A name without member
                    // information is still listed, showing the raw name and no tooltip.
                    if ((memberInfo == null) || memberInfo.IsInVersion(_visibleVersion))
                    {
                        string text = (memberInfo == null) ? enumName : memberInfo.GetDisplayName();
                        var flag = Enum.Parse(enumType, enumName);

                        var numericFlag = Convert.ToInt64(flag, CultureInfo.InvariantCulture);
                        // Zero-valued members are never listed. A member is listed only if all its
                        // bits fall within the visible mask. With mask 3, member 2 is shown and
                        // member 6 is not.
                        if ((numericFlag != 0) && ((numericFlag & _numericVisibleMask) == numericFlag))
                        {
                            // Check if this is currently present in Value
                            bool isSet = value?.HasFlag((Enum) flag) ?? false;
                            // Check if this is enabled
                            bool isEnabled = ((numericFlag & _numericEnabledMask) == numericFlag);                            
                            
                            // The tag tuple (name, boxed flag, enabled) is read by the Value
                            // getter, the Value setter and ItemCheck.
                            var item = new ListViewItem(text)
                            {
                                Checked = isSet,
                                Tag = (enumName, flag, isEnabled),
                                ToolTipText = (memberInfo == null) ? null : memberInfo.GetDescription()
                            };
                            if (!isEnabled)
                            {
                                item.ForeColor = SystemColors.GrayText;
                            }
                            listView1.Items.Add(item);
                        }
                    }
                }
            }
            finally
            {
                _inUpdateListView = false;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new ListView2();
            this.SuspendLayout();
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.CheckBoxes = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(1, 1);
            this.listView1.Name = "listView1";
            this.listView1.ShowItemToolTips = true;
            this.listView1.Size = new System.Drawing.Size(147, 147);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.listView1);
            this.Name = "FlagsEnumListView";
            this.Size = new System.Drawing.Size(148, 148);
            this.SizeChanged += new System.EventHandler(this.FlagsEnumListView_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion

        #region Private fields

        private IContainer components;

        [NotNull]
        private ListView2 listView1;

        [NotNull]
        private string _enumTypeName = "";

        private bool _inUpdateListView;

        /// <summary>
        /// All 63 non-sign bits are set, so by default every non-negative flag is both enabled and
        /// visible.
        /// </summary>
        private long _numericEnabledMask = 0x7FFFFFFFFFFFFFFF;

        private long _numericVisibleMask = 0x7FFFFFFFFFFFFFFF;
        [CanBeNull]
        private object _value;

        [NotNull]
        private string _visibleVersion = "";
        private readonly Size _initialSize;

        #endregion

    }
}
