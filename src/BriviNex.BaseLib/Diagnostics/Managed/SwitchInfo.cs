using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed
{
    /// <summary>
    /// Represents data about a trace switch.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SwitchInfo : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SwitchInfo()
        {
        }

        #endregion

        #region Copy-construction

        /// <summary>
        /// Initializes new instance by copying from an existing instance.
        /// </summary>
        /// <param name="switchInfo">
        /// An existing instance to copy data from.
        /// </param>
        public SwitchInfo([NotNull] SwitchInfo switchInfo)
        {
            // Fails fast on a null source, so no field of this instance is touched by a partial
            // copy.
            Always.RequiresNotNull(switchInfo, nameof(switchInfo));

            // Writes the backing fields directly, skipping the setter null checks; the source's
            // getters already never return null.
            _description = switchInfo.Description;
            LevelType = switchInfo.LevelType;
            _name = switchInfo.Name;
            // All six stored values are copied, so the copy compares equal to its source under
            // Equals, as long as the base part also matches.
            SwitchSetting = switchInfo.SwitchSetting;
            SwitchType = switchInfo.SwitchType;
            Value = switchInfo.Value;
        }

        #endregion

        #region Copy-construction via serialization

        /// <summary>
        /// Initializes a new instance based on serialized data.
        /// </summary>
        /// <param name="info">
        /// A <b>SerializationInfo</b> with data.
        /// </param>
        /// <param name="context">
        /// The source and destination of a serialized stream.
        /// </param>
        protected SwitchInfo([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each key is the property name through nameof, so renaming a property changes the
            // stored key and breaks reading of data written before the rename.
            _description = info.GetStringNotNull(nameof(Description));
            // The type, the setting and the value may legitimately be absent, so they are read as
            // nullable; Description and Name must be present and non-null.
            LevelType = info.GetObject<Type?>(nameof(LevelType));
            _name = info.GetStringNotNull(nameof(Name));
            SwitchSetting = info.GetObject<int?>(nameof(SwitchSetting));
            SwitchType = info.GetObject<Type?>(nameof(SwitchType));
            Value = info.GetString(nameof(Value));
        }

        #endregion

        #region Public element access

        #region Description

        /// <summary>
        /// Starts as empty rather than null, keeping the NotNull contract true for a
        /// default-constructed instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description = "";

        /// <summary>
        /// Gets or sets the description of the switch.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is a <b>null</b> reference.
        /// </exception>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 4, ShortName = "Description")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            get { return _description; }
            // Rejects null with ArgumentNullException, so Description never holds null.
            set { _description = Always.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region LevelType

        /// <summary>
        /// Gets or sets the type of the level of the switch.
        /// </summary>
        /// <remarks>
        /// Most often, this is the type derived from the <see cref="System.Diagnostics.Switch"/>.
        /// </remarks>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 5, ShortName = "Level Type")]
        [CanBeNull]
        [PropertyBehavior(true)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true, RefinementRank = 1)]
        public Type? LevelType { get; set; }

        /// <summary>
        /// Gets the name of <see cref="LevelType"/>.
        /// </summary>
        /// <remarks>
        /// Returns an empty string if <see cref="LevelType"/> is a <b>null</b> reference.
        /// </remarks>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 6, ShortName = "Level\r\nType Name")]
        [NotNull]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true)]
        public string LevelTypeName => LevelType?.Name ?? "";

        #endregion

        #region Name

        /// <summary>
        /// Starts as empty, so GetHashCode and Equals can use the name without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name = "";

        /// <summary>
        /// Gets or sets the name of the switch.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is a <b>null</b> reference.
        /// </exception>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Name
        {
            get { return _name; }
            // Rejects null, so the name is always safe to hash.
            set { _name = Always.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region SwitchSetting

        /// <summary>
        /// Gets or sets the single (integer) value (other than 0, 1, or to be interpreted as boolean) of the switch.
        /// </summary>
        /// <remarks>
        /// For <see cref="BriviNex.BaseLib.Diagnostics.TypedSwitch"/>, the respective interpreted values may represent an <b>enum</b>,
        /// such as trace level, or combination of bit flags (a bit different value than 0, 1, and <see cref="Diagnostics.TypedSwitch{T}.SetFlag"/>
        /// is needed to correctly detect the new combined bit flags value).
        /// For <b>integer</b> switches, the respective value should simply map to the integer value (cast to non-nullable <b>Int32</b> can be used then).
        /// </remarks>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 15, ShortName = "Switch Setting")]
        [PropertyBehavior(true)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 7, RefinementRank = 1)]
        public int? SwitchSetting { get; set; }

        #endregion

        #region SwitchType

        /// <summary>
        /// Gets or sets the type of the switch.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2, ShortName = "Switch Type")]
        [CanBeNull]
        [PropertyBehavior(true)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true, RefinementRank = 1)]
        public Type? SwitchType { get; set; }

        /// <summary>
        /// Gets the name of <see cref="SwitchType"/>.
        /// </summary>
        /// <remarks>
        /// Returns an empty string if <see cref="SwitchType"/> is a <b>null</b> reference.
        /// </remarks>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 3, ShortName = "Switch\r\nType Name")]
        [NotNull]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true)]
        public string SwitchTypeName => SwitchType?.Name ?? "";

        #endregion

        #region Value

        /// <summary>
        /// Gets or sets the textual value (interpreting literally) that the switch currently has.
        /// </summary>
        /// <remarks>
        /// Note that in case of <see cref="BriviNex.BaseLib.Diagnostics.TypedSwitch"/>, the switch will be initialized to
        /// the default value if the underlying string value fails to parse.
        /// </remarks>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 16, ShortName = "Value")]
        [CanBeNull]
        [PropertyBehavior(true)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true)]
        public string? Value { get; set; }

        #endregion

        /// <filterpriority>1</filterpriority>
        public override object Clone()
        {
            // Returns a new SwitchInfo made through the copy constructor; its Type reference and
            // strings are the same objects as in the source.
            return DeepClone();
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] SwitchInfo? left, [CanBeNull] SwitchInfo? right)
        {
            // Goes through object.Equals, which handles two nulls (true), one null (false), and
            // otherwise calls the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] SwitchInfo? left, [CanBeNull] SwitchInfo? right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Equality members

        public override bool Equals(object? obj)
        {
            // Null is never equal to an instance; the cast below needs a non-null obj.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance, which keeps the check symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((SwitchInfo) obj);
        }

        /// <summary>
        /// Calculates a hash code, suitable for indexing, for the current instance.
        /// </summary>
        /// <returns>
        /// An integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying may overflow int; unchecked lets it wrap instead of throwing in a
            // checked build.
            unchecked
            {
                var result = base.GetHashCode();
                // Only the name is mixed in, so instances that differ just in other fields share a
                // bucket; this stays consistent with Equals, which compares the name too.
                result = (result * 397) ^ _name.GetHashCode();
                return result;
            }
        }

        #endregion

        #region Object overrides

        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A null Value prints as empty, e.g. "BooleanSwitch: Foo = " when SwitchTypeName is
            // "BooleanSwitch".
            return $"{SwitchTypeName}: {Name} = {Value}";
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Implements the <b>ISerializable</b> interface.
        /// </summary>
        /// <param name="info">
        /// A <b>SerializationInfo</b> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination of the serialization.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// info is a <b>null</b> reference.
        /// </exception>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first under its own keys; the names added here must not
            // collide with them.
            base.GetObjectData(info, context);
            info.AddValue(nameof(Description), Description);
            info.AddValue(nameof(LevelType), LevelType);
            info.AddValue(nameof(Name), Name);
            // Every key written here must match a key read by the serialization constructor, or
            // deserialization fails.
            info.AddValue(nameof(SwitchSetting), SwitchSetting);
            info.AddValue(nameof(SwitchType), SwitchType);
            info.AddValue(nameof(Value), Value);
        }

        #endregion

        #region Private and protected members

        /// <summary>
        /// Determines whether the specified instance is equal to the current instance.
        /// </summary>
        /// <param name="other">
        /// A <see cref="SwitchInfo"/> to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>other</i> has the same value as the current instance; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// other is a <b>null</b> reference.
        /// </exception>
        protected bool Equals([NotNull] SwitchInfo other)
        {
            // The object override has already excluded null and other types; a direct call must
            // not pass null either.
            Always.RequiresNotNull(other, nameof(other));

            // base.Equals runs first so an unequal base part short-circuits before the field
            // compares; strings compare by value through ==.
            return
                base.Equals(other) &&
                _description == other._description &&
                _name == other._name &&
                LevelType == other.LevelType &&
                SwitchSetting == other.SwitchSetting &&
                SwitchType == other.SwitchType &&
                Value == other.Value;
        }

        [NotNull]
        private SwitchInfo DeepClone()
        {
            // Kept private; Clone is the public entry point.
            return new SwitchInfo(this);
        }

        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
