/*
 * Typed variant of ValueComponent whose Value hides the base property and returns the stored
 * object cast back to TValue.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    /// <summary>
    /// A component wrapping a value of TValue (type parameter) type.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Description("A component wrapping a value of TValue (type parameter) type."), DisplayName("Value Component")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ValueComponent<TValue> : ValueComponent
    {
        /// <summary>
        /// A value-type TValue is boxed when it is handed to the base constructor, which stores it
        /// as object.
        /// </summary>
        public ValueComponent([NotNull] TValue value)
            : base(value.PassThroughNonNull(nameof(value)))
        {
        }

        /// <summary>
        /// <see cref="IComponent"/>.
        /// </summary>
        [Description("The value this component represents."), DisplayName("Value")]
        [NotNull, TypeConverter(typeof(ExpandableObjectConverter))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new TValue Value
        {
            // Only the constructor sets the base value, and it took a TValue, so this cast
            // succeeds. For a value type it unboxes a fresh copy on each read.
            get { return (TValue) base.Value; }
        }
    }
}
