using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// An info object with a value.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [PublicAPI]
    [DisplayName("Value Info")]
    [Description("An info object with a value.")]
    
    public class ValueInfo : Info
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="value">
        /// A value.
        /// </param>
        
        public ValueInfo([CanBeNull] object value)
        {
            // The value is stored as given. Equality, hash code, status and display are all
            // derived from it on each read.
            Value = value;
        }

        /// <summary>
        /// Initializes this instance from the specified instance.
        /// </summary>
        /// <param name="valueInfo">
        /// The source <see cref="ValueInfo"/> instance to default-initialize this instance from.
        /// </param>

        public ValueInfo([NotNull] ValueInfo valueInfo)
            : this(Always.PassThroughNonNull(valueInfo, nameof(valueInfo)).Value)
        {
        }

        /// <summary>
        /// Initializes this instance from the specified <see cref="SerializationInfo"/> and
        /// <see cref="StreamingContext"/> instances.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> instance that holds the serialized object data about the
        /// object being deserialized.
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> instance that contains the contextual information about the
        /// source or destination.
        /// </param>

        protected ValueInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the "Value" entry that GetObjectData writes, so the key must match in both
            // places.
            Value = info.GetObject("Value");
        }


        /// <summary>
        /// Determines whether the specified values are equal.
        /// </summary>
        /// <param name="left">
        /// The left value.
        /// </param>
        /// <param name="right">
        /// The right value.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified values are equal; otherwise, <b>false</b>.
        /// </returns>

        public static bool operator ==([CanBeNull] ValueInfo left, [CanBeNull] ValueInfo right)
        {
            // The static object.Equals returns true for two nulls and false for one null.
            // Otherwise it falls through to the virtual Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified values are unequal.
        /// </summary>
        /// <param name="left">
        /// The left value.
        /// </param>
        /// <param name="right">
        /// The right value.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified values are unequal; otherwise, <b>false</b>.
        /// </returns>

        public static bool operator !=([CanBeNull] ValueInfo left, [CanBeNull] ValueInfo right)
        {
            // This is always the exact negation of operator ==, including the null cases.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the status information inferred from the value.
        /// </summary>
        /// <value>
        /// The status information.
        /// </value>

        [Display(ShortName = "Status\nInfo", AutoGenerateField = false, Order = 21)]
        [DisplayName("Status Info")]
        [Description("Status information inferred from the value.")]
        [DefaultValue(StatusInfo.Unknown)]
        public StatusInfo StatusInfo
        {
            // Any Exception value, including derived types, reports Error. Every other value, null
            // included, reports Normal, so this getter never returns StatusInfo.Unknown.
            get => Value is Exception ? StatusInfo.Error : StatusInfo.Normal;
        }

        /// <summary>
        /// Gets the fully qualified name of the value type.
        /// </summary>
        /// <value>
        /// The fully qualified name of the value type.
        /// </value>

        [Display(ShortName = "Type Full\nName", AutoGenerateField = false, Order = 2)]
        [DisplayName("Type Full Name")]
        [Description("The fully qualified name of the value type, including its namespace but not its assembly.")]
        [DefaultValue("")]
        [NotNull]
        [ColumnDisplay(RefinementRank = 1, Categorized = true)]
        public string TypeFullName => ValueType?.FullName ?? "";

        /// <summary>
        /// Gets the unqualified name of the value type.
        /// </summary>
        /// <value>
        /// The unqualified name of the value type.
        /// </value>

        [Display(ShortName = "Type\nName", AutoGenerateField = true, Order = 3)]
        [DisplayName("Type Name")]
        [Description("The unqualified name of the value type.")]
        [DefaultValue("")]
        [NotNull]
        [ColumnDisplay(Categorized = true)]
        public string TypeName => ValueType?.Name ?? "";

        /// <summary>
        /// Gets the value this value info describes.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>

        [Display(ShortName = "Value", AutoGenerateField = false, Order = 11)]
        [DisplayName("Value")]
        [Description("The value described by this value info.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Value { get; }

        /// <summary>
        /// Gets the display of <see cref="Value"/>.
        /// </summary>
        /// <value>
        /// The value display.
        /// </value>

        [Display(ShortName = "Value\nDisplay", AutoGenerateField = true, Order = 12)]
        [DisplayName("Value Display")]
        [Description("The display of the value described by this value info.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object ValueDisplay =>
            Value is Exception exception ? $"*** {exception.GetMessageBrief()}" : Value;

        /// <summary>
        /// Gets the type of <see cref="Value"/>.
        /// </summary>
        /// <value>
        /// The type of the value, or <see langword="null"/> if <see cref="Value"/> is <see langword="null"/>.
        /// </value>

        [Display(ShortName = "Value Type", AutoGenerateField = false, Order = 1)]
        [DisplayName("Value Type")]
        [Description("The type of the value described by this value info.")]
        [DefaultValue(null)]
        [CanBeNull]
        [ColumnDisplay(RefinementRank = 1, Categorized = true)]
        public Type ValueType => Value?.GetType();

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <remarks>
        /// See the remarks for the <see cref="ICloneable.Clone"/> member.
        /// </remarks>

        public override object Clone()
        {
            // The clone is built through the copy constructor and holds the same Value. A plain
            // ValueInfo clone therefore compares equal to this instance.
            return DeepClone();
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if this instance is equal to <paramref name="obj"/> ; otherwise, <b>false</b>.
        /// </returns>

        public override bool Equals(object obj)
        {
            // A null argument is never equal, even when Value is null.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Runtime types must match exactly, so a derived instance never equals a base instance
            // holding the same Value. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail here because the runtime types were just checked to be
            // identical.
            return Equals((ValueInfo) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>

        public override int GetHashCode()
        {
            // Hashes Value only, matching Equals, so equal instances hash alike. A null Value
            // hashes to 0.
            return Value?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents this instance.
        /// </returns>

        public override string ToString()
        {
            // Exceptions render as "*** " followed by their brief message. A null Value returns
            // null rather than an empty string.
            return ValueDisplay?.ToString();
        }

        #endregion

        #region Base Class Member Overrides

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the value obtained from this value info.
        /// </summary>
        /// <param name="info">
        /// An object that holds the serialized object data associated with this value info.
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> instance that contains the contextual information associated with the
        /// serialized stream. The default value is <see cref="StreamingContextStates.All"/>.
        /// </param>

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base entries are added before "Value" so that base-class data is always present
            // in the stream.
            base.GetObjectData(info, context);
            // The key must match the one read in the serialization constructor.
            info.AddValue("Value", Value);
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="other">
        /// The instance to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>

        protected bool Equals([NotNull] ValueInfo other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // object.Equals treats two null Values as equal and otherwise defers to Value's own
            // Equals.
            return Equals(Value, other.Value);
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Performs a deep clone of this instance, i.e. a clone where referenced objects are cloned as well.
        /// </summary>
        /// <returns>
        /// A deep (full) clone of this instance.
        /// </returns>

        [NotNull]
        private ValueInfo DeepClone()
        {
            // This always produces a ValueInfo, whatever the runtime type of this instance is.
            return new ValueInfo(this);
        }

        #endregion
    }
}
