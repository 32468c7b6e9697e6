namespace BriviNex.EasyOpc.DataAccess.Generic
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.DataAccess.OperationModel;

    /// <summary>
    ///  Represents a set of arguments (a set of options and parameters) to a Data Access write operation with a DAVtq (value, timestamp and quality).
    /// </summary>
    /// <typeparam name="T">
    ///  The type of value.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DAItemVtqArguments<T> : DAItemVtqArguments
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  After this call, no OPC server is specified, which must be put in place before the attempt to perform an operation.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemVtqArguments()
        {
            // The virtual Vtq path is used here so the default passes CheckVtq. The getter's cast
            // to DAVtq<T> then holds from construction on.
            ResetTypedVtq();
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class, targeted by a server descriptor.
        /// </summary> 
        /// <param name="serverDescriptor">
        ///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor">ServerDescriptor</see> class
        ///  that describes the OPC Data Access server the belongs to.
        /// </param>
        /// <param name="itemDescriptor">
        ///  The <see cref="BriviNex.EasyOpc.DataAccess.DAItemDescriptor">DAItemDescriptor</see> representing the OPC item.
        /// </param>
        /// <param name="vtq">
        ///  The DAVtq (value, timestamp and quality) to be written to the OPC item.
        /// </param>
        /// <param name="state">
        ///  User-defined state of any kind, an object with which the corresponding outcome will be tagged.
        /// </param>
        /// <seealso cref="Value"/>
        /// <seealso cref="DATimestamp"/>
        /// <seealso cref="DAQuality"/>
        /// <seealso cref="DAVtq"/>
        public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq<T> vtq, [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, vtq, state)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The base has already stored and checked vtq, so this null check runs after that.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class, targeted by a server descriptor.
        /// </summary> 
        /// <param name="serverDescriptor">
        ///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor">ServerDescriptor</see> class
        ///  that describes the OPC Data Access server the belongs to.
        /// </param>
        /// <param name="itemDescriptor">
        ///  The <see cref="BriviNex.EasyOpc.DataAccess.DAItemDescriptor">DAItemDescriptor</see> representing the OPC item.
        /// </param>
        /// <param name="vtq">
        ///  The DAVtq (value, timestamp and quality) to be written to the OPC item.
        /// </param>
        /// <seealso cref="Value"/>
        /// <seealso cref="DATimestamp"/>
        /// <seealso cref="DAQuality"/>
        /// <seealso cref="DAVtq"/>
        public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq<T> vtq)
            : base(serverDescriptor, itemDescriptor, vtq)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class, specifying the OPC server directly.
        /// </summary> 
        /// <param name="machineName">
        ///  The name of the computer the OPC server is running on (the UNC name with no leading backslashes).
        ///  Use "localhost" to specify local computer.
        /// </param>
        /// <param name="serverClass">
        ///  The programmatic identifier, as well as the instantiation information, of the OPC server.
        /// </param>
        /// <param name="itemId">
        ///  The ID of the OPC item.
        /// </param>
        /// <param name="dataType">
        ///  Data type with regards to which the data value is to be written. Use VarEnum.VT_EMPTY for the native type
        ///  (no coercing, VT_ARRAY bit indicates an array). When not VT_EMPTY, an automatic coercing (conversion) will be performed;
        ///  specifying VT_EMPTY may boost performance.
        /// </param>
        /// <param name="value">
        ///  The value to be written to the OPC item.
        /// </param>
        /// <param name="timestamp">
        ///  The timestamp to be written to the OPC item.
        /// </param>
        /// <param name="quality">
        ///  The quality to be written to the OPC item.
        /// </param>
        /// <param name="state">
        ///  User-defined state of any kind, an object with which the corresponding outcome will be tagged.
        /// </param>
        /// <seealso cref="Value"/>
        /// <seealso cref="DataType"/>
        /// <seealso cref="DATimestamp"/>
        /// <seealso cref="DAQuality"/>
        /// <seealso cref="DAVtq"/>
        public DAItemVtqArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, [CanBeNull] T value, DateTime timestamp, [NotNull] DAQuality quality, [CanBeNull] object state)
            : base(machineName, serverClass, itemId, dataType, value, timestamp, quality, state)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(dataType, "dataType");
            Contract.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
            // The timestamp is not validated in this overload, unlike the one below.
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class, specifying the OPC server directly.
        /// </summary> 
        /// <param name="machineName">
        ///  The name of the computer the OPC server is running on (the UNC name with no leading backslashes).
        ///  Use "localhost" to specify local computer.
        /// </param>
        /// <param name="serverClass">
        ///  The programmatic identifier, as well as the instantiation information, of the OPC server.
        /// </param>
        /// <param name="itemId">
        ///  The ID of the OPC item.
        /// </param>
        /// <param name="value">
        ///  The value to be written to the OPC item.
        /// </param>
        /// <param name="timestamp">
        ///  The timestamp to be written to the OPC item.
        /// </param>
        /// <param name="quality">
        ///  The quality to be written to the OPC item.
        /// </param>
        /// <seealso cref="Value"/>
        /// <seealso cref="DAItemValueArguments.DataType"/>
        /// <seealso cref="DATimestamp"/>
        /// <seealso cref="DAQuality"/>
        /// <seealso cref="DAVtq"/>
        public DAItemVtqArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] T value, DateTime timestamp, [NotNull] DAQuality quality)
            : base(machineName, serverClass, itemId, value, timestamp, quality)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The timestamp goes through DAUtilities.ValidateTime here, after the base constructor
            // has already taken it.
            DAUtilities.ValidateTime(timestamp, "timestamp");
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments{T}"/> class as a deep copy of its source.
        /// </summary> 
        /// <param name="args">
        ///  Instance of the <see cref="DAItemVtqArguments{T}"/> class to be used as a source for the copy performed.
        /// </param>
        public DAItemVtqArguments([NotNull] DAItemVtqArguments<T> args)
            : base(args)
        {
            ContractUtils.RequiresNotNull(args, "args");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemVtqArguments"/> class.
        /// </summary>
        /// <param name="info">
        ///  Object to be populated.
        /// </param>
        /// <param name="context">
        ///  Streaming context.
        /// </param>
        private DAItemVtqArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        ///  Gets a default value for the <see cref="TypedVtq"/> property.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static DAVtq<T> DefaultTypedVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq<T>>();
                // One shared default per T, used for both reset and the serialization comparison.
                return DAVtq<T>.Default;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="DAVtq{T}">DAVtq{T}</see> (value, timestamp and quality) that is an argument to the operation.
        /// </summary>
        /// <remarks>
        ///  When a <b>null</b> (<b>Nothing</b> in Visual Basic) is assigned, the method will fail with <see cref="System.ArgumentNullException" />.
        /// </remarks>
        /// <value>
        ///  The <see cref="DAVtq{T}">DAVtq{T}</see> that is an argument.
        /// </value>
        /// <seealso cref="DAItemVtqArguments.Vtq"/>
        [NotNull]
        [Description("Gets or sets a DAVtq{T} (value, timestamp and quality) that is an argument to the operation.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        public DAVtq<T> TypedVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq<T>>();
                // The cast cannot fail while CheckVtq below guards every assignment to Vtq.
                return (DAVtq<T>)Vtq;
            }
            set
            {
                // A null value is rejected here before reaching Vtq, so it fails with
                // ArgumentNullException rather than the ArgumentException from CheckVtq.
                ContractUtils.RequiresNotNull(value, "value");
                Vtq = value;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Returns the typed copy through the untyped Clone signature.
            return DeepClone();
        }

        /// <summary>
        ///  Sets the <see cref="SerializationInfo"/> with information about the object,
        ///  in relation to the specified streaming context.
        /// </summary>
        /// <param name="info">
        ///  Object to be populated with the <see cref="SerializationInfo"/>.
        /// </param>
        /// <param name="context">
        ///  Current streaming context.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")] // Info param is in the critical chain.
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // NoContract is used because info is in the security-critical chain.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
        }

        /// <summary>
        ///  Checks the DAVtq which is an argument to the write operation.
        /// </summary>
        /// <param name="vtq">
        ///  The DAVtq (value, timestamp and quality) to be written to the OPC item specified by the <see cref="ItemId"/> property.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")] // The 'vtq' argument is in the critical chain.
        protected override void CheckVtq(DAVtq vtq)
        {
            base.CheckVtq(vtq);

            // The "is" test is false for null, so a null vtq is also rejected here with
            // ArgumentException. A DAVtq of another element type is rejected too.
            if (!(vtq is DAVtq<T>))
            {
                throw new ArgumentException(Resource1.DAItemVtqArguments_CheckVtq_IncompatibleType, nameof(vtq));
            }
        }

        /// <summary>
        ///  Creates a deep copy of the object as the reference type.
        /// </summary>
        /// <returns>
        ///  Reference to the created object.
        /// </returns>
        [NotNull]
        private DAItemVtqArguments<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemVtqArguments<T>>();
            // The utility returns the concrete generic type, so the result needs no cast.
            return DAItemVtqArgumentsUtilities.DeepClone(this);
        }

        /// <summary>
        /// Code Contracts invariant hook; it declares no invariants.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called from the parameterless constructor as well as by the Reset pattern.
        /// </summary>
        private void ResetTypedVtq()
        {
            TypedVtq = DefaultTypedVtq;
        }

        /// <summary>
        /// Both sides are cast to DAVtq so the comparison uses the operator declared on DAVtq
        /// rather than one chosen for DAVtq&lt;T&gt;. A Vtq equal to the default is not serialized.
        /// </summary>
        private bool ShouldSerializeTypedVtq()
        {
            return (DAVtq)TypedVtq != (DAVtq)DefaultTypedVtq;
        }

    }
}
