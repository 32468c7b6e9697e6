/*
 * Defines an abstract argument object for reading or writing one attribute, whose value, status
 * code and server and source timestamps all live inside a single UAAttributeData held in
 * _attributeData. Each wrapper property reads and writes through that one object, so replacing
 * AttributeData replaces every one of them at once. Binary serialization stores only that object
 * under the key "AttributeData", which the deserialization constructor reads back. The protected
 * Assign and AssignInput methods let derived classes fill the object from a data value, running
 * the raw value through a UAAttributePoint and sending conversion failures to the inherited error
 * state. Paired ResetX and ShouldSerializeX methods compare each property against static defaults.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Contains arguments for operations involving reading or writing attribute value at a single point.
    /// </summary>
    [PublicAPI]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DefaultProperty(nameof(Value))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public abstract class UAAttributePointArguments : ResultArguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAAttributePointArguments()
        {
        }

        /// <summary>
        /// Constructor to support deserialization.
        /// </summary>
        /// <param name="info">The serialization data.</param>
        /// <param name="context">Specifies the source for this deserialization.</param>
        protected UAAttributePointArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The key must match the one written in GetObjectData; only the attribute data is
            // stored, because timestamps, status code and value all live inside it.
            AttributeData = info.GetObjectNotNull<UAAttributeData>("AttributeData");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected UAAttributePointArguments([NotNull] UAAttributePointArguments attributePointArguments)
            : base(attributePointArguments.PassThroughNonNull(nameof(attributePointArguments)))
        {
            // TypedClone is called instead of copying the reference, because every timestamp,
            // status and value setter writes into this object, and a shared one would let edits on
            // the copy show through the source.
            AttributeData = attributePointArguments.AttributeData.TypedClone();
        }

        /// <summary>
        /// Gets or sets the value of an attribute, together with status code and timestamps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAAttributeData _attributeData = new UAAttributeData();

        /// <summary>
        /// Gets the default value of the <see cref="AttributeData"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAAttributeData DefaultAttributeData
        {
            // The Reset and ShouldSerialize pair for AttributeData compares against and assigns
            // this object.
            get => UAAttributeData.Null;
        }

        /// <summary>
        /// Gets the default value of the <see cref="ServerTimestamp"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultServerTimestamp
        {
            // These defaults delegate to UADataValue, so the values Assign writes when no data
            // value is given match UADataValue's own defaults.
            get => UADataValue.DefaultServerTimestamp;
        }

        /// <summary>
        /// Gets the default value of the <see cref="ServerTimestampLocal"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultServerTimestampLocal
        {
            get => UADataValue.DefaultServerTimestampLocal;
        }

        /// <summary>
        /// Gets the default value of the <see cref="SourceTimestamp"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultSourceTimestamp
        {
            get => UADataValue.DefaultSourceTimestamp;
        }

        /// <summary>
        /// Gets the default value of the <see cref="SourceTimestampLocal"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultSourceTimestampLocal
        {
            get => UADataValue.DefaultSourceTimestampLocal;
        }

        /// <summary>
        /// Gets the default value of the <see cref="StatusCode"/> property.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAStatusCode DefaultStatusCode
        {
            get => UADataValue.DefaultStatusCode;
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        [PublicAPI]
        public static bool operator ==([CanBeNull] UAAttributePointArguments left, [CanBeNull] UAAttributePointArguments right)
        {
            // The static object.Equals returns true for two nulls or the same reference and false
            // when only one side is null, and otherwise calls the virtual Equals override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [PublicAPI]
        public static bool operator !=([CanBeNull] UAAttributePointArguments left, [CanBeNull] UAAttributePointArguments right)
        {
            // Negates the same static comparison, so the two operators always give opposite
            // results.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the value of an attribute, together with status code and timestamps.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [NotNull]
        [Category("Input/Output")]
        [Description("The value of an attribute, together with status code and timestamps.")]
        [Display(AutoGenerateField = false, Order = 2906, ShortName = "Attribute Data")]
        [DisplayName("Attribute Data")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAAttributeData))]
        public UAAttributeData AttributeData
        {
            // Returns the stored object itself, so a change made through it shows in Value,
            // StatusCode and every timestamp property.
            get => _attributeData;
            set
            {
                // The field must stay non-null, because each wrapper property dereferences it
                // without checking.
                value.RequiresNotNull(nameof(value));
                _attributeData = value;
            }
        }

        /// <summary>
        /// Gets or sets the server timestamp associated with the value. In UTC.
        /// </summary>
        /// <remarks>
        /// If the server timestamp is not available, the value is to be <see cref="DefaultServerTimestamp"/>.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [Description("The server timestamp associated with the value. In UTC.")]
        [Display(AutoGenerateField = false, Order = 2903, ShortName = "Server Timestamp (UTC)")]
        [DisplayName("Server Timestamp")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public DateTime ServerTimestamp
        {
            // Reads straight from the attribute data; there is no separate field for this
            // timestamp.
            get => _attributeData.ServerTimestamp;
            set
            {
                // The attributes list local DateTime instances as invalid with ArgumentException,
                // and the check runs before the kind is relabelled.
                UAUtilities.ValidateTimeWeak(value, nameof(value));
                // SpecifyKind changes only the Kind flag and not the ticks, so an Unspecified
                // 10:00 is stored as 10:00 UTC with no time zone shift.
                _attributeData.ServerTimestamp = DateTime.SpecifyKind(value, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Gets or sets the server timestamp associated with the value. In local time.
        /// </summary>
        /// <remarks>
        /// If the server timestamp is not available, the value is to be <see cref="DefaultServerTimestampLocal"/>.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [Description("The server timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 2904, ShortName = "Server Timestamp (Local)")]
        [DisplayName("Server Timestamp Local")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public DateTime ServerTimestampLocal
        {
            // XmlIgnore and the hidden designer visibility keep this local view out of XML and
            // designer output; only the UTC form is persisted that way.
            get => _attributeData.ServerTimestampLocal;
            set
            {
                // The local variant of the check is used; the attributes list UTC instances as
                // invalid with ArgumentException.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
                // Relabels the value as Local without shifting it and writes it into the
                // local-time property of the same attribute data that ServerTimestamp reads.
                _attributeData.ServerTimestampLocal = DateTime.SpecifyKind(value, DateTimeKind.Local);
            }
        }

        /// <summary>
        /// Gets or sets the source timestamp associated with the value. In UTC.
        /// </summary>
        /// <remarks>
        /// If the source timestamp is not available, the value is to be <see cref="DefaultSourceTimestamp"/>.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [Description("The source timestamp associated with the value. In UTC.")]
        [Display(AutoGenerateField = false, Order = 2901, ShortName = "Source Timestamp (UTC)")]
        [DisplayName("Source Timestamp")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public DateTime SourceTimestamp
        {
            get => _attributeData.SourceTimestamp;
            set
            {
                // Same pattern as ServerTimestamp: check first, then relabel as UTC without
                // converting the ticks.
                UAUtilities.ValidateTimeWeak(value, nameof(value));
                _attributeData.SourceTimestamp = DateTime.SpecifyKind(value, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Gets or sets the source timestamp associated with the value. In local time.
        /// </summary>
        /// <remarks>
        /// If the source timestamp is not available, the value is to be <see cref="DefaultSourceTimestampLocal"/>.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -154)]
        [Description("The source timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 2902, ShortName = "Source Timestamp (Local)")]
        [DisplayName("Source Timestamp Local")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public DateTime SourceTimestampLocal
        {
            get => _attributeData.SourceTimestampLocal;
            set
            {
                // Same pattern as ServerTimestampLocal: check with the local variant, then relabel
                // as Local.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
                _attributeData.SourceTimestampLocal = DateTime.SpecifyKind(value, DateTimeKind.Local);
            }
        }

        /// <summary>
        /// Gets or sets the status code associated with the value.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The status code associated with the value.")]
        [Display(AutoGenerateField = true, Order = 2905, ShortName = "Status Code")]
        [DisplayName("Status Code")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAStatusCode))]
        public UAStatusCode StatusCode
        {
            // Status lives inside the attribute data, so replacing AttributeData also replaces
            // what this returns.
            get => _attributeData.StatusCode;
            set
            {
                // Null is refused here, as the InvalidValue attribute records with
                // ArgumentNullException.
                value.RequiresNotNull(nameof(value));
                _attributeData.StatusCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the attribute data.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [CanBeNull]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = -120)]
        [DefaultValue(null)]
        [Description("The value of attribute data.")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public object? Value
        {
            // Value has no check, and null is both the default and a valid value.
            get => _attributeData.Value;
            set => _attributeData.Value = value;
        }

        /// <summary>
        /// Assigns the specified value.
        /// </summary>
        /// <param name="valueResult">The output of a value result-returning operation.</param>
        public void Assign([NotNull] ValueResult valueResult)
        {
            valueResult.RequiresNotNull(nameof(valueResult));

            // The cast selects the OperationResult overload for the outcome part; without it the
            // call would resolve to this method again and recurse. The value is set after the
            // outcome is assigned.
            Assign((OperationResult)valueResult);
            Value = valueResult.Value;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived instance never equals a sibling
            // or base instance; this keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            var other = (UAAttributePointArguments)obj;
            // Calls the protected typed overload, which compares the base result state and then
            // the attribute data.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Only the base hash is used. Objects equal under Equals also pass base.Equals, so
            // they still share a hash code; objects that differ only in attribute data simply
            // collide.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // When an exception is recorded, the base text describing the outcome is shown instead
            // of the data.
            if (Exception != null)
                return base.ToString()!;
            return AttributeData.ToString()!;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            // Base state is written first, then the single "AttributeData" entry that the
            // deserialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("AttributeData", AttributeData);
        }

        /// <summary>
        /// Fills the arguments from a data value; a null data value resets value, timestamps and
        /// status code to their defaults instead.
        /// </summary>
        protected void Assign(UADataValue? dataValue, [NotNull] UAAttributePoint attributePoint)
        {
            attributePoint.RequiresNotNull(nameof(attributePoint));
            
            if (dataValue != null)
            {
                // The raw value first goes through the attribute point. If that conversion fails,
                // the exception is recorded and Value keeps its previous content, but the
                // timestamps and status code below are still copied.
                AssignInput(dataValue.Value, attributePoint);
                // Goes through the public setters, so the incoming timestamps are checked and
                // relabelled as UTC like any caller-supplied value.
                ServerTimestamp = dataValue.ServerTimestamp;
                SourceTimestamp = dataValue.SourceTimestamp;
                StatusCode = dataValue.StatusCode;
            }
            else
            {
                // Null data leaves no value; every other field gets its static default through its
                // setter.
                Value = null;
                ServerTimestamp = DefaultServerTimestamp;
                SourceTimestamp = DefaultSourceTimestamp;
                StatusCode = DefaultStatusCode;
            }
        }

        /// <summary>
        /// Converts one raw input through the attribute point and stores either the result or the
        /// failure.
        /// </summary>
        protected void AssignInput(object? input, [NotNull] UAAttributePoint attributePoint)
        {
            attributePoint.RequiresNotNull(nameof(attributePoint));

            // GetValue reports failure by returning an exception, not by throwing; a null return
            // means the out value is usable.
            var exception = attributePoint.GetValue(input, out var value);
            if (exception != null)
                Assign(exception);
            else
                Value = value;
        }

        protected bool Equals([NotNull] UAAttributePointArguments other)
        {
            other.RequiresNotNull(nameof(other));

            // The base result state is compared first and short-circuits, so attribute data is
            // compared only when the outcomes already match.
            return base.Equals(other) && AttributeData.Equals(other.AttributeData);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// The ResetX and ShouldSerializeX pairs follow the component-model naming pattern that
        /// property grids and serializers find by reflection: ShouldSerializeX tells whether X
        /// differs from its default, and ResetX restores it.
        /// </summary>
        private void ResetAttributeData()
        {
            // Goes through the setter, so the non-null rule applies, and the instance afterwards
            // holds the DefaultAttributeData object itself.
            AttributeData = DefaultAttributeData;
        }

        private bool ShouldSerializeAttributeData()
        {
            return AttributeData != DefaultAttributeData;
        }

        private void ResetServerTimestamp()
        {
            // Resetting through the setter applies the same check and UTC relabelling as any other
            // assignment.
            ServerTimestamp = DefaultServerTimestamp;
        }

        private bool ShouldSerializeServerTimestamp()
        {
            // DateTime inequality compares ticks only and ignores Kind, so a value equal in ticks
            // to the default counts as default.
            return ServerTimestamp != DefaultServerTimestamp;
        }

        private void ResetServerTimestampLocal()
        {
            // Writes the local default into the same attribute data that backs ServerTimestamp.
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        private bool ShouldSerializeServerTimestampLocal()
        {
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }

        private void ResetSourceTimestamp()
        {
            // Resets through the setter, so the check and UTC relabelling apply as for any
            // assignment.
            SourceTimestamp = DefaultSourceTimestamp;
        }

        private bool ShouldSerializeSourceTimestamp()
        {
            // As with the server timestamp, only ticks are compared, not Kind.
            return SourceTimestamp != DefaultSourceTimestamp;
        }

        private void ResetSourceTimestampLocal()
        {
            // Writes the local default into the same attribute data that backs SourceTimestamp.
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        private bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        private void ResetStatusCode()
        {
            // Goes through the setter, which keeps the non-null rule for the status code.
            StatusCode = DefaultStatusCode;
        }

        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }
    }
}
