using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A radio button grid that allows user to select a field name of an enumerated type.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EnumRadioButtonGrid: RadioButtonGrid
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the one-based index of the radio button that is selected.
        /// </summary>
        /// <remarks>
        /// This property is an implementation detail of <see cref="EnumRadioButtonGrid"/>; client code should
        /// never refer to it.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int CheckedIndex
        {
            [DebuggerStepThrough]
            get { return base.CheckedIndex; }
            [DebuggerStepThrough]
            set
            {
                // -1 means no button is checked; anything lower is rejected.
                Always.Requires(value >= -1, nameof(value));
                base.CheckedIndex = value;
            }
        }


        /// <summary>
        /// Specifies the description associated with each enumerated name. Obtained from the
        /// <see cref="System.ComponentModel.DescriptionAttribute"/>
        /// the enumerated constant may be decorated with. If the enumerated constant is not decorated with a
        /// <see cref="DescriptionAttribute"/>,
        /// an empty string is used instead.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public new ObservableCollection<string> Descriptions
        {
            [DebuggerStepThrough]
            get { return base.Descriptions; }
        }


        /// <summary>
        /// Specifies the enumerated type to list the contents of.
        /// 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Type EnumType
        {
            [DebuggerStepThrough]
            [Pure]
            get
            {
                if (!string.IsNullOrEmpty(_enumTypeName))
                    return TypeUtilities.SafeGetType(_enumTypeName);
                else
                    return null;
            }
            [DebuggerStepThrough]
            set
            {
                EnumTypeName = value != null ? value.AssemblyQualifiedName ?? "" : "";
            }
        }


        /// <summary>
        /// Specifies the enumerated type to list the contents of.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EnumTypeName
        {
            [DebuggerStepThrough]
            get { return _enumTypeName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                var oldValue = _enumTypeName;
                _enumTypeName = value;
                // There is no equality check here, so assigning the same name rebuilds every
                // button list.
                OnEnumTypeNameChanged(oldValue);
            }
        }

        /// <summary>
        /// Specifies the short text associated with each enumerated name. Obtained from the
        /// <see cref="System.ComponentModel.DisplayNameAttribute"/>
        /// the enumerated constant may be decorated with. If the enumerated constant is not decorated with a
        /// <see cref="DisplayNameAttribute"/>,
        /// its name is used instead.
        /// </summary>
        /// <remarks>
        /// This property is an implementation detail of <see cref="EnumRadioButtonGrid"/>; client code should
        /// never refer to it.
        /// </remarks>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public new ObservableCollection<string> ShortTexts
        {
            [DebuggerStepThrough]
            get { return base.ShortTexts; }
        }


        /// <summary>
        /// The current integer value of the checked radio button, i.e. the value of the corresponding
        /// enumerated field value.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        public object Value
        {
            [DebuggerStepThrough]
            get { return _value; }
            [DebuggerStepThrough]
            set
            {
                if (Equals(value, _value))
                    return;
                var oldValue = _value;
                _value = value;
                OnValueChanged(oldValue);
            }
        }
        #endregion


        #region Public events

        /// <summary>
        /// Occurs when the <c>Value</c> property changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ValueChanged;
        #endregion


        #region Private fields

        [NotNull] private string _enumTypeName = "";


        private bool _inCheckedIndexChanged;
        [CanBeNull] private object _value;
        [CanBeNull][ItemNotNull] private MemberInfo[] _enumMemberInfoArray;
        #endregion


        #region Construction and destruction

        public EnumRadioButtonGrid()
        {
        }
        #endregion


        #region Object invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion


        #region Protected methods

        /// <summary>
        /// Method called when <c>CheckedIndex</c> property changed.
        /// </summary>
        /// <param name="oldValue"></param>
        protected override void OnCheckedIndexChanged(int oldValue)
        {
            // Perform the base class action
            base.OnCheckedIndexChanged(oldValue);

            // Top level re-entrancy check
            if (_inCheckedIndexChanged)
                return;

            // Setting Value calls SetValueToControl, which sets CheckedIndex and lands back here.
            // The flag keeps that nested call from overwriting Value. The base class action still
            // runs on every call.
            _inCheckedIndexChanged = true;
            try
            {
                // Sync our Value property
                if (CheckedIndex < 0)
                {
                    Value = null;
                    return;
                }

                if (_enumMemberInfoArray == null)
                {
                    Value = null;
                    return;
                }

                // Set Value to an enum based on checked index
                var memberInfo = _enumMemberInfoArray[CheckedIndex];
                // _enumMemberInfoArray is kept in step with ShortTexts and Descriptions, so the
                // checked index selects the matching member. Parsing its name yields the enum
                // value.
                var value = Enum.Parse(EnumType, memberInfo.Name);
                Value = value;

            }
            finally
            {
                _inCheckedIndexChanged = false;
            }
        }
        #endregion


        private void OnEnumTypeNameChanged([NotNull] string oldValue)
        {
            // When initialization is already in progress, the caller owns EndInit. Otherwise this
            // method brackets its own list changes with BeginInit and EndInit, and ends them on
            // both return paths.
            var autoReverting = IsInitializing;
            if (!autoReverting)
                BeginInit();

            // The lists and the member array are reset together, so a failed type lookup leaves
            // all three empty and in step.
            ShortTexts.Clear();
            Descriptions.Clear();
            _enumMemberInfoArray = null;

            var enumType = EnumType;
            if (enumType == null)
            {
                if (!autoReverting)
                    EndInit();
                return;
            }

            // Get all member info for the enumerated names
            _enumMemberInfoArray = Enum.GetNames(enumType)
                .Select(name => enumType.GetSingleMember(name))
                .ToArray();

            // Fill the descriptions list
            foreach (var memberInfo in _enumMemberInfoArray)
            {
                // No Browsable filtering is done here. Every name from GetNames, aliases included,
                // gets a button in that order.
                var shortText = memberInfo.GetDisplayName();
                ShortTexts.Add(shortText);

                var description = memberInfo.GetDescription();
                Descriptions.Add(description);
            }

            if (!autoReverting)
                EndInit();
        }


        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }


        private void OnValueChanged([CanBeNull] object oldValue)
        {
            // The event is raised before the check is synced, so handlers see the new Value first.
            OnValueChanged();
            SetValueToControl(_value);
        }


        private void SetValueToControl([CanBeNull] object value)
        {
            if (value == null)
            {
                CheckedIndex = -1;
                return;
            }

            // Convert to objects we can use
            var enumValue = (Enum)value;
            var enumType = EnumType;
            if (enumType == null)
                return;

            // The first matching index wins, so among aliases the earliest name is checked.
            for (var index = 0; index < _enumMemberInfoArray.Length; index++)
            {
                var memberInfo = _enumMemberInfoArray[index];
                var localValue = Enum.Parse(EnumType, memberInfo.Name);
                if (enumValue.Equals(localValue))
                {
                    CheckedIndex = index;
                    return;
                }
            }

            // A value matching no member clears the check.
            CheckedIndex = -1;
        }
    }
}
