using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Useful as an argument to an operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterfaceAttribute(typeof(_DAItemVtqArguments))]
    [Description("Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments " +
        " to some operation.")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemVtqArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [Guid("D31DCB89-EF2E-4E3C-85A3-0B813A5DCB10")]
    [KnownType(typeof(DAVtq))]
    [MembersFrom(typeof(_DAItemArguments))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DAItemVtqArguments : DAItemArguments, _DAItemVtqArguments, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class.
        /// </summary>
        public DAItemVtqArguments()
            :
            this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultVtq, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class to the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">Parameter-object that contains information about the OPC server.</param>
        /// <param name="itemDescriptor">Parameter-object that contains information about the OPC item.</param>
        /// <param name="vtq">DAVtq that is an argument to the operation.</param>
        /// <param name="state">User-defined state.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemVtqArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq vtq,
            [CanBeNull] object state
            )
            : base(serverDescriptor, itemDescriptor, state)
        {
            // These checks run only after the base constructor has already received both
            // descriptors.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            // A null VTQ is rejected here, and CheckVtq rejects it again on the setter, so the
            // field is never null.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));

            // Assigned through the property, so a derived CheckVtq override runs during
            // construction, before any fields of the derived class are initialized.
            this.Vtq = vtq;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class
        /// to the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">Parameter-object that contains information about the OPC server.</param>
        /// <param name="itemDescriptor">Parameter-object that contains information about the OPC item.</param>
        /// <param name="vtq">DAVtq that is an argument to the operation.</param>
        public DAItemVtqArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq vtq
            )
            : this(serverDescriptor, itemDescriptor, vtq, null)
        {
            // These checks repeat the ones in the chained constructor and run after it, so they
            // never reject anything new.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class
        /// to the specified parameters.
        /// </summary>
        /// <param name="machineName">Name (or IP address) of the machine where the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="itemId">User item ID of the OPC item.</param>
        /// <param name="dataType">User item data type of the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        /// <param name="timestamp">A value that specifies the time of the operation.</param>
        /// <param name="quality">The quality that represents the operational status of the operation.</param>
        /// <param name="state">User-defined state.</param>
        public DAItemVtqArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            [CanBeNull] object value,
            DateTime timestamp,
            [NotNull] DAQuality quality,
            [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), new DAVtq(value, timestamp, quality), state)
        {
            // The descriptors and the DAVtq have already been built from these arguments in the
            // initializer, so these checks run only after that construction.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
            // The timestamp is validated only after the DAVtq holding it has been created.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            ContractUtils.RequiresNotNull(quality, nameof(quality));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class
        /// to the specified parameters, with the data type VT_EMPTY.
        /// </summary>
        /// <param name="machineName">Name (or IP address) of the machine where the
        /// OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="itemId">User item ID of the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        /// <param name="timestamp">A value that specifies the time of the operation.</param>
        /// <param name="quality">The quality that represents the operational status of the operation.</param>
        public DAItemVtqArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [CanBeNull] object value,
            DateTime timestamp,
            [NotNull] DAQuality quality
            )
            : this(machineName, serverClass, itemId, VarTypes.Empty, value, timestamp, quality, null)
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The data type passed on is VarTypes.Empty; the chained constructor checks the time
            // and quality again.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            ContractUtils.RequiresNotNull(quality, nameof(quality));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class based
        /// on a specified DAItemArguments instance.
        /// </summary>
        /// <param name="args">DAItemArguments object to copy the information from.</param>
        /// <remarks>
        /// This is used for converting from a DAItemArguments instance to a DAItemVtqArguments
        /// instance.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemVtqArguments(
            [NotNull] DAItemArguments args
            )
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), DAVtq.Null, args.State)
        {
            // The descriptors are copied; the VTQ is always DefaultVtq after this conversion.
            ContractUtils.RequiresNotNull(args, nameof(args));
            System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
            System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class based
        /// on a specified DAItemVtqArguments instance.
        /// </summary>
        /// <param name="args">DAItemVtqArguments object to copy the information from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemVtqArguments(
            [NotNull] DAItemVtqArguments args
            )
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), new DAVtq(args.Vtq), args.State)
        {
            // Unlike the value class, the VTQ is copied as well, so the source and the clone do
            // not share it.
            ContractUtils.RequiresNotNull(args, nameof(args));
            System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
            System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemVtqArguments"/> class by specifying
        /// serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo object containing the information required to
        /// serialize the DAItemVtqArguments instance.</param>
        /// <param name="context">StreamingContext object containing the source and destination
        /// of the serialized stream associated with the DAItemVtqArguments instance.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemVtqArguments(
            [NotNull] SerializationInfo info,
            StreamingContext context
            )
            : base(info, context)
        {
            // The base restores its own members; the "Vtq" entry is restored here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            Vtq = (DAVtq)info.GetValue("Vtq", typeof(DAVtq));
        }

        // Default values

        /// <summary>
        /// Returns the default VTQ value that is initially assigned to the <see cref="Vtq"/> property.
        /// </summary>
        [NotNull]
        public static DAVtq DefaultVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                // The parameterless constructor, ResetVtq, the XML default and ShouldSerializeVtq
                // all rely on this value, so changing it affects all four together.
                return DAVtq.Null;
            }
        }

        // ==

        /// <summary>
        /// Value is returned.
        /// </summary>
        /// <param name="args1">Left-hand operand.</param>
        /// <param name="args2">Right-hand operand.</param>
        /// <returns>Comparison result.</returns>
        public static bool operator ==([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(args1, args2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)args1 == null) || ((object)args2 == null))
            {
                // The object casts keep this test from recursing into the overloaded operator.
                return false;
            }

            // Return true if the fields match.
            return args1.Equals(args2);
        }

        /// <summary>
        /// Value is returned.
        /// </summary>
        /// <param name="args1">Left-hand operand.</param>
        /// <param name="args2">Right-hand operand.</param>
        /// <returns>Comparison result.</returns>
        public static bool operator !=([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
        {
            return !(args1 == args2);
        }

        /// <summary>
        /// Kept non-null by the constructors and the setter; GetHashCode and Equals dereference it
        /// without checking.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAVtq _vtq;

        /// <summary>
        /// Gets or sets the DAVtq that is an argument to the operation.
        /// </summary>
        [DataMember]
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is an argument to the operation.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehaviorAttribute(true)]
        public DAVtq Vtq
        {
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // An override that throws leaves the previous VTQ in place.
                CheckVtq(value);
                _vtq = value;
            }
            get { return _vtq; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object" /> is equal to this instance.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Exact type match keeps equality symmetric with derived classes.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            var v = (DAItemVtqArguments)obj;
            return Equals(v);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Must agree with Equals, which compares the VTQ by content.
            return base.GetHashCode() ^ Vtq.GetHashCode();
        }

        #region ISerializable Members

        /// <summary>
        /// Populates a passed-in SerializationInfo object with all data needed to serialize
        /// this DAItemVtqArguments instance.
        /// </summary>
        /// <param name="info">SerializationInfo object to populate with data.</param>
        /// <param name="context">StreamingContext object containing the destination
        /// of the serialized stream associated with this DAItemVtqArguments instance.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(
            [NotNull] SerializationInfo info,
            StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The key must match the one used when this object is restored.
            info.AddValue("Vtq", Vtq);
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region Internal ran-explicit implementations 

        string _DAItemVtqArguments.DisplayString
        {
            get { return ToString(); }
        }

        #endregion

        /// <summary>
        /// Checks that the value is valid.
        /// </summary>
        /// <param name="vtq">Value being checked.</param>
        protected virtual void CheckVtq([NotNull] DAVtq vtq)
        {
            // Overrides should keep this null check, since the rest of the class assumes the VTQ
            // is not null.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        /// <summary>
        /// Indicates whether the values of all properties of this instance match the values of the
        /// same properties of a specified DAItemVtqArguments instance.
        /// </summary>
        /// <param name="other">The DAItemVtqArguments instance to compare.</param>
        /// <returns>true if the values of all properties of this instance match the values of the
        /// same properties of the obj parameter; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals(
            [NotNull] DAItemVtqArguments other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            bool result =
                base.InternalEquals(other) &&
                Vtq.Equals(other.Vtq);
            return result;
        }

        /// <summary>
        /// Reads all properties from the specified XmlReader.
        /// </summary>
        /// <param name="reader">The source XmlReader.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base properties are read first, in the same order WriteXmlElement writes them.
            base.ReadXmlElement(reader);

            // If the element is absent, DefaultVtq is used, which mirrors the write side leaving a
            // default VTQ out.
            Vtq = reader.DeserializeWithDefault<DAVtq>("Vtq", XmlNs, DefaultVtq);
        }

        /// <summary>
        /// Serializes all properties to the specified XmlWriter.
        /// </summary>
        /// <param name="writer">The target XmlWriter.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // A VTQ equal to DefaultVtq is written as the default, matching how ReadXmlElement
            // falls back.
            writer.SerializeWithDefault<DAVtq>("Vtq", XmlNs, Vtq, DefaultVtq);
        }

        /// <summary>
        /// Restores the <see cref="Vtq"/> property to the default value.
        /// </summary>
        protected void ResetVtq()
        {
            Vtq = DefaultVtq;
        }

        /// <summary>
        /// Returns <c>true</c> when the <see cref="Vtq"/> property contains
        /// a non-default value; otherwise it returns <c>false</c>.
        /// </summary>
        protected bool ShouldSerializeVtq()
        {
            // Uses the overloaded operator of the VTQ type if it has one; otherwise this is a
            // reference comparison.
            return Vtq != DefaultVtq;
        }

        /// <summary>
        /// Gets the XML namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BriviNexEasyOpcConstants.XmlNamespaceNew;
            }
        }

        /// <summary>
        /// Creates a new object that is a clone of the current instance.
        /// </summary>
        /// <returns>A new object that is a clone of this instance.</returns>
        [NotNull]
        private DAItemVtqArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemVtqArguments>();
            // The copy constructor copies the descriptors and the VTQ.
            return new DAItemVtqArguments(this);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Guarantees the non-null field that the hash, equality and serialization code depend
            // on.
            System.Diagnostics.Contracts.Contract.Invariant(_vtq != null);
        }

        Type _DAItemVtqArguments.GetType()
        {
            // Returns the runtime type to COM callers, since base.GetType resolves to
            // Object.GetType.
            return base.GetType();
        }
    }
}
