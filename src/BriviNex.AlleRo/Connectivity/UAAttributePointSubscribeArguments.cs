using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.OperationModel;

// ReSharper disable DoNotCallOverridableMethodsInConstructor
// ReSharper disable MemberCanBeProtected.Local
// ReSharper disable RedundantEmptyObjectCreationArgumentList

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Arguments used when subscribing to OPC-UA attribute points.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.Description("Arguments used when subscribing to OPC-UA attribute points.")]
    [System.ComponentModel.DisplayName("OPC-UA Attribute Point Subscribe Arguments")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    public sealed class UAAttributePointSubscribeArguments : UAAttributePointArguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAAttributePointSubscribeArguments()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributePointSubscribeArguments">Object to copy data from.</param>
        public UAAttributePointSubscribeArguments(
            [NotNull] UAAttributePointSubscribeArguments attributePointSubscribeArguments) :
            base(attributePointSubscribeArguments.PassThroughNonNull(nameof(attributePointSubscribeArguments)))
        {
            // StatusInfo is the only state declared in this class, so it is the only member copied
            // here; the base copy constructor copies everything else.
            StatusInfo = attributePointSubscribeArguments.StatusInfo;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        private UAAttributePointSubscribeArguments(
            [NotNull] SerializationInfo info, StreamingContext context) :
            base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The key "StatusInfo" must match the name written in GetObjectData, or
            // deserialization will not find the value.
            StatusInfo = info.GetObject<StatusInfo>("StatusInfo");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public static bool operator ==(
            [CanBeNull] UAAttributePointSubscribeArguments left, [CanBeNull] UAAttributePointSubscribeArguments right)
        {
            // Delegates to the static object.Equals, which handles two nulls as equal and one null
            // as unequal before calling the instance Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if not equal, false otherwise.</returns>
        public static bool operator !=(
            [CanBeNull] UAAttributePointSubscribeArguments left, [CanBeNull] UAAttributePointSubscribeArguments right)
        {
            // Defined as the exact negation of ==, so the two operators always agree.
            return !Equals(left, right);
        }

        /// <summary>
        /// The value of the attribute, together with status code and timestamps.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [NotNull]
        [System.ComponentModel.Category("Input/Output")]
        [System.ComponentModel.Description("The value of an attribute, together with status code and timestamps.")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2906,
            ShortName = "Attribute Data")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory")]
        [ValidValues(typeof(UAAttributeData))]
        public new UAAttributeData AttributeData
        {
            // Each of these new members hides the base member and adds only validation in its
            // setter; code that calls through a base-typed reference skips these checks.
            get { return base.AttributeData; }
            set
            {
                // Enforces the NotNull contract on AttributeData; a null value throws
                // ArgumentNullException, as the InvalidValue attribute declares, before the base
                // value is touched.
                value.RequiresNotNull(nameof(value));
                base.AttributeData = value;
            }
        }

        /// <summary>
        /// The (server) timestamp associated with the value. In UTC.
        /// </summary>
        /// <value>
        /// The (server) timestamp associated with the value. In UTC.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [System.ComponentModel.Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.Description("The server timestamp associated with the value. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2903,
            ShortName = "Server Timestamp (UTC)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
        public new DateTime ServerTimestamp
        {
            get { return base.ServerTimestamp; }
            set
            {
                // Validation runs before the store, so a value that fails validation leaves the
                // previous server timestamp in place.
                UAUtilities.ValidateTimeWeak(value, nameof(value));
                base.ServerTimestamp = value;
            }
        }

        /// <summary>
        /// The (server) timestamp associated with the value. In local time.
        /// </summary>
        /// <value>
        /// The (server) timestamp associated with the value. In local time.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [System.ComponentModel.Category("Input/Output")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ColumnDisplay(MinimumWidth = -154)]
        [System.ComponentModel.Description("The server timestamp associated with the value. In local time.")]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true,
            Order = 2904,
            ShortName = "Server Timestamp (Local)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
        [System.Xml.Serialization.XmlIgnore]
        public new DateTime ServerTimestampLocal
        {
            get { return base.ServerTimestampLocal; }
            set
            {
                // The local variant uses the local-time validator; the UTC and local properties
                // are checked by different validators and must not be swapped.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
                base.ServerTimestampLocal = value;
            }
        }

        /// <summary>
        /// The (source) timestamp associated with the value. In UTC.
        /// </summary>
        /// <value>
        /// The (source) timestamp associated with the value. In UTC.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [System.ComponentModel.Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.Description("The source timestamp associated with the value. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2901,
            ShortName = "Source Timestamp (UTC)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory",
            typeof(ArgumentException))]
        [System.ComponentModel.DisplayName("Source Timestamp")]
        [PropertyBehavior(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
        public new DateTime SourceTimestamp
        {
            get { return base.SourceTimestamp; }
            set
            {
                // Validation comes before the store, so a rejected value leaves the previous
                // source timestamp unchanged.
                UAUtilities.ValidateTimeWeak(value, nameof(value));
                base.SourceTimestamp = value;
            }
        }

        /// <summary>
        /// The (source) timestamp associated with the value. In local time.
        /// </summary>
        /// <value>
        /// The (source) timestamp associated with the value. In local time.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [System.ComponentModel.Category("Input/Output")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ColumnDisplay(MinimumWidth = -154)]
        [System.ComponentModel.Description("The source timestamp associated with the value. In local time.")]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 2902,
            ShortName = "Source Timestamp (Local)")]
        [System.ComponentModel.DisplayName("Source Timestamp Local")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory",
            typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
        [System.Xml.Serialization.XmlIgnore]
        public new DateTime SourceTimestampLocal
        {
            get { return base.SourceTimestampLocal; }
            set
            {
                // Uses the local-time validator, matching the local-time property it guards.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
                base.SourceTimestampLocal = value;
            }
        }

        /// <summary>
        /// The (OPC-UA) status code associated with the value.
        /// </summary>
        /// <value>
        /// The (OPC-UA) status code associated with the value.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [System.ComponentModel.Category("Input/Output")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.Description("The status code associated with the value.")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 2905,
            ShortName = "Status Code")]
        [System.ComponentModel.DisplayName("Status Code")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory")]
        [ValidValues(typeof(UAStatusCode))]
        public new UAStatusCode StatusCode
        {
            get { return base.StatusCode; }
            set
            {
                // Same rule as AttributeData: a null status code is rejected before the base value
                // changes, so StatusCode never becomes null through this setter.
                value.RequiresNotNull(nameof(value));
                base.StatusCode = value;
            }
        }

        /// <summary>
        /// Status information.
        /// </summary>
        /// <value>
        /// The status information.
        /// </value>
        /// <remarks>
        /// This property contains the status information about the result of the operation.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.In)]
        [System.ComponentModel.Category("Result")]
        [System.ComponentModel.DefaultValue(default(StatusInfo))]
        [System.ComponentModel.Description("Status information.")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2907,
            ShortName = "Status Info")]
        [System.ComponentModel.DisplayName("Status Info")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(StatusInfo))]
        public StatusInfo StatusInfo { get; set; }

        /// <summary>
        /// The value, namely the value associated with the object degnated by the data change notification event.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [ArgumentDirections(ArgumentDirections.Out)]
        [CanBeNull]
        [System.ComponentModel.Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -120)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Description("The value of attribute data.")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [System.ComponentModel.DisplayName("Value")]
        [PropertyBehavior(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory")]
        public new object Value
        {
            get { return base.Value; }
            // No check is made here, so null is accepted, in line with the CanBeNull and
            // ValidValue(null) attributes.
            set { base.Value = value; }
        }

        /// <inheritdoc />
        public override void Assign(Exception exception)
        {
            // Checked here before the base call so a null exception fails before any state
            // changes.
            exception.RequiresNotNull(nameof(exception));
            base.Assign(exception);
            // Sets StatusInfo to Error, as a notification that carries an exception reports it, so
            // it does not keep the outcome of a previous assignment.
            StatusInfo = StatusInfo.Error;
            // Runs after the base assignment so that, once an exception has been assigned,
            // AttributeData holds its default rather than data from an earlier successful
            // notification.
            ResetAttributeData();
        }

        /// <summary>
        /// Copies fields from the specified easy data change notification event argument objects,
        /// together with the associated attribute point.
        /// </summary>
        /// <param name="easyUADataChangeNotificationEventArgs">Easy data change notification event arguments to copy fields from.</param>
        /// <param name="attributePoint">The associated attribute point.</param>
        public void Assign([NotNull] EasyUADataChangeNotificationEventArgs easyUADataChangeNotificationEventArgs,
            [NotNull] UAAttributePoint attributePoint)
        {
            // Both arguments are checked before anything is assigned, so a null argument throws
            // without leaving this object partly updated.
            easyUADataChangeNotificationEventArgs.RequiresNotNull(nameof(easyUADataChangeNotificationEventArgs));
            attributePoint.RequiresNotNull(nameof(attributePoint));

            // Call the base implementation
            // ReSharper disable once RedundantBaseQualifier
            base.Assign(easyUADataChangeNotificationEventArgs);

            // StatusInfo is copied whether or not the notification succeeded, so callers can read
            // the outcome even when no attribute data was taken over.
            StatusInfo = easyUADataChangeNotificationEventArgs.StatusInfo;
            UAAttributeData attributeData = null;
            // ReSharper disable once PossibleNullReferenceException
            if (easyUADataChangeNotificationEventArgs.Succeeded)
            {
                attributeData = easyUADataChangeNotificationEventArgs.AttributeData;
            }

            // A failed notification passes null here instead of its attribute data, so data from
            // an unsuccessful notification is never copied into this object; only a notification
            // with Succeeded true supplies AttributeData.
            base.Assign(attributeData, attributePoint);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // A null argument is never equal, matching the contract of object.Equals.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match keeps equality symmetric; with the class sealed it only admits
            // instances of this type.
            if (obj.GetType() != GetType())
                return false;
            var other = (UAAttributePointSubscribeArguments) obj;
            return Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAAttributePointSubscribeArguments"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>
        /// True if the specified object is equal to the current instance, otherwise false.
        /// </returns>
        public bool Equals([CanBeNull] UAAttributePointSubscribeArguments other)
        {
            // This uses the overloaded == operator, which goes through the static object.Equals;
            // that returns false for a null operand without calling back into this method, so
            // there is no recursion.
            if (other == null)
                return false;

            // Check base class
            // ReSharper disable once RedundantBaseQualifier
            if (!base.Equals(other))
                return false;

            // Compare fields non-reflectively
            if (StatusInfo != other.StatusInfo)
                return false;

            // All fine
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Only the base hash is used, and StatusInfo is left out. This stays consistent with
            // Equals because equal instances always have equal base parts. Instances differing
            // only in StatusInfo share a hash code.
            return base.GetHashCode();
        }

        /// <inheritdoc />
        public override object Clone()
        {
            // Clone always returns a new instance of this sealed type, built through the copy
            // constructor.
            return DeepClone();
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));
            base.GetObjectData(info, context);
            // Written after the base data under the same key the deserialization constructor
            // reads; renaming it breaks data that has already been serialized.
            info.AddValue("StatusInfo", StatusInfo);
        }

        /// <summary>
        /// Returns a deep clone of the structure.
        /// </summary>
        /// <returns>New structure with copies of all fields.</returns>
        [NotNull]
        private UAAttributePointSubscribeArguments DeepClone()
        {
            // The copy is only as deep as the copy constructor and the base copy it calls.
            return new UAAttributePointSubscribeArguments(this);
        }

        // Serialization support

        private void ResetAttributeData()
        {
            // ResetX and ShouldSerializeX methods are found by name through System.ComponentModel
            // reflection, so these private members are used even though nothing in this class
            // calls them. Renaming one silently disables its behavior for the matching property.
            AttributeData = DefaultAttributeData;
        }
        /// <summary>
        /// Returns true only when AttributeData differs from its default, so the default value is
        /// not serialized by designers.
        /// </summary>
        private bool ShouldSerializeAttributeData()
        {
            return AttributeData != DefaultAttributeData;
        }

        /// <summary>
        /// Goes through the validating ServerTimestamp setter, so the default must itself pass
        /// validation.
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
        /// Goes through the local setter and its validator, so the local default must be a valid
        /// local time.
        /// </summary>
        private void ResetServerTimestampLocal()
        {
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }
        private bool ShouldSerializeServerTimestampLocal()
        {
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Uses the validating SourceTimestamp setter; the default must pass the same check as any
        /// other value.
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
        /// Uses the validating local setter, so DefaultSourceTimestampLocal must pass the
        /// local-time check.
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
        /// Uses the non-null StatusCode setter, so DefaultStatusCode must not be null or the reset
        /// throws.
        /// </summary>
        private void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }
        /// <summary>
        /// Returns true only when StatusCode differs from its default, so unchanged status codes
        /// are not serialized.
        /// </summary>
        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }

    }
}
