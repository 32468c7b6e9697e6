using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.Connectivity.Transfer;
using BriviNex.EasyOpc.UA.OperationModel.Courier;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Arguments of an attribute-based operation.
    /// </summary>
    [PublicAPI]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DefaultProperty("Value")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]  // COM visibility is explicit
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version="
        + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version="
        + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
    public abstract class UAAttributePointArguments : ResultArguments
    {
        /// <summary>
        /// Value of <see cref="AttributeData"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAAttributeData _attributeData = new UAAttributeData();

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        protected UAAttributePointArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class based on serialization info.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributePointArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base initializer runs before this body, so the base class receives info before
            // this check. A null argument still ends up here as a contract failure.
            ContractUtils.RequiresNotNull(info, nameof(info));
            AttributeData = (UAAttributeData)info.GetValue("AttributeData", typeof(UAAttributeData));
        }

        /// <summary>
        /// Initializes a new instance of this class as a copy of an existing instance.
        /// </summary>
        /// <param name="attributePointArguments">An instance of this class to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributePointArguments([NotNull] UAAttributePointArguments attributePointArguments)
            : base(attributePointArguments)
        {
            // As in the serialization constructor, the base copy constructor runs first and this
            // check comes after it. AttributeData is then copied into a new instance with the same
            // value, status code and timestamps.
            ContractUtils.RequiresNotNull(attributePointArguments, nameof(attributePointArguments));
            AttributeData = new UAAttributeData(attributePointArguments.AttributeData);
        }

        #region Public Static Properties

        /// <summary>
        /// Default value of the <see cref="AttributeData"/> property.
        /// </summary>
        [NotNull]
        public static UAAttributeData DefaultAttributeData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();

                // The defaults are delegated to UAAttributeData, so there is one place that
                // defines them.
                return UAAttributeData.DefaultValue;
            }
        }

        /// <summary>
        /// Default value of the <see cref="ServerTimestamp"/> property.
        /// </summary>
        public static DateTime DefaultServerTimestamp
        {
            // This forwards to UAAttributeData, so the reset and serialize checks below compare
            // against that same value.
            get { return UAAttributeData.DefaultServerTimestamp; }
        }

        /// <summary>
        /// Default value of the <see cref="ServerTimestampLocal"/> property.
        /// </summary>
        public static DateTime DefaultServerTimestampLocal
        {
            get { return UAAttributeData.DefaultServerTimestampLocal; }
        }

        /// <summary>
        /// Default value of the <see cref="SourceTimestamp"/> property.
        /// </summary>
        public static DateTime DefaultSourceTimestamp
        {
            get { return UAAttributeData.DefaultSourceTimestamp; }
        }

        /// <summary>
        /// Default value of the <see cref="SourceTimestampLocal"/> property.
        /// </summary>
        public static DateTime DefaultSourceTimestampLocal
        {
            get { return UAAttributeData.DefaultSourceTimestampLocal; }
        }

        /// <summary>
        /// Default value of the <see cref="StatusCode"/> property.
        /// </summary>
        [NotNull]
        public static UAStatusCode DefaultStatusCode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();

                // This forwards to UAAttributeData, so the status default agrees with the one
                // inside DefaultAttributeData.
                return UAAttributeData.DefaultStatusCode;
            }
        }

        #endregion

        #region "Operators"

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the operands are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] UAAttributePointArguments left, [CanBeNull] UAAttributePointArguments right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the Equals override above.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the operands are unequal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] UAAttributePointArguments left, [CanBeNull] UAAttributePointArguments right)
        {
            // This is kept as the exact negation of ==, so the two operators can never both be
            // true for the same pair.
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the value of attribute data, including the server and source timestamp and status code.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [NotNull]
        [Category("Input/Output")]
        [Description("The value of an attribute, together with status code and timestamps.")]
        [Display(AutoGenerateField = false, Order = 2906, ShortName = "Attribute Data")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues(typeof(UAAttributeData))]
        public UAAttributeData AttributeData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();

                return _attributeData;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));

                #region Contract

                // In debug builds this checks the non-null rule once more just before the field is
                // assigned.
                Debug.Assert(value != (UAAttributeData)null);

                #endregion Contract

                // All timestamp and status setters go through this setter, so every replacement
                // passes the null check above.
                _attributeData = value;
            }
        }

        /// <summary>
        /// Gets and sets the server timestamp associated with the value, in UTC.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The server timestamp associated with the value. In UTC.")]
        [Display(AutoGenerateField = false, Order = 2903, ShortName = "Server Timestamp (UTC)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409", typeof(ArgumentException))]
        [ColumnDisplay(MinimumWidth = 154)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        public DateTime ServerTimestamp
        {
            get { return AttributeData.ServerTimestamp; }
            set
            {
                // Validation runs before the rebuild, so a rejected time throws and leaves
                // AttributeData unchanged.
                UAUtilities.ValidateTimeWeak(value, nameof(value));

                // UAAttributeData is rebuilt with the constructor order (server timestamp, status
                // code, source timestamp, value). Only the server timestamp slot takes the new
                // value; the other three are carried over from the current data.
                AttributeData = new UAAttributeData(value, AttributeData.StatusCode, AttributeData.SourceTimestamp, AttributeData.Value);
            }
        }

        /// <summary>
        /// Gets and sets the server timestamp associated with the value, in local time.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The server timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 2904, ShortName = "Server Timestamp (Local)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409", typeof(ArgumentException))]
        [ColumnDisplay(MinimumWidth = 154)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [XmlIgnore]
        public DateTime ServerTimestampLocal
        {
            get { return AttributeData.ServerTimestampLocal; }
            set
            {
                // This uses the local-time validator, which matches the attributes that list UTC
                // instances as invalid for this property.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));

                // The local value is converted to UTC and goes into the server timestamp slot, and
                // the other three parts are carried over. Setting this property therefore also
                // changes what ServerTimestamp returns.
                AttributeData = new UAAttributeData(value.ToUniversalTime(), AttributeData.StatusCode, AttributeData.SourceTimestamp, AttributeData.Value);
            }
        }

        /// <summary>
        /// Gets and sets the source timestamp associated with the value, in UTC.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The source timestamp associated with the value. In UTC.")]
        [Display(AutoGenerateField = false, Order = 2901, ShortName = "Source Timestamp (UTC)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409", typeof(ArgumentException))]
        [ColumnDisplay(MinimumWidth = 154)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        public DateTime SourceTimestamp
        {
            get { return AttributeData.SourceTimestamp; }
            set
            {
                // Validation comes first, so a rejected time leaves the data as it was.
                UAUtilities.ValidateTimeWeak(value, nameof(value));

                // Only the source timestamp slot (third argument) is replaced; the server
                // timestamp, status code and value are kept.
                AttributeData = new UAAttributeData(AttributeData.ServerTimestamp, AttributeData.StatusCode, value, AttributeData.Value);
            }
        }

        /// <summary>
        /// Gets and sets the source timestamp associated with the value, in local time.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The source timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 2902, ShortName = "Source Timestamp (Local)")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409", typeof(ArgumentException))]
        [ColumnDisplay(MinimumWidth = 154)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [XmlIgnore]
        public DateTime SourceTimestampLocal
        {
            get { return AttributeData.SourceTimestampLocal; }
            set
            {
                // This uses the local-time validator, which matches the attributes that list UTC
                // instances as invalid here.
                UAUtilities.ValidateTimeWeakLocal(value, nameof(value));

                // The local value is converted to UTC and goes into the source timestamp slot, so
                // SourceTimestamp changes along with it.
                AttributeData = new UAAttributeData(AttributeData.ServerTimestamp, AttributeData.StatusCode, value.ToUniversalTime(), AttributeData.Value);
            }
        }

        /// <summary>
        /// Gets and sets the status code associated with the value.
        /// </summary>
        /// <remarks>
        /// A value of <c>null</c> is not valid.
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The status code associated with the value.")]
        [Display(AutoGenerateField = true, Order = 2905, ShortName = "Status Code")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        [ValidValues(typeof(UAStatusCode))]
        public UAStatusCode StatusCode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();

                return AttributeData.StatusCode;
            }
            set
            {
                // Null is rejected before the rebuild, which keeps the rule that StatusCode is
                // never null.
                ContractUtils.RequiresNotNull(value, nameof(value));

                // Only the status code slot (second argument) is replaced; both timestamps and the
                // value are kept.
                AttributeData = new UAAttributeData(AttributeData.ServerTimestamp, value, AttributeData.SourceTimestamp, AttributeData.Value);
            }
        }

        /// <summary>
        /// Sets the <see cref="ValueBase{T}.Value"/> and <see cref="UAAttributeData.StatusCode"/> properties of
        /// this instance based on the values of a <see cref="ValueResult"/> instance.
        /// </summary>
        /// <param name="valueResult">The <see cref="ValueResult"/> instance to get the values from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] ValueResult valueResult)
        {
            ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));

            var value = valueResult.Value;
            var status = valueResult.StatusCode;
            // The result's status is converted to a UAStatusCode here, because the UAAttributeData
            // constructor takes that type.
            var statusCode = status.AsStatusCode();
            // Value and status come from the result, while both timestamps keep their current
            // values. All four parts are replaced in one step by building a new instance.
            AttributeData = new UAAttributeData(AttributeData.ServerTimestamp, statusCode, AttributeData.SourceTimestamp, value);
        }

        /// <summary>
        /// Gets and sets the value of attribute data.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [CanBeNull]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 120)]
        [DefaultValue(null)]
        [Description("The value of attribute data.")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version="
            + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
        public object Value
        {
            get { return _attributeData.Value; }
            // Unlike the other setters, this one changes the current UAAttributeData instance in
            // place instead of replacing it. Anything else holding that same instance therefore
            // sees the new value, and the status code and timestamps stay as they are.
            set { _attributeData.Value = value; }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object. Overrides
        /// <see cref="Object.Equals(Object)"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>;
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The runtime types must match exactly, so instances of two different derived classes
            // are never equal, even when their attribute data is identical.
            if (obj.GetType() != GetType())
                return false;

            UAAttributePointArguments other = (UAAttributePointArguments) obj;
            // The cast cannot fail because the types matched above. Comparison then continues in
            // the protected overload, which looks only at AttributeData.
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance. Overrides <see cref="Object.GetHashCode"/>.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data
        /// structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>. Overrides
        /// <see cref="Object.ToString"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
        public override string ToString()
        {
            // When an exception is present, the base text is used so the failure is shown.
            // Otherwise the text of the attribute data is used.
            if (Exception != null)
                return base.ToString();

            return AttributeData.ToString();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// Overrides <see cref="ExceptionArguments.GetObjectData"/>.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]  // Satisfy FxCop
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base entries are written first and the attribute data entry is added after them.
            base.GetObjectData(info, context);

            // The entry name "AttributeData" is what ends up in serialized streams, so renaming it
            // changes the stored format.
            info.AddValue("AttributeData", AttributeData);
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the current object is equal to the <paramref name="other"/> parameter, otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributePointArguments other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Equality depends only on the attribute data (value, status code and timestamps),
            // compared by value. State held in the base class, such as an exception, is not part
            // of the comparison.
            return ValueEqualityUtilities.EqualsDictionary(AttributeData, other.AttributeData);
        }

        #endregion

        #region Contract Invariants

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor path starts from the field initializer and the setter rejects
            // null, so this invariant holds throughout.
            Contract.Invariant(_attributeData != null);
        }

        #endregion

        #region Reset and ShouldSerialize

        /// <summary>
        /// ComponentModel finds the Reset and ShouldSerialize pairs by name through reflection, so
        /// they work while private. Renaming a property without renaming its pair silently breaks
        /// designer reset and serialization.
        /// </summary>
        private void ResetAttributeData()
        {
            AttributeData = DefaultAttributeData;
        }

        private bool ShouldSerializeAttributeData()
        {
            // Through the == and != operators on UAAttributeData, the data is serialized only when
            // it differs from the default.
            return AttributeData != DefaultAttributeData;
        }

        private void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        private bool ShouldSerializeServerTimestamp()
        {
            // DateTime comparison uses ticks only and ignores Kind.
            return ServerTimestamp != DefaultServerTimestamp;
        }

        private void ResetServerTimestampLocal()
        {
            // This goes through the local setter, so resetting the local timestamp also rewrites
            // the underlying server timestamp.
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
            // This goes through the local setter, so the underlying source timestamp changes as
            // well.
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        private bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }

        private void ResetStatusCode()
        {
            // The reset uses the public setter, so it gets the same null check and rebuild as any
            // other assignment.
            StatusCode = DefaultStatusCode;
        }

        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }

        #endregion
    }
}
