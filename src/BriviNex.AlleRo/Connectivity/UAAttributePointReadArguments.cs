#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;

using System.Runtime.Serialization;
using System.ComponentModel;
using BriviNex.BaseLib.OperationModel;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

#endregion

// ReSharper disable CheckNamespace
// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.UA.Connectivity
{
    // ReSharper disable once HollowTypeName

    /// <summary>
    /// Arguments used when reading OPC&#8209;UA attribute points.
    /// </summary>
    [SuppressMessage("Design", "CA1030:Use events where appropriate")]
    [SuppressMessage("Design", "CA1052:Static holder types should be Static or NotInheritable")]

    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    // ReSharper disable HollowTypeName
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    [CLSCompliant(true)]
    [SuppressMessage("Design", "AV1023:Types should not extend certain base types")]
    [ComVisible(false)]
    [Description("Arguments used when reading OPC-UA attribute points.")]
    [DisplayName("OPC-UA Attribute Point Read Arguments")]

    public sealed class UAAttributePointReadArguments : UAAttributePointArguments
    {
        // Constructor
        // -----------

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointReadArguments"/> class.
        /// </summary>

        public UAAttributePointReadArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointReadArguments"/> class.
        /// </summary>
        /// <param name="attributePointReadArguments">The attribute point read arguments to use.</param>

        // ReSharper disable once UnusedMember.Global
        public UAAttributePointReadArguments([NotNull] UAAttributePointReadArguments attributePointReadArguments)
            : base(Always.PassThroughNonNull(attributePointReadArguments, nameof(attributePointReadArguments)))
        {

            // Only StatusInfo is copied here. Every other field comes from the base copy
            // constructor, so a new field added to this class must also be copied here, or Clone
            // loses it.
            StatusInfo = attributePointReadArguments.StatusInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointReadArguments"/> class.
        /// </summary>
        /// <param name="info">An instance of <see cref="SerializationInfo"/>.</param>
        /// <param name="context">An instance of <see cref="StreamingContext"/>.</param>

        UAAttributePointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {

            // This reads back the entry written under the same name in GetObjectData. Renaming the
            // property changes the key and breaks data that was already serialized.
            StatusInfo = info.GetObject<StatusInfo>(nameof(StatusInfo));
        }

        // Operators
        // ---------

        /// <summary>
        /// Equality operator.
        /// Compares two objects for value equality.
        /// </summary>
        /// <param name="left">The left-hand operand. Can be <c>null</c>.</param>
        /// <param name="right">The right-hand operand. Can be <c>null</c>.</param>
        /// <returns>
        /// <c>true</c> if the two objects are equal, <c>false</c> otherwise.
        /// </returns>

        public static bool operator ==(
            [CanBeNullAttribute] UAAttributePointReadArguments left,
            [CanBeNullAttribute] UAAttributePointReadArguments right)
        {

            // Delegates to the static object.Equals. It handles two nulls (equal) and one null
            // (not equal), and otherwise calls the virtual Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// Performs an inverse comparison of two objects for value equality.
        /// </summary>
        /// <param name="left">The left-hand operand. Can be <c>null</c>.</param>
        /// <param name="right">The right-hand operand. Can be <c>null</c>.</param>
        /// <returns>
        /// <c>true</c> if the two objects are not equal, <c>false</c> otherwise.
        /// </returns>

        public static bool operator !=(
            [CanBeNullAttribute] UAAttributePointReadArguments left,
            [CanBeNullAttribute] UAAttributePointReadArguments right)
        {

            return ! Equals(left, right);
        }

        // Properties
        // ----------

        #region Property AttributeData

        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAAttributeData))]
        [InvalidValue(null, typeof(ArgumentNullException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        /// <summary>
        /// Gets the attribute data, i.e. the value together with status code and timestamps.
        /// </summary>
        /// <value>
        /// The attribute data.
        /// </value>

        [Description("The value of an attribute, together with status code and timestamps.")]
        [Category("Input/Output")]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        [PropertyBehavior(true)]

        [Display(
            AutoGenerateField = false,
            ShortName = "Attribute Data",
            Order = 2906)]

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new UAAttributeData AttributeData
        {
            get
            {
                // AttributeData bundles the value with its status code and timestamps. The
                // separate properties below wrap the same base storage.
                return base.AttributeData;
            }
            set
            {
                // Null is rejected here even though the base member may allow it. The InvalidValue
                // attribute above records the same ArgumentNullException.
                Always.RequiresNotNull(value, nameof(value));

                base.AttributeData = value;
            }
        }

        #endregion

        #region Property ServerTimestamp

        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        [ColumnDisplay(MinimumWidth = -154)]

        /// <summary>
        /// Gets the server timestamp associated with the value. In UTC.
        /// </summary>
        /// <value>
        /// The server timestamp. In UTC.
        /// </value>

        [Description("The server timestamp associated with the value. In UTC.")]
        [Category("Input/Output")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]

        [Display(
            AutoGenerateField = false,
            ShortName = "Server Timestamp (UTC)",
            Order = 2903)]

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new DateTime ServerTimestamp
        {
            get
            {
                return base.ServerTimestamp;
            }
            set
            {
                // A weak UTC check. The attributes above list local-kind values as invalid with
                // ArgumentException, while UTC and unspecified kinds are accepted.
                UAUtilities.ValidateTimeWeak(value, nameof(value));

                base.ServerTimestamp = value;
            }
        }

        #endregion

        #region Property ServerTimestampLocal

        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        [ColumnDisplay(MinimumWidth = -154)]

        /// <summary>
        /// Gets the server timestamp associated with the value. In local time.
        /// </summary>
        /// <value>
        /// The server timestamp. In local time.
        /// </value>

        [Description("The server timestamp associated with the value. In local time.")]
        [Category("Input/Output")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]

        [Display(
            AutoGenerateField = true,
            ShortName = "Server Timestamp (Local)",
            Order = 2904)]

        // XmlIgnore is needed, because conversion during serialization would result
        // in accidentally changing UTC to Local.
        [XmlIgnore]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new DateTime ServerTimestampLocal
        {
            get
            {
                return base.ServerTimestampLocal;
            }
            set
            {
                // The mirror of the UTC check: UTC-kind values are rejected, local and unspecified
                // ones are accepted. The property is XmlIgnored, so only the UTC counterpart
                // travels through XML serialization.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));

                base.ServerTimestampLocal = value;
            }
        }

        #endregion

        #region Property SourceTimestamp

        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        [ColumnDisplay(MinimumWidth = -154)]

        /// <summary>
        /// Gets the source timestamp associated with the value. In UTC.
        /// </summary>
        /// <value>
        /// The source timestamp. In UTC.
        /// </value>

        [DisplayName("Source Timestamp")]
        [Description("The source timestamp associated with the value. In UTC.")]
        [Category("Input/Output")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]

        [Display(
            AutoGenerateField = false,
            ShortName = "Source Timestamp (UTC)",
            Order = 2901)]

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new DateTime SourceTimestamp
        {
            get
            {
                return base.SourceTimestamp;
            }
            set
            {
                // Same rule as ServerTimestamp: local-kind values are rejected.
                UAUtilities.ValidateTimeWeak(value, nameof(value));

                base.SourceTimestamp = value;
            }
        }

        #endregion

        #region Property SourceTimestampLocal

        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        [ColumnDisplay(MinimumWidth = -154)]

        /// <summary>
        /// Gets the source timestamp associated with the value. In local time.
        /// </summary>
        /// <value>
        /// The source timestamp. In local time.
        /// </value>

        [DisplayName("Source Timestamp Local")]
        [Description("The source timestamp associated with the value. In local time.")]
        [Category("Input/Output")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]

        [Display(
            AutoGenerateField = true,
            ShortName = "Source Timestamp (Local)",
            Order = 2902)]

        // XmlIgnore is needed, because conversion during serialization would result
        // in accidentally changing UTC to Local.
        [XmlIgnore]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new DateTime SourceTimestampLocal
        {
            get
            {
                return base.SourceTimestampLocal;
            }
            set
            {
                // Same rule as ServerTimestampLocal: UTC-kind values are rejected.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));

                base.SourceTimestampLocal = value;
            }
        }

        #endregion

        #region Property StatusCode

        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAStatusCode))]
        [InvalidValue(null, typeof(ArgumentNullException))]

        [ArgumentDirections(ArgumentDirections.Out)]

        /// <summary>
        /// Gets the status code associated with the value.
        /// </summary>
        /// <value>
        /// The status code.
        /// </value>

        [DisplayName("Status Code")]
        [Description("The status code associated with the value.")]
        [Category("Input/Output")]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        [PropertyBehavior(true)]

        [Display(
            AutoGenerateField = true,
            ShortName = "Status Code",
            Order = 2905)]

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new UAStatusCode StatusCode
        {
            get
            {
                return base.StatusCode;
            }
            set
            {
                // The status code must never be null. The ShouldSerialize and Reset helpers below
                // compare against and assign a non-null default.
                Always.RequiresNotNull(value, nameof(value));

                base.StatusCode = value;
            }
        }

        #endregion

        #region Property StatusInfo

        [ValidValues(typeof(StatusInfo))]

        [ArgumentDirections(ArgumentDirections.In)]

        /// <summary>
        /// Gets the status information.
        /// </summary>
        /// <value>
        /// The status information.
        /// </value>

        [DisplayName("Status Info")]
        [DefaultValue(StatusInfo.Undone)]
        [Description("Status information.")]
        [Category("Result")]
        [PropertyBehavior(true)]

        [Display(
            AutoGenerateField = false,
            ShortName = "Status Info",
            Order = 2907)]

        public StatusInfo StatusInfo { get; set; }

        #endregion

        #region Property Value

        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

        [ArgumentDirections(ArgumentDirections.Out)]

        [ColumnDisplay(MinimumWidth = -120)]

        /// <summary>
        /// Gets or sets the value of attribute data.
        /// </summary>
        /// <value>
        /// The value of attribute data.
        /// </value>

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Value")]
        [Description("The value of attribute data.")]
        [Category("Input/Output")]
        [RefreshProperties(RefreshProperties.All)]
        [CanBeNull]
        [PropertyBehavior(true)]
        [DefaultValue(null)]

        [Display(
            AutoGenerateField = true,
            ShortName = "Value",
            Order = 2900)]

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        public new object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // No check is made, so null is a valid value here, as the ValidValue(null)
                // attribute states.
                base.Value = value;
            }
        }

        #endregion

        // Other methods
        // -------------

        /// <summary>
        /// Assigns values from the given exception.
        /// </summary>
        /// <param name="exception">The exception to assign the values from.</param>
        /// <remarks>
        /// Basically all properties are set to their default values, and also the StatusInfo is assigned
        /// as a result of an exception.
        /// </remarks>

        public override void Assign(Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // The base assigns the exception first. StatusInfo is then forced to Undone and the
            // attribute data goes back to its default, so after an exception no value, status code
            // or timestamp from an earlier read remains visible.
            base.Assign(exception);
            StatusInfo = StatusInfo.Undone;
            // This runs after base.Assign. Anything the base may have set from the exception for
            // the attribute data is replaced by the default.
            ResetAttributeData();
        }

        // ReSharper disable UnusedMember.Local

        private void ResetAttributeData()
        {
            // This goes through the AttributeData setter, so DefaultAttributeData must not be null
            // or the not-null check there throws.
            AttributeData = DefaultAttributeData;
        }

        /// <summary>
        /// This pair follows the designer Reset/ShouldSerialize naming pattern, which is found by
        /// reflection even though the members are private. A property is written out only when it
        /// differs from its default.
        /// </summary>
        private bool ShouldSerializeAttributeData()
        {
            // The comparison is done with the != operator of UAAttributeData as it stands, not
            // with reference identity declared here.
            return AttributeData != DefaultAttributeData;
        }

        /// <summary>
        /// The UTC timestamp setters validate through ValidateTimeWeak, so the defaults assigned
        /// here must pass that check.
        /// </summary>
        private void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        private bool ShouldSerializeServerTimestamp()
        {
            return ServerTimestamp != DefaultServerTimestamp;
        }

        /// <summary>
        /// The local timestamp setters accept only local or unspecified kinds, so the default local
        /// values must satisfy ValidateTimeWeakLocal or a reset throws.
        /// </summary>
        private void ResetServerTimestampLocal()
        {
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        private bool ShouldSerializeServerTimestampLocal()
        {
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        private void ResetSourceTimestamp()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        private bool ShouldSerializeSourceTimestamp()
        {
            return SourceTimestamp != DefaultSourceTimestamp;
        }

        private void ResetSourceTimestampLocal()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        private bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// This goes through the StatusCode setter, so DefaultStatusCode must not be null.
        /// </summary>
        private void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }

        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }

        /// <summary>
        /// Assigns values from the given attribute data result.
        /// </summary>
        /// <param name="attributeDataResult">The attribute data result to assign the values from.</param>
        /// <param name="attributePoint">The attribute point instance associated with the attribute data result.</param>

        public void Assign([NotNull] UAAttributeDataResult attributeDataResult, [NotNull] UAAttributePoint attributePoint)
        {
            Always.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            Always.RequiresNotNull(attributePoint, nameof(attributePoint));

            // The general result fields are assigned first through the base overload. The
            // attribute data and point-specific fields follow in a separate step.
            base.Assign(attributeDataResult);

            // StatusInfo is copied from the result before the attribute data is assigned. It
            // applies equally to succeeded and failed results.
            StatusInfo = attributeDataResult.StatusInfo;

            // The result's attribute data is used only when the read succeeded. On failure null is
            // passed on, so no partial data from a failed result reaches this instance. Whatever
            // the base does with null attribute data decides what is left afterwards.
            UAAttributeData sourceAttributeData = null;
            if (attributeDataResult.Succeeded)
            {
                sourceAttributeData = attributeDataResult.AttributeData;
            }
            // This step runs for both outcomes. A failed read still goes through the base
            // assignment, with null as the source data.
            base.Assign(sourceAttributeData, attributePoint);
        }

        /// <summary>
        /// Assigns values from the given value result.
        /// </summary>
        /// <param name="valueResult">The value result to assign the values from.</param>
        /// <param name="attributePoint">The attribute point instance associated with the attribute data result.</param>

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
        public void Assign([NotNull] ValueResult valueResult, [NotNull] UAAttributePoint attributePoint)
        {
            Always.RequiresNotNull(valueResult, nameof(valueResult));
            base.Assign(valueResult);

            Always.RequiresNotNull(attributePoint, nameof(attributePoint));
            // StatusInfo is derived only from Succeeded here. Any status information the value
            // result itself may carry is not consulted, so a failed value result always ends up as
            // Undone.
            StatusInfo = valueResult.Succeeded ? StatusInfo.Done : StatusInfo.Undone;

            // Assign the original value as input
            // Must be done prior to reassigning the value from the result, which is the correct thing to do
            // also when the result fails.
            if (valueResult.Succeeded)
            {
                // On success the read value is first passed to AssignInput together with the
                // attribute point, and only afterwards is Value written from the result. Reversing
                // these steps would let the input assignment run after the output and leave Value
                // holding whatever AssignInput stored instead of the result's value.
                AssignInput(valueResult.Value, attributePoint);
            }
            else
            {
                // On failure Value is cleared here, and the final assignment below clears it
                // again. A failed result therefore never leaves a value from an earlier read in
                // place, whichever branch ran.
                Value = null;
            }

            // Assign the output (even if it's null)
            Value = valueResult.Succeeded ? valueResult.Value : null;
        }

        // Overrides of the base methods
        // -----------------------------

        // Equality members

        /// <summary>
        /// Performs an equality check on two objects.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the object passed is equal to this object instance;
        /// otherwise <c>false</c>.
        /// </returns>

        public override bool Equals(object obj)
        {
            // Returns false if the object is null
            if (obj is null)
            {
                return false;
            }

            // Returns true if the objects are identical (do not need to be compared field by field)
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Returns false if the objects do not belong to the same class
            if (obj.GetType() != GetType())
            {
                // The exact runtime type must match. A base-class instance with the same fields is
                // never equal to this one, which keeps equality symmetric.
                return false;
            }

            // Perform full equality check in the derived class
            var other = (UAAttributePointReadArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
        public bool Equals([CanBeNullAttribute] UAAttributePointReadArguments other)
        {
            if (other is null)
                return false;

            if (!base.Equals(other))
                return false;

            // StatusInfo is the only field this class adds to the comparison. Everything else is
            // compared by the base.
            if (StatusInfo != other.StatusInfo)
                return false;

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data
        /// structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>

        ///<filterpriority>2</filterpriority>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            // StatusInfo is left out of the hash. Objects that differ only in StatusInfo share a
            // hash code, which stays consistent with Equals because equal objects still hash
            // alike.
            return base.GetHashCode();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>

        [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The key must match the one read in the serialization constructor. The base data is
            // written first, so this class only adds its own field.
            info.AddValue(nameof(StatusInfo), StatusInfo);
        }

        // ICloneable members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>

        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>

        [NotNull]
        UAAttributePointReadArguments DeepClone()
        {
            // Relies on the copy constructor, so how deep the copy goes depends on what the base
            // copy constructor does with the attribute data.
            return new UAAttributePointReadArguments(this);
        }
    }
}
