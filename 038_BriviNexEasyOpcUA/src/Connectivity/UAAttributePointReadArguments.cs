/*
 * Carries the inputs and outputs of reading one attribute point. On top of the inherited
 * attribute-point arguments it adds status information, a required status code and attribute data,
 * and UTC/local timestamp pairs. Attributes on each property tell designers, test harnesses and
 * serializers the display order, category and argument direction, and which value sets are valid
 * or rejected with which exception. StatusInfo is the one piece of state this class adds to
 * equality and to runtime serialization, where it is written after the base data. Private ResetX
 * and ShouldSerializeX pairs compare each property with the inherited DefaultX value, so designers
 * can restore defaults and serializers can skip unchanged values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Arguments for reading an attribute point.
    /// </summary>
    /// <remarks>
    /// In addition to the strongly-typed properties listed below, the instances of this type provide methods that allow
    /// inter-operation with other
    /// variables that represent the entire context or, some portion of it: <br/> <br/>
    /// <b>Assign</b> methods allow copying contents from other variables. <br/> <br/>
    /// The cloning functionality is available via the <b>Clone</b> method and the copy constructor.
    /// </remarks>
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAAttributePointReadArguments : UAAttributePointArguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAAttributePointReadArguments()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributePointReadArguments(
            [NotNull] UAAttributePointReadArguments attributePointReadArguments)
            : base(attributePointReadArguments)
        {
            // This check runs only after the base copy constructor has already received the
            // argument, because a constructor initializer always executes before the constructor
            // body.
            ContractUtils.RequiresNotNull(attributePointReadArguments, "attributePointReadArguments");
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAAttributePointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Same ordering as the copy constructor: base(info, context) runs first and this check
            // follows. Runtime serialization finds this private constructor by its
            // (SerializationInfo, StreamingContext) signature.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Compares by value rather than by reference. Object.Equals treats two nulls as equal and
        /// one null as unequal, and otherwise calls the overridden Equals(object), so StatusInfo
        /// takes part in the result.
        /// </summary>
        public static bool operator ==([CanBeNull] UAAttributePointReadArguments left, [CanBeNull] UAAttributePointReadArguments right)
        {
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Exact negation of ==, so for any pair exactly one of the two operators is true; for
        /// example, null != null yields false.
        /// </summary>
        public static bool operator !=([CanBeNull] UAAttributePointReadArguments left, [CanBeNull] UAAttributePointReadArguments right)
        {
            return !Object.Equals(left, right);
        }

        [ArgumentDirections(ArgumentDirections.InOut)]
        [NotNull]
        [Category("Input/Output")]
        [Display(AutoGenerateField = false, Order = 2906, ShortName = "Attribute Data")]
        [Description("The value of an attribute, together with status code and timestamps.")]
        [ValidValues(typeof(UAAttributeData))]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAAttributeData AttributeData
        {
            get
            {
                // Declares a non-null result contract for the getter, matching the NotNull
                // attribute on the property.
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();
                return default;
            }
            set
            {
                // Null is rejected here, matching the InvalidValue attribute that pairs null with
                // ArgumentNullException.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// UTC form of the server timestamp. The attributes accept boundary, UTC and
        /// unspecified-kind DateTime values and list local-kind values as invalid with
        /// ArgumentException, the mirror image of ServerTimestampLocal.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ColumnDisplay(MinimumWidth = 154)]
        [Category("Input/Output")]
        [Display(AutoGenerateField = false, Order = 2903, ShortName = "Server Timestamp (UTC)")]
        [Description("The server timestamp associated with the value. In UTC.")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public override DateTime ServerTimestamp
        {
            // Overrides only the setter, so reads go to the inherited getter; each new value is
            // first handed to UAUtilities.ValidateTimeWeak under the parameter name "value".
            set { UAUtilities.ValidateTimeWeak(value, "value"); }
        }

        /// <summary>
        /// Local-time view of the server timestamp. XmlIgnore and hidden designer serialization
        /// keep it out of XML and designer code, so in those forms only the UTC property is
        /// persisted. UTC-kind values are listed as invalid here, the reverse of ServerTimestamp,
        /// and display order 2904 places it right after the UTC column.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ColumnDisplay(MinimumWidth = 154)]
        [Category("Input/Output")]
        [Display(AutoGenerateField = true, Order = 2904, ShortName = "Server Timestamp (Local)")]
        [Description("The server timestamp associated with the value. In local time.")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public override DateTime ServerTimestampLocal
        {
            // The setter validates with the local variant of the time check; the getter is
            // inherited from the base class.
            set { UAUtilities.ValidateTimeWeakLocal(value, "value"); }
        }

        /// <summary>
        /// Source timestamp in UTC, ordered 2901 so it appears directly after Value; it accepts and
        /// rejects the same DateTime kinds as ServerTimestamp.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ColumnDisplay(MinimumWidth = 154)]
        [Category("Input/Output")]
        [Display(AutoGenerateField = false, Order = 2901, ShortName = "Source Timestamp (UTC)")]
        [Description("The source timestamp associated with the value. In UTC.")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public override DateTime SourceTimestamp
        {
            // Same validation as the ServerTimestamp setter.
            set { UAUtilities.ValidateTimeWeak(value, "value"); }
        }

        /// <summary>
        /// Local counterpart of SourceTimestamp, excluded from XML and designer serialization like
        /// ServerTimestampLocal. Unspecified-kind values are valid in both forms; only UTC kind is
        /// rejected here.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [ColumnDisplay(MinimumWidth = 154)]
        [Category("Input/Output")]
        [Display(AutoGenerateField = true, Order = 2902, ShortName = "Source Timestamp (Local)")]
        [Description("The source timestamp associated with the value. In local time.")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public override DateTime SourceTimestampLocal
        {
            // Local-time check, as in ServerTimestampLocal.
            set { UAUtilities.ValidateTimeWeakLocal(value, "value"); }
        }

        /// <summary>
        /// Required and shown in generated columns at order 2905; null is declared invalid with
        /// ArgumentNullException.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [NotNull]
        [Category("Input/Output")]
        [Display(AutoGenerateField = true, Order = 2905, ShortName = "Status Code")]
        [Description("The status code associated with the value.")]
        [ValidValues(typeof(UAStatusCode))]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAStatusCode StatusCode
        {
            get
            {
                // Non-null result contract, as for AttributeData.
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();
                return default;
            }
            set
            {
                // Rejects null, matching the InvalidValue attribute above.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The only output-only property and the only one in the Result category. It is a plain
        /// auto-property with no validation, and it is the single value this class adds to Equals
        /// and GetObjectData. The DefaultValue attribute names Unavailable as the default for
        /// designers and serializers; the attribute itself does not initialize the property.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.Out)]
        [Category("Result")]
        [Display(AutoGenerateField = false, Order = 2907, ShortName = "Status Info")]
        [Description("Status information.")]
        [DefaultValue(StatusInfo.Unavailable)]
        [ValidValues(typeof(StatusInfo))]
        [PropertyBehavior(true)]
        public StatusInfo StatusInfo { get; set; }

        /// <summary>
        /// Hides the inherited Value with new so this class can attach its own display, default and
        /// test-value metadata. Both accessors forward to base.Value, so reads and writes through
        /// either declaration go to the same base accessor. Null is a declared valid value.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InOut)]
        [CanBeNull]
        [Category("Input/Output")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [Description("The value of attribute data.")]
        [ColumnDisplay(MinimumWidth = 120)]
        [DefaultValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public new object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Overload taking a UAAttributeDataResult; the argument must not be null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] UAAttributeDataResult attributeDataResult)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
        }

        /// <summary>
        /// Overload taking a ValueResult; the same non-null precondition applies.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] ValueResult valueResult)
        {
            ContractUtils.RequiresNotNull(valueResult, "valueResult");
        }

        /// <summary>
        /// Null returns false and the same instance returns true without comparing any fields. The
        /// type check uses GetType, and since the class is sealed only another
        /// UAAttributePointReadArguments gets past it.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail after the exact-type check above.
            UAAttributePointReadArguments other = (UAAttributePointReadArguments) obj;
            // Dispatches to the typed overload, which does the field comparison.
            return Equals(other);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAAttributePointReadArguments other)
        {
            // A null other is unequal, which also keeps other.StatusInfo below from being read on
            // a null reference.
            if (ReferenceEquals(null, other))
                return false;
            // Equal only when the base comparison succeeds and StatusInfo matches; for example,
            // two instances that differ only in StatusInfo compare unequal.
            return base.Equals((UAAttributePointArguments) other) && StatusInfo == other.StatusInfo;
        }

        /// <summary>
        /// The hash comes from the base class only; StatusInfo does not contribute, so instances
        /// that differ only in StatusInfo can share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once BaseObjectGetHashCodeCallInGetHashCode
            return base.GetHashCode();
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Precondition on info before any data is written.
            NoContract.RequiresNotNull(info, "info");
            // Base data is written first, then StatusInfo is appended under its own key.
            base.GetObjectData(info, context);
            // The entry name "StatusInfo" is part of the serialized form; renaming it changes what
            // is stored.
            info.AddValue("StatusInfo", this.StatusInfo);
        }

        public override object Clone()
        {
            // Clone delegates to the private DeepClone, whose contract declares a non-null result.
            return this.DeepClone();
        }

        [NotNull]
        private UAAttributePointReadArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributePointReadArguments>();
            return default;
        }

        /// <summary>
        /// ResetX/ShouldSerializeX is the name pattern System.ComponentModel looks up by
        /// reflection, even on private methods, so renaming either half breaks the pairing. Reset
        /// writes the inherited default through the public setter, so that setter's null check
        /// applies to the default too.
        /// </summary>
        private void ResetAttributeData()
        {
            AttributeData = DefaultAttributeData;
        }

        /// <summary>
        /// True only when the current value differs from the inherited default under the !=
        /// operator, so a default value is left out of serialized output.
        /// </summary>
        private bool ShouldSerializeAttributeData()
        {
            return AttributeData != DefaultAttributeData;
        }

        /// <summary>
        /// Goes through the overridden setter, so the default also passes the UTC time check.
        /// </summary>
        private void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        /// <summary>
        /// Example: a timestamp equal to DefaultServerTimestamp returns false and is not
        /// serialized; any other value returns true.
        /// </summary>
        private bool ShouldSerializeServerTimestamp()
        {
            return ServerTimestamp != DefaultServerTimestamp;
        }

        /// <summary>
        /// Uses the local setter and its local-time check.
        /// </summary>
        private void ResetServerTimestampLocal()
        {
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Compared against its own local default, independently of the UTC pair.
        /// </summary>
        private bool ShouldSerializeServerTimestampLocal()
        {
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Same pattern as ResetServerTimestamp, applied to the source timestamp.
        /// </summary>
        private void ResetSourceTimestamp()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        private bool ShouldSerializeSourceTimestamp()
        {
            return SourceTimestamp != DefaultSourceTimestamp;
        }

        /// <summary>
        /// Local counterpart, validated by the local-time check.
        /// </summary>
        private void ResetSourceTimestampLocal()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        private bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Passes through the StatusCode setter, so a null DefaultStatusCode would be rejected
        /// there.
        /// </summary>
        private void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }

        /// <summary>
        /// The comparison with the default decides whether the status code is persisted.
        /// </summary>
        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }
    }
}
