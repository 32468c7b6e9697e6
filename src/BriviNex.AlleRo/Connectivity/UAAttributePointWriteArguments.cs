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
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Arguments for writing a value into an attribute point.
    /// </summary>
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface",
        Justification = "Moved only in reference to a contract attribute applied on the base class.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "For generator-made instances, one constructor is just enough.")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public sealed class UAAttributePointWriteArguments : UAAttributePointArguments
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class with default values.
        /// </summary>
        public UAAttributePointWriteArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class to be a copy of given instance.
        /// </summary>
        /// <param name="attributePointWriteArguments">Instance to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UAAttributePointWriteArguments([NotNull] UAAttributePointWriteArguments attributePointWriteArguments)
            : base(attributePointWriteArguments)
        {
            ContractUtils.RequiresNotNull(attributePointWriteArguments, "attributePointWriteArguments");
            Clamped = attributePointWriteArguments.Clamped;
            CompletesAsynchronously = attributePointWriteArguments.CompletesAsynchronously;
            StatusInfo = attributePointWriteArguments.StatusInfo;
        }

        #endregion

        #region Serialization By Value Support

        /// <summary>
        /// Deserializes given instance.
        /// </summary>
        /// <param name="info">See the base class.</param>
        /// <param name="context">See the base class.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAAttributePointWriteArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            Clamped = info.GetBoolean("Clamped");
            CompletesAsynchronously = info.GetBoolean("CompletesAsynchronously");
            StatusInfo = (StatusInfo)info.GetValue("StatusInfo", typeof(StatusInfo));
        }

        #endregion

        #region Comparison Support
        /// <summary>
        /// Compares given instances for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] UAAttributePointWriteArguments left, [CanBeNull] UAAttributePointWriteArguments right)
        {
            // object.Equals(left, right) returns true for the same reference or both null, and
            // false when only one side is null. Otherwise it calls the virtual Equals(object)
            // below. The != operator negates the same call, so the two operators never disagree.
            return Equals(left, right);
        }
        /// <summary>
        /// Compares given instances for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] UAAttributePointWriteArguments left, [CanBeNull] UAAttributePointWriteArguments right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value of the attribute, together with status code and timestamps.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [NotNull]
        [Category("Input/Output")]
        [Description("The value of an attribute, together with status code and timestamps.")]
        [Display(ShortName = "Attribute Data", Order=2906, AutoGenerateField=false)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAAttributeData))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAAttributeData AttributeData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();
                return base.AttributeData;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                base.AttributeData = value;
            }
        }

        #region Output Parameters

        /// <summary>
        /// Gets or sets the determination whether the value written was accepted but was clamped.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.Output)]
        [Category("Output")]
        [DefaultValue(false)]
        [Description("Determines whether the value written was accepted but was clamped.")]
        [Display(ShortName = "Clamped", Order=3100, AutoGenerateField=true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool Clamped { get; set; }

        /// <summary>
        /// Gets or sets the determination whether the processing will complete asynchronously.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.Output)]
        [Category("Output")]
        [DefaultValue(false)]
        [Description("Determines whether the processing will complete asynchronously.")]
        [Display(ShortName = "Completes Asynchronously", Order=3101, AutoGenerateField=true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool CompletesAsynchronously { get; set; }
        #endregion

        #region Aggregated Properties

        /// <summary>
        /// Gets or sets the server timestamp associated with the value. In UTC.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth=154)]
        [Description("The server timestamp associated with the value. In UTC.")]
        [Display(ShortName = "Server Timestamp (UTC)", Order = 2903, AutoGenerateField = false)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        public DateTime ServerTimestamp
        {
            get { return base.ServerTimestamp; }
            set
            {
                // The attributes above declare local-kind values as invalid for this UTC setter,
                // rejected with ArgumentException. The local twin below declares the reverse.
                UAUtilities.ValidateTimeWeak(value, "value");
                base.ServerTimestamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the server timestamp associated with the value. In local time.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth=154)]
        [Description("The server timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(ShortName = "Server Timestamp (Local)", Order = 2904, AutoGenerateField = true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime ServerTimestampLocal
        {
            get { return base.ServerTimestampLocal; }
            set
            {
                // Same split as the UTC setter: UTC-kind values are declared invalid here with
                // ArgumentException.
                UAUtilities.ValidateTimeWeakLocal(value, "value");
                base.ServerTimestampLocal = value;
            }
        }

        /// <summary>
        /// Gets or sets the source timestamp associated with the value. In UTC.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth=154)]
        [Description("The source timestamp associated with the value. In UTC.")]
        [Display(ShortName = "Source Timestamp (UTC)", Order = 2901, AutoGenerateField = false)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        public DateTime SourceTimestamp
        {
            get { return base.SourceTimestamp; }
            set
            {
                UAUtilities.ValidateTimeWeak(value, "value");
                base.SourceTimestamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the source timestamp associated with the value. In local time.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth=154)]
        [Description("The source timestamp associated with the value. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(ShortName = "Source Timestamp (Local)", Order = 2902, AutoGenerateField = true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime SourceTimestampLocal
        {
            get { return base.SourceTimestampLocal; }
            set
            {
                UAUtilities.ValidateTimeWeakLocal(value, "value");
                base.SourceTimestampLocal = value;
            }
        }

        /// <summary>
        /// Gets or sets the status code associated with the value.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [Category("Input/Output")]
        [Description("The status code associated with the value.")]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAStatusCode))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAStatusCode StatusCode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();
                return base.StatusCode;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                base.StatusCode = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the status information.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.Result)]
        [Category("Result")]
        [DefaultValue(default(StatusInfo))]
        [Description("Status information.")]
        [Display(ShortName = "Status Info", Order=2907, AutoGenerateField=false)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(StatusInfo))]
        public StatusInfo StatusInfo { get; set; }

        /// <summary>
        /// Gets or sets the value of the attribute.
        /// </summary>
        [ArgumentDirections(ArgumentDirections.InputOutput)]
        [CanBeNull]
        [Category("Input/Output")]
        [ColumnDisplay(MinimumWidth = 120)]
        [DefaultValue(null)]
        [Description("The value of attribute data.")]
        [Display(ShortName = "Value", Order = 2900, AutoGenerateField = true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new object Value
        {
            // Hides the base member but only forwards to it, so reading or writing through either
            // type reaches the same stored value. The attributes here apply when the member is
            // seen through this type.
            get { return base.Value; }
            set { base.Value = value; }
        }
        #endregion // Public Properties

        #region ICloneable Implementation
        /// <summary>
        /// <see cref="ICloneable">ICloneable</see> implementation. <see cref="Clone">See there</see>.
        /// </summary>
        /// <returns>See <see cref="Clone">See there</see>.</returns>
        public override object Clone()
        {
            // Clone and the private deep copy are one path, so both entry points give the same
            // result.
            return DeepClone();
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// <see cref="ISerializable">ISerializable</see> implementation.
        /// See <see cref="ISerializable.GetObjectData">ISerializable.GetObjectData</see> for details.
        /// </summary>
        /// <param name="info">See the base class.</param>
        /// <param name="context">See the base class.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "ISerializable is CrossCutting")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call, so a null info is reported here first.
            NoContract.RequiresNotNull(info, "info");

            // The base writes its own members first. Only the three members declared in this class
            // are added after it. The key strings are what a reader of the stream must look up, so
            // renaming one breaks reading data written under the old name.
            base.GetObjectData(info, context);
            info.AddValue("Clamped", Clamped);
            info.AddValue("CompletesAsynchronously", CompletesAsynchronously);
            info.AddValue("StatusInfo", StatusInfo);
        }
        #endregion

        /// <summary>
        /// Copy values from other object.
        /// </summary>
        /// <param name="writeResult">Write result object holding the source values to be copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] UAWriteResult writeResult)
        {
            ContractUtils.RequiresNotNull(writeResult, "writeResult");
            Assign((BriviNex.BaseLib.OperationModel.OperationResult)writeResult);
            Clamped = writeResult.Clamped;
            CompletesAsynchronously = writeResult.CompletesAsynchronously;
            StatusInfo = writeResult.Succeeded ? StatusInfo.Done : StatusInfo.Undone;
        }

        /// <summary>
        /// Puts the value to write (converted by the attribute point from <see cref="Value"/>, e.g. into one element of
        /// the current value <paramref name="input"/>) into the write arguments; with full (not value-only) write
        /// arguments, together with the status code and timestamps of this object.
        /// </summary>
        /// <returns>The exception of the conversion, or <see langword="null"/>.</returns>
        [CanBeNull]
        internal Exception Retrieve([NotNull] UAWriteArgumentsBase writeArguments, [NotNull] UAAttributePoint attributePoint,
            [CanBeNull] object input)
        {
            ContractUtils.RequiresNotNull(writeArguments, "writeArguments");
            ContractUtils.RequiresNotNull(attributePoint, "attributePoint");
            var exception = attributePoint.SetValue(ref input, Value);
            if (exception != null)
                return exception;
            if (writeArguments is UAWriteArguments fullWriteArguments)
                fullWriteArguments.AttributeData = new UAAttributeData(AttributeData) { Value = input };
            else
                ((UAWriteValueArguments)writeArguments).Value = input;
            return null;
        }

        #region IEquatable<UAAttributePointWriteArguments>
        /// <summary>See IEquatable interface.</summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument returns false before GetType would be called on it.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // This is an exact-type test. Because the class is sealed, only instances of this
            // class pass, and a base-class instance with identical base state compares unequal.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UAAttributePointWriteArguments)obj);
        }

        /// <summary>See IEquatable interface.</summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAAttributePointWriteArguments other)
        {
            // other == null goes through the overloaded operator. That resolves to
            // object.Equals(other, null), which returns before calling back into this method, so
            // this check does not recurse.
            if (other == null)
            {
                return false;
            }
            // The static Equals tolerates null StatusInfo on either side, and both null counts as
            // equal. The bool flags are boxed and compared by value.
            return
                base.Equals(other) &&
                Equals(StatusInfo, other.StatusInfo) &&
                Equals(Clamped, other.Clamped) &&
                Equals(CompletesAsynchronously, other.CompletesAsynchronously);
        }
        #endregion

        /// <summary>See base class.</summary>
        public override int GetHashCode()
        {
            // The hash covers only base state. Equality here also requires equal base state, so
            // equal instances still hash equal. Instances differing only in Clamped,
            // CompletesAsynchronously or StatusInfo share a hash, which is allowed.
            return base.GetHashCode();
        }

        #region Implementation

        /// <summary>
        /// <see cref="ICloneable">ICloneable</see> implementation. Performs "deep clone".
        /// </summary>
        [NotNull]
        private UAAttributePointWriteArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributePointWriteArguments>();
            return new UAAttributePointWriteArguments(this);
        }

        /// <summary>Resets the AttributeData property to its default value.</summary>
        private void ResetAttributeData()
        {
            // The private ResetX and ShouldSerializeX pairs are found by name through reflection
            // by ComponentModel property descriptors. Renaming a property without renaming its
            // pair silently loses reset and default-skipping. The AttributeData setter rejects
            // null, so DefaultAttributeData must be non-null for a reset to succeed.
            AttributeData = DefaultAttributeData;
        }

        /// <summary>Determines whether the AttributeData property should be serialized.</summary>
        private bool ShouldSerializeAttributeData()
        {
            return AttributeData != DefaultAttributeData;
        }        

        /// <summary>Resets the ServerTimestamp property to its default value.</summary>
        private void ResetServerTimestamp()
        {
            ServerTimestamp = DefaultServerTimestamp;
        }

        /// <summary>Determines whether the ServerTimestamp property should be serialized.</summary>
        private bool ShouldSerializeServerTimestamp()
        {
            // DateTime comparison uses Ticks only and ignores Kind. A value with the default's
            // tick count but a different Kind counts as default and is not serialized.
            return ServerTimestamp != DefaultServerTimestamp;
        }        

        /// <summary>Resets the ServerTimestampLocal property to its default value.</summary>
        private void ResetServerTimestampLocal()
        {
            ServerTimestampLocal = DefaultServerTimestampLocal;
        }

        /// <summary>Determines whether the ServerTimestampLocal property should be serialized.</summary>
        private bool ShouldSerializeServerTimestampLocal()
        {
            // The local twin is XmlIgnore and hidden from designer serialization. This check
            // matters only to callers of PropertyDescriptor.ShouldSerializeValue, such as a
            // property grid.
            return ServerTimestampLocal != DefaultServerTimestampLocal;
        }        

        /// <summary>Resets the SourceTimestamp property to its default value.</summary>
        private void ResetSourceTimestamp()
        {
            SourceTimestamp = DefaultSourceTimestamp;
        }

        /// <summary>Determines whether the SourceTimestamp property should be serialized.</summary>
        private bool ShouldSerializeSourceTimestamp()
        {
            return SourceTimestamp != DefaultSourceTimestamp;
        }        

        /// <summary>Resets the SourceTimestampLocal property to its default value.</summary>
        private void ResetSourceTimestampLocal()
        {
            SourceTimestampLocal = DefaultSourceTimestampLocal;
        }

        /// <summary>Determines whether the SourceTimestampLocal property should be serialized.</summary>
        private bool ShouldSerializeSourceTimestampLocal()
        {
            return SourceTimestampLocal != DefaultSourceTimestampLocal;
        }        

        /// <summary>Resets the StatusCode property to its default value.</summary>
        private void ResetStatusCode()
        {
            // The StatusCode setter rejects null, so DefaultStatusCode must be non-null for a
            // reset to succeed.
            StatusCode = DefaultStatusCode;
        }

        /// <summary>Determines whether the StatusCode property should be serialized.</summary>
        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }        
        #endregion
    }
}
