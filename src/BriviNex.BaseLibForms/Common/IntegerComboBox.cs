using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Displays an editable integer textbox with a drop-down list of permitted values.
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable(true)]
    [Description("Displays an editable integer textbox with a drop-down list of permitted values.")]
    [DisplayName("Integer Combo Box")]
    [ComVisible(false)]
    public class IntegerComboBox: KryptonComboBox
    {
        #region Public properties

        /// <summary>
        /// The maximum value allowed in the control.
        /// </summary>
        [DefaultValue(Int64.MaxValue)]
        [Description("The maximum value allowed in the control.")]
        [DisplayName("Maximum")]
        public long Maximum { get; set; } = Int64.MaxValue;


        /// <summary>
        /// The minimum value allowed in the control.
        /// </summary>
        [DefaultValue(Int64.MinValue)]
        [Description("The minimum value allowed in the control.")]
        [DisplayName("Minimum")]
        public long Minimum { get; set; } = Int64.MinValue;

        /// <summary>
        /// The current value of the control.
        /// </summary>
        [DefaultValue(0L)]
        [Description("The current value of the control.")]
        [DisplayName("Value")]
        public long Value
        {
            get { return _value; }
            set
            {
                // Assigning the current value does not rewrite Text.
                if (value == _value)
                    return;
                _value = value;
                // Writing Text raises OnTextChanged, which parses this same invariant-culture
                // string back into _value.
                Text = _value.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds any well-known integer values declared on a specified type.
        /// </summary>
        /// <param name="type">The type on which the well-known values are declared.</param>
        /// <param name="propertyName">The name of the property whose well-known values we want to obtain.</param>
        public void AddWellKnownItems([NotNull] Type type, [NotNull] string propertyName)
        {
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(propertyName, nameof(propertyName));

            // Only public properties are found. An unknown name raises MemberNotFoundException
            // before any item is added.
            var propertyInfo = type.GetProperty(propertyName);
            if (propertyInfo == null)
                throw (new MemberNotFoundException(propertyName)).SetErrorId("BriviNex.{E5E78473}");

            // The values are appended to any existing items. Duplicates are not removed.
            Items.AddRange(WellKnownValueAttribute.GetValuesForProperty<object>(type, propertyName));
        }


        /// <summary>
        /// Determines whether the current content of the <see cref="Control.Text" /> property
        /// represents a valid integer value.
        /// </summary>
        /// <param name="text">Text to check.</param>
        /// <param name="errorMessage">Identifies an error message (if text is not valid) - outlet parameter.</param>
        public virtual bool IsValidText([NotNull] string text, [CanBeNull] out string errorMessage)
        {
            Always.RequiresNotNull(text, nameof(text));

            long value;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, but no group
            // separators. Text outside the long range also fails here and gets the
            // not-a-valid-integer message.
            if (!Int64.TryParse(text, NumberStyles, CultureInfo.InvariantCulture, out value))
            {
                errorMessage = "The text is not a valid integer.";
                return false;
            }

            return IsValidValue(value, out errorMessage);
        }


        /// <summary>
        /// Determines whether specified value is a valid integer.
        /// </summary>
        /// <param name="value">Text to check.</param>
        /// <param name="errorMessage">Identifies an error message (if text is not valid) - outlet parameter.</param>
        public virtual bool IsValidValue(long value, [CanBeNull] out string errorMessage)
        {
            // Both bounds are inclusive. With Minimum 1 and Maximum 10, the values 0 and 11 are
            // rejected. If Minimum is greater than Maximum, every value is rejected.
            if ((value < Minimum) || (value > Maximum))
            {
                errorMessage = String.Format("Integer value must be between {0} and {1}.", Minimum, Maximum);
                return false;
            }

            errorMessage = null;
            return true;
        }

        #endregion

        #region Protected properties, internal

        internal NumberStyles NumberStyles
        {
            get { return NumberStyles.Integer; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// <para>Raises the <see cref="Control.TextChanged" /> event.</para>
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs" /> containing data related to the event.
        /// </param>
        /// <seealso cref="Control.OnTextChanged" />
        protected override void OnTextChanged([NotNull] EventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // The base event is raised before _value is refreshed, so TextChanged handlers still
            // read the previous Value.
            base.OnTextChanged(e);

            string errorMessage;
            // Invalid or out-of-range text leaves _value at the last valid number, even though
            // Text shows something else.
            if (IsValidText(Text, out errorMessage))
            {
                // Assigned to the field rather than Value, so Text is not written again from
                // inside its own change handler.
                _value = long.Parse(Text, NumberStyles, CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region Private fields

        private long _value;
        #endregion
    }
}
