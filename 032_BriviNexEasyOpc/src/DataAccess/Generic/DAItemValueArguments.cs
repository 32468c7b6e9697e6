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
    ///  Represents a set of arguments (a set of options and parameters) to one of the Data Access read and write operations.
    /// </summary>
    /// <typeparam name="T">
    ///  The type of value.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DAItemValueArguments<T> : DAItemValueArguments
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  After this call, no OPC server is specified, which must be put in place before the attempt to perform an operation.
        /// </para>
        /// </remarks>
        public DAItemValueArguments()
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class, targeted by a server descriptor.
        /// </summary>
        /// <param name="serverDescriptor">
        ///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor">ServerDescriptor</see> class
        ///  that describes the OPC Data Access server the belongs to.
        /// </param>
        /// <param name="itemDescriptor">
        ///  The <see cref="BriviNex.EasyOpc.DataAccess.DAItemDescriptor">DAItemDescriptor</see> representing the OPC item.
        /// </param>
        /// <param name="value">
        ///  The value to be written to the OPC item.
        /// </param>
        /// <param name="state">
        ///  User-defined state of any kind, an object with which the corresponding outcome will be tagged.
        /// </param>
        /// <seealso cref="Value"/>
        public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] T value,
            [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, value, state)
        {
            // The base constructor has already run with these arguments when these checks execute,
            // so a null the base rejects fails there first.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class, targeted by a server descriptor.
        /// </summary>
        /// <param name="serverDescriptor">
        ///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor">ServerDescriptor</see> class
        ///  that describes the OPC Data Access server the belongs to.
        /// </param>
        /// <param name="itemDescriptor">
        ///  The <see cref="BriviNex.EasyOpc.DataAccess.DAItemDescriptor">DAItemDescriptor</see> representing the OPC item.
        /// </param>
        /// <param name="value">
        ///  The value to be written to the OPC item.
        /// </param>
        /// <seealso cref="Value"/>
        public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] T value)
            : base(serverDescriptor, itemDescriptor, value)
        {
            // Same order as the overload above: the base constructor runs before these checks.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class, specifying the OPC server directly.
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
        ///  (no coercing, VT_ARRAY bit indicates an array).
        /// </param>
        /// <param name="value">
        ///  The value to be written to the OPC item.
        /// </param>
        /// <param name="state">
        ///  User-defined state of any kind, an object with which the corresponding outcome will be tagged.
        /// </param>
        /// <seealso cref="Value"/>
        /// <seealso cref="DataType"/>
        public DAItemValueArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, [CanBeNull] T value, [CanBeNull] object state)
            : base(machineName, serverClass, itemId, dataType, value, state)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(dataType, "dataType");
            // Besides being non-null, the data type must pass the DA validity test; an invalid one
            // is rejected with ArgumentException.
            Contract.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class, specifying the OPC server directly.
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
        /// <seealso cref="Value"/>
        /// <seealso cref="DAItemValueArguments.DataType"/>
        public DAItemValueArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] T value)
            : base(machineName, serverClass, itemId, value)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            // This overload takes no data type, so the base decides the data type and only the
            // three strings are checked here.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class as a deep copy of its source.
        /// </summary>
        /// <param name="args">
        ///  Instance of the <see cref="DAItemValueArguments{T}"/> class to be used as a source for the copy performed.
        /// </param>
        public DAItemValueArguments([NotNull] DAItemValueArguments<T> args)
            : base(args)
        {
            // The copy itself is made by the base constructor; this only asserts the source was
            // non-null.
            ContractUtils.RequiresNotNull(args, "args");
        }

        /// <summary> Initializes a new instance of the <see cref="DAItemValueArguments{T}"/> class.
        /// </summary>
        /// <param name="info">
        ///  Object to be populated.
        /// </param>
        /// <param name="context">
        ///  Streaming context.
        /// </param>
        private DAItemValueArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialization goes through the base, so this type adds no fields of its own to the
            // stream.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets or sets the data value that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The value that is an argument.
        /// </value>
        /// <remarks>
        ///  If the data type and the actual data value are not compatible, the result is implementation dependent.
        ///  VB style arrays (<see cref="Array"/>) are compatible with VT_ARRAY supporting native Visual Basic data types.
        ///  The expected data types are <see cref="Boolean"/>, <see cref="Byte"/>, <see cref="Int32"/>, <see cref="Int16"/>,
        ///  <see cref="Single"/>, <see cref="Double"/>, <see cref="String"/>, <see cref="DateTime"/>, and <see cref="DBNull"/>.
        /// </remarks>
        /// <seealso cref="EasyDAWriteCompleteEventArgs.Value"/>
        [CanBeNull]
        [Description("Gets or sets the data value that is an argument to the operation.")]
        [PropertyBehavior(true)]
        // Does not conform to the pattern for base-typed property identical to its derived class 
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public T TypedValue
        {
            get
            {
                // A null Value maps to default(T). For T = int, a stored null and a stored 0 both
                // read back as 0.
                if (this.Value != null)
                {
                    // This unboxes or casts to exactly T. CheckValue admits only null or T, so a
                    // boxed short never reaches here when T is int.
                    return (T)this.Value;
                }
                return default(T);
            }
            set
            {
                // Assigning through the untyped Value keeps one storage slot, so the base type
                // check and the CheckValue override below both apply.
                this.Value = value;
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
            // Returns the typed copy, so callers of the untyped Clone still get a
            // DAItemValueArguments<T>.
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
            // NoContract is used instead of ContractUtils because this method is SecurityCritical
            // and info is in the critical chain.
            NoContract.RequiresNotNull(info, "info");

            // Everything is serialized by the base; the typed value is the same Value slot, not a
            // separate entry.
            base.GetObjectData(info, context);
        }

        /// <summary>
        ///  Checks the input value.
        /// </summary>
        /// <param name="value">
        ///  Value to be written to the OPC item specified by the <b>ItemID</b> property.
        /// </param>
        protected override void CheckValue(object value)
        {
            // The base check runs first, so its rules apply before the type test below.
            base.CheckValue(value);

            // Null always passes this test, even when T is a value type, because the getter turns
            // null into default(T). Anything else must be exactly a T instance, or a subtype when
            // T is a reference type.
            if (value != null && !(value is T))
            {
                throw new ArgumentException(Resource1.DAItemValueArguments_CheckValue_IncompatibleType, nameof(value));
            }
        }

        /// <summary>
        ///  Creates a deep copy of the object as the reference type.
        /// </summary>
        /// <returns>
        ///  Reference to the created object.
        /// </returns>
        [NotNull]
        private DAItemValueArguments<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemValueArguments<T>>();
            // The utility returns the concrete generic type, so the result needs no cast.
            return DAItemValueArgumentsUtilities.DeepClone(this);
        }

        /// <summary>
        /// This is found by name through the ShouldSerialize/Reset pattern (for example by the
        /// property grid); for a reference T it sets the value back to null.
        /// </summary>
        private void ResetTypedValue()
        {
            TypedValue = default(T);
        }

        /// <summary>
        /// A value equal to default(T) is not serialized. For T = bool, false is treated as unset.
        /// </summary>
        private bool ShouldSerializeTypedValue()
        {
            return !Equals(TypedValue, default(T));
        }

    }
}
