using System;
using System.ComponentModel;
using System.Diagnostics;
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
    [ComDefaultInterfaceAttribute(typeof(_DAItemValueArguments))]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemValueArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [Guid("1DAA6BDB-354E-413D-9BBB-1B7CCA230BD9")]
    [MembersFrom(typeof(_DAItemArguments))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DAItemValueArguments : DAItemArguments, _DAItemValueArguments, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
        /// </summary>
        public DAItemValueArguments()
            : this(ServerDescriptor.Null, DAItemDescriptor.Null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class to the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">Parameter-object that contains information about the OPC server.</param>
        /// <param name="itemDescriptor">Parameter-object that contains information about the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        /// <param name="state">User-defined state.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemValueArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object value,
            [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, state)
        {
            // The checks run only after the base constructor has already received both
            // descriptors, so a null argument reaches the base before it is rejected here.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            // Assigned through the property, not the field, so a derived CheckValue override runs
            // here; because the base constructor has finished, the override sees an initialized
            // base but not any fields of the derived class.
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class
        /// to the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">Parameter-object that contains information about the OPC server.</param>
        /// <param name="itemDescriptor">Parameter-object that contains information about the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        public DAItemValueArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object value
            )
            : this(serverDescriptor, itemDescriptor, value, null)
        {
            // These checks repeat the ones in the chained constructor and run after it has
            // finished, so they never reject anything that constructor accepted.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class
        /// to the specified parameters.
        /// </summary>
        /// <param name="machineName">Name (or IP address) of the machine where the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="itemId">User item ID of the OPC item.</param>
        /// <param name="dataType">User item data type of the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        /// <param name="state">User-defined state.</param>
        public DAItemValueArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            [CanBeNull] object value,
            [CanBeNull] object state
            )
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), value, state)
        {
            // The descriptors have already been built from these strings in the initializer, so a
            // null argument reaches the descriptor constructors before it is checked here.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));

            // The data type is validated only after the item descriptor holding it has been built
            // and the whole chain has run.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class
        /// to the specified parameters, with the data type VT_EMPTY.
        /// </summary>
        /// <param name="machineName">Name (or IP address) of the machine where the
        /// OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="itemId">User item ID of the OPC item.</param>
        /// <param name="value">Data value that is an argument to the operation.</param>
        public DAItemValueArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [CanBeNull] object value
            )
            : this(machineName, serverClass, itemId, VarTypes.Empty, value, null)
        {
            // The data type passed on is VarTypes.Empty, and the chained constructor validates it
            // like any other type.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class based
        /// on a specified DAItemArguments instance.
        /// </summary>
        /// <param name="args">DAItemArguments object to copy the information from.</param>
        /// <remarks>
        /// This is used for converting from a DAItemArguments instance to a DAItemValueArguments
        /// instance.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemValueArguments(
            [NotNull] DAItemArguments args
            )
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), null, args.State)
        {
            // The base descriptors are copied rather than shared, so later changes to the new
            // instance's descriptors do not affect the source; the value is always null after this
            // conversion.
            ContractUtils.RequiresNotNull(args, nameof(args));
            System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
            System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class based
        /// on a specified DAItemValueArguments instance.
        /// </summary>
        /// <param name="args">DAItemValueArguments object to copy the information from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemValueArguments(
            [NotNull] DAItemValueArguments args
            )
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), args.Value, args.State)
        {
            // The descriptors are copied, but the value object is passed by reference, so a
            // mutable value stays shared between source and copy.
            ContractUtils.RequiresNotNull(args, nameof(args));
            System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
            System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemValueArguments"/> class by specifying
        /// serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo object containing the information required to
        /// serialize the DAItemValueArguments instance.</param>
        /// <param name="context">StreamingContext object containing the source and destination
        /// of the serialized stream associated with the DAItemValueArguments instance.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemValueArguments(
            [NotNull] SerializationInfo info,
            StreamingContext context
            )
            : base(info, context)
        {
            // The base deserialization constructor restores the base entries; the "Value" entry
            // is read back here.
            ContractUtils.RequiresNotNull(info, nameof(info));

            Value = info.GetValue("Value", typeof(object));
        }

        // ==

        /// <summary>
        /// Value is returned.
        /// </summary>
        /// <param name="args1">Left-hand operand.</param>
        /// <param name="args2">Right-hand operand.</param>
        /// <returns>Comparison result.</returns>
        public static bool operator ==([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(args1, args2))
            {
                // Covers both operands null as well as the same instance.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)args1 == null) || ((object)args2 == null))
            {
                // The object casts keep this test from calling the overloaded operator again,
                // which would recurse without end.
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
        public static bool operator !=([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
        {
            // Defined through == so the two operators can never disagree.
            return !(args1 == args2);
        }

        // ==

        /// <summary>
        /// The value.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the data value that is an argument to the operation.")]
        [DefaultValue(null)]
        [PropertyBehaviorAttribute(true)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public object Value
        {
            get { return _value; }
            set
            {
                // The check runs before the field is written, so an override that throws leaves
                // the previous value in place.
                CheckValue(value);
                _value = value;
            }
        }

        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;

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
            // Exact type match: an instance of a derived class never equals a base instance, which
            // keeps equality symmetric across the hierarchy.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            var v = (DAItemValueArguments)obj;
            return Equals(v);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Must cover the same data as Equals; the value is hashed through ObjectUtilities so a
            // null value is allowed here.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Value);
        }

        #region ICloneable Members

        /// <summary>
        /// Explicit implementation, so the untyped Clone is reachable only through the ICloneable
        /// interface.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a passed-in SerializationInfo object with all data needed to serialize
        /// this DAItemValueArguments instance.
        /// </summary>
        /// <param name="info">SerializationInfo object to populate with data.</param>
        /// <param name="context">StreamingContext object containing the destination
        /// of the serialized stream associated with this DAItemValueArguments instance.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Contracts", "CC1035")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(
            [NotNull] SerializationInfo info,
            StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base entries are written first, and the "Value" key must match what
            // deserialization reads back.
            base.GetObjectData(info, context);

            // The value is stored as is, so it has to be serializable itself or the whole object
            // fails to serialize.
            info.AddValue("Value", Value);
        }

        #endregion

        #region Internal ran-explicit implementations 

        string _DAItemValueArguments.DisplayString
        {
            get { return ToString(); }
        }

        void _DAItemValueArguments.SetValue(object value)
        {
            // Goes through the property so the CheckValue override applies to COM callers as well.
            Value = value;
        }

        #endregion

        /// <summary>
        /// Indicates whether the values of all properties of this instance match the values of the
        /// same properties of a specified DAItemValueArguments instance.
        /// </summary>
        /// <param name="other">The DAItemValueArguments instance to compare.</param>
        /// <returns>true if the values of all properties of this instance match the values of the
        /// same properties of the obj parameter; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals(
            [NotNull] DAItemValueArguments other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Values are compared deeply, so two distinct arrays with the same elements count as
            // equal.
            bool result =
                base.InternalEquals(other) &&
                ObjectUtilities.DeepEquals(Value, other.Value);
            return result;
        }

        /// <summary>
        /// Checks that the value is valid.
        /// </summary>
        /// <param name="value">Value being checked.</param>
        /// <remarks>
        /// This method must be present to allow inheritors to check the value before creating
        /// a new instance in "_DAItemValueArguments.SetValue()" and "Paste" methods.
        /// </remarks>
        protected virtual void CheckValue([CanBeNull] object value)
        {
            // Default implementation does nothing.
        }

        /// <summary>
        /// Reads all properties from the specified XmlReader.
        /// </summary>
        /// <param name="reader">The source XmlReader.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base properties are read first; this order must match the order WriteXmlElement
            // writes them in.
            base.ReadXmlElement(reader);

            // Assigned through the property, so CheckValue also runs on values loaded from XML.
            Value = reader.NetDeserialize<object>("Value", XmlNs);
        }

        /// <summary>
        /// Serializes all properties to the specified XmlWriter.
        /// </summary>
        /// <param name="writer">The target XmlWriter.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Written after the base elements, in the same order ReadXmlElement expects.
            writer.NetSerialize("Value", XmlNs, Value);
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
        private DAItemValueArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemValueArguments>();
            // The copy constructor copies the descriptors; the value object is shared.
            return new DAItemValueArguments(this);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        Type _DAItemValueArguments.GetType()
        {
            // The explicit COM member returns the runtime type, since base.GetType resolves to
            // Object.GetType.
            return base.GetType();
        }
    }
}
