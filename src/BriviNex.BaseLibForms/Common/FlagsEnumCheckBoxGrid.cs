using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Designable grid containing checkbox, label, and tooltip for each enum member.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class FlagsEnumCheckBoxGrid: CheckBoxGrid
    {
        #region Public properties

        /// <summary>
        /// Gets and sets the collection of Boolean values associated with individual items.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once RedundantOverriddenMember
        public new ObservableCollection<bool> Checked
        {
            get { return base.Checked; }
        }

        /// <summary>
        /// Gets or sets the type of the enum.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EnumType
        {
            [Pure]
            get
            {
                // An empty name means no enum is configured, so the getter returns null without
                // any type lookup.
                if (!String.IsNullOrEmpty(_enumTypeName))
                    return TypeUtilities.SafeGetType(_enumTypeName);
                return null;
            }
            set
            {
                // A null type, or a type with no assembly-qualified name, is stored as an empty
                // string, so _enumTypeName is never null.
                EnumTypeName = (value == null) ? "" : value.AssemblyQualifiedName ?? "";
            }
        }

        /// <summary>
        /// Gets or sets the enum type name.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EnumTypeName
        {
            get { return _enumTypeName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // The rebuild runs on every assignment, even when the name is unchanged, and it
                // clears Texts and ToolTipTexts each time.
                var oldValue = _enumTypeName;
                _enumTypeName = value;
                OnEnumTypeNameChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets the collection of texts associated with individual items.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public new ObservableCollection<string> Texts
        {
            get { return base.Texts; }
        }

        /// <summary>
        /// Gets the collection of tooltip texts associated with individual items.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public new ObservableCollection<string> ToolTipTexts
        {
            get { return base.ToolTipTexts; }
        }

        /// <summary>
        /// Gets and sets the value expressed in the control, assuming that it is a flags enumeration value.
        /// </summary>
        [CanBeNull]
        public object Value
        {
            get { return _value; }
            set
            {
                // For object operands, == compares references. Two separately boxed equal enum
                // values therefore count as a change and raise ValueChanged again. Assigning null
                // when the value is already null is ignored.
                if (value == _value)
                    return;
                var oldValue = _value;
                _value = value;
                OnValueChanged(oldValue);
            }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Outlet for the ValueChanged event.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ValueChanged;

        #endregion

        #region Protected methods

        /// <summary>
        /// Raises the <see cref='CheckBoxGrid.CheckedCollectionChanged'/> event.
        /// </summary>
        protected override void OnCheckedCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // Execute the base functionality
            base.OnCheckedCollectionChanged(e);

#pragma warning disable 162
            // Setting Value writes Checked[i] back through SetValueToControl, which raises this
            // handler again. The flag stops that inner call from recomputing the value while the
            // outer call is still running.
            if (_inCheckedCollectionChanged)
                return;
#pragma warning restore 162

            _inCheckedCollectionChanged = true;
            try
            {
                // Check for inconsistent configuration
                if (_enumMemberInfoArray == null)
                {
                    // Without member information, no enum value can be built, so the value becomes
                    // null.
                    Value = null;
                    return;
                }

                // Initialize the value to zero
                long numericValue = 0;

                // Recalculate value according to the current check boxes state
                for (var index = 0; index < _enumMemberInfoArray.Length; index++)
                {
                    // Determine whether the current check box is checked
                    if (index < Checked.Count && Checked[index])
                    {
                        // Checked may hold fewer entries than there are members. Index checks
                        // treat any missing entry as unchecked.
                        var memberInfo = _enumMemberInfoArray[index];
                        // Get numeric flag value corresponding to this member
                        long numericFlagValue = Convert.ToInt64(Enum.Parse(EnumType, memberInfo.Name), CultureInfo.InvariantCulture);
                        // Add to the composite value
                        numericValue = numericValue | numericFlagValue;
                    }
                }

                // Set the value back
                Value = Enum.Parse(EnumType, numericValue.ToString(CultureInfo.InvariantCulture));
            }
            finally
            {
                // Cleared in finally so that an exception from Enum.Parse cannot leave the guard
                // set, which would block every later recomputation.
                _inCheckedCollectionChanged = false;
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
            // Old texts are dropped before the type is resolved. If the name is empty or cannot be
            // resolved, the grid ends up with no items.
            Texts.Clear();
            ToolTipTexts.Clear();
            _enumMemberInfoArray = null;
            var enumType = EnumType;

            if (enumType == null)
                return;

            // There is one entry per enum name, in Enum.GetNames order. Texts, ToolTipTexts and
            // Checked all rely on these same indexes. Aliases that share a value get separate
            // entries.
            _enumMemberInfoArray = Enum.GetNames(enumType).Select(name => enumType.GetSingleMember(name)).ToArray();

            foreach (var memberInfo in _enumMemberInfoArray)
            {
                string text = memberInfo.GetDisplayName();
                Texts.Add(text);
                ToolTipTexts.Add(memberInfo.GetDescription());
            }
        }

        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ValueChanged is raised before the checkboxes are updated. Handlers see the new Value but
        /// the old checkbox states.
        /// </summary>
        private void OnValueChanged([CanBeNull] object oldValue)
        {
            // Invoke the event
            OnValueChanged();

            // Update state of controls
            var wasInCheckedCollectionChanged = _inCheckedCollectionChanged;
            _inCheckedCollectionChanged = true;
            try
            {
                SetValueToControl(_value);
            }
            finally
            {
                _inCheckedCollectionChanged = wasInCheckedCollectionChanged;
            }
        }

        /// <summary>
        /// A null value leaves the checkboxes as they are.
        /// </summary>
        private void SetValueToControl([CanBeNull] object value)
        {
            // Check parameters
            if (value == null)
                return;

            // Throws InvalidCastException when the value is not an enum.
            var enumValue = (Enum) value;

            var numericValue = Convert.ToInt64(enumValue, CultureInfo.InvariantCulture);

            // Update the check boxes based on reference value
            if (EnumType != null)
            {
                for (var i = 0; i < _enumMemberInfoArray.Length; i++)
                {
                    if (i < Checked.Count)
                    {
                        var memberInfo = _enumMemberInfoArray[i];
                        // Get numeric flag value corresponding to this member
                        long numericFlagValue = Convert.ToInt64(Enum.Parse(EnumType, memberInfo.Name), CultureInfo.InvariantCulture);
                        // Check if the numeric flag value is the same as the currently processed enum numeric value
                        Checked[i] = ((numericValue & numericFlagValue) == numericFlagValue);
                    }
                }
            }
        }
        #endregion

        #region Private fields

        [NotNull]
        private string _enumTypeName = "";

        /// <summary>
        /// True while OnCheckedCollectionChanged is recomputing Value or the checkboxes are set from
        /// Value. This stops it from running again for those checkbox writes.
        /// </summary>
        private bool _inCheckedCollectionChanged;
        [CanBeNull]
        private object _value;

        [CanBeNull]
        [ItemNotNull]
        private MemberInfo[] _enumMemberInfoArray;


        #endregion
    }
}
