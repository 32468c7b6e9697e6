using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
	// class DAItemValueArguments

	/// <summary>
	/// Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability",
		"CX1428:MaximumOneNewComVisibleInterface")]
	[BriviNex.BaseLib.Annotations.Designable]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(ComTypes._DAItemArguments))]
	[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemValueArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[System.CLSCompliant(true)]
	[System.ComponentModel.Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._DAItemValueArguments))]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("1DAA6BDB-354E-413D-9BBB-1B7CCA230BD9")]
	[System.Serializable]
	public class DAItemValueArguments : DAItemArguments, ComTypes._DAItemValueArguments
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
		/// </summary>
		public DAItemValueArguments()
			: this(ServerDescriptor.Null, BriviNex.EasyOpc.DataAccess.OperationModel.DAItemDescriptor.Null, null, null) {
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
		/// </summary>
		/// <param name="serverDescriptor">Descriptor of the OPC server.</param>
		/// <param name="itemDescriptor">Identifies the OPC item.</param>
		/// <param name="value">Data value.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
			"CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public DAItemValueArguments([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
			[JetBrains.Annotations.NotNull] DAItemDescriptor itemDescriptor,
			[JetBrains.Annotations.CanBeNull] object value, [JetBrains.Annotations.CanBeNull] object state)
			: base(serverDescriptor, itemDescriptor, state)
		{
			// These checks run after the base constructor has already received the descriptors. A
			// null value is allowed and means no data value.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverDescriptor, "serverDescriptor");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemDescriptor, "itemDescriptor");
			// Assigned through the property so that CheckValue runs. CheckValue is virtual, so an
			// override in a derived class runs before that class's own constructor body.
			Value = value;
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
		/// </summary>
		/// <param name="serverDescriptor">Descriptor of the OPC server.</param>
		/// <param name="itemDescriptor">Identifies the OPC item.</param>
		/// <param name="value">Data value.</param>
		public DAItemValueArguments([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
			[JetBrains.Annotations.NotNull] DAItemDescriptor itemDescriptor,
			[JetBrains.Annotations.CanBeNull] object value)
			: this(serverDescriptor, itemDescriptor, value, null)
		{
			// Same contract as the four-argument constructor, with the state fixed to null.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverDescriptor, "serverDescriptor");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemDescriptor, "itemDescriptor");
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
		/// </summary>
		/// <param name="machineName">The name of the machine where the OPC server runs.</param>
		/// <param name="serverClass">The name of the OPC server (ProgID).</param>
		/// <param name="itemId">The ID of the OPC item.</param>
		/// <param name="dataType">Requested OPC data type of the item, the argument to the operation.</param>
		/// <param name="value">Data value.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		public DAItemValueArguments([JetBrains.Annotations.NotNull] string machineName,
			[JetBrains.Annotations.NotNull] string serverClass, [JetBrains.Annotations.NotNull] string itemId,
			[JetBrains.Annotations.NotNull] BriviNex.BaseLib.ComInterop.VarType dataType,
			[JetBrains.Annotations.CanBeNull] object value, [JetBrains.Annotations.CanBeNull] object state)
			: this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
				value, state)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(machineName, "machineName");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverClass, "serverClass");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemId, "itemId");
			// The data type is validated only after the descriptors are built. An invalid type
			// throws here, so the caller never gets the instance.
			DAUtilities.ValidateDataType(dataType, "dataType");
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemValueArguments"/> class.
		/// </summary>
		/// <param name="machineName">The name of the machine where the OPC server runs.</param>
		/// <param name="serverClass">The name of the OPC server (ProgID).</param>
		/// <param name="itemId">The ID of the OPC item.</param>
		/// <param name="value">Data value.</param>
		public DAItemValueArguments([JetBrains.Annotations.NotNull] string machineName,
			[JetBrains.Annotations.NotNull] string serverClass, [JetBrains.Annotations.NotNull] string itemId,
			[JetBrains.Annotations.CanBeNull] object value)
			: this(machineName, serverClass, itemId, BriviNex.BaseLib.ComInterop.VarTypes.Empty, value, null)
		{
			// The data type is fixed to VarTypes.Empty and the state to null, so there is nothing
			// to validate beyond the null checks.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(machineName, "machineName");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverClass, "serverClass");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemId, "itemId");
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// Initializes new instance of the <c>DAItemValueArguments</c> class from a
		/// <c>DAItemArguments</c> structure.
		///
		/// <param name="args">A <c>DAItemArguments</c> structure to copy from.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public
		DAItemValueArguments([JetBrains.Annotations.NotNull] DAItemArguments args)
			:
			this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), null, args.State)
		{
			// DAItemArguments has no value, so Value starts as null. The descriptors are copied
			// into new objects, while State is shared with the source.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(args, "args");
			System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
			System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// Initializes new instance of the <c>DAItemValueArguments</c> class from a
		/// <c>DAItemValueArguments</c> structure.
		///
		/// <param name="args">A <c>DAItemValueArguments</c> structure to copy from.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public DAItemValueArguments([JetBrains.Annotations.NotNull] DAItemValueArguments args)
			:
			this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
				args.Value, args.State)
		{
			// The descriptors are copied into new objects. Value and State are passed as they are,
			// so reference-type values are shared with the source.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(args, "args");
			System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
			System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
		}
		#endregion
		#region (Constructor) DAItemValueArguments

		/// <summary>
		/// Constructor used when de-serializing from data stores. Should not be called directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
			"CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected
		DAItemValueArguments([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(info, "info");
			Value = info.GetValue("Value", typeof(object));
		}
		#endregion

		#region (static) (operator ==) Equals2
		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="args1">Left-side operand.</param>
		/// <param name="args2">Right-side operand.</param>
		/// <returns>True if the two operands are equal.</returns>
		public static
		bool operator ==([JetBrains.Annotations.CanBeNull] DAItemValueArguments args1,
			[JetBrains.Annotations.CanBeNull] DAItemValueArguments args2)
		{
			// Also returns true when both operands are null.
			if (ReferenceEquals(args1, args2))
				return true;
			// The casts to object make this a reference comparison, which avoids recursion into
			// this operator.
			if ((object)args1 == null || (object)args2 == null)
				return false;
			// This binds to the protected typed Equals overload, which does not compare runtime
			// types.
			return args1.Equals(args2);
		}
		#endregion
		#region (static) (operator !=) NotEquals2

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="args1">Left-side operand.</param>
		/// <param name="args2">Right-side operand.</param>
		/// <returns>True if the two operands are not equal.</returns>
		public static
		bool operator !=([JetBrains.Annotations.CanBeNull] DAItemValueArguments args1,
			[JetBrains.Annotations.CanBeNull] DAItemValueArguments args2)
		{
			// Defined through == so the two operators always agree.
			return !(args1 == args2);
		}
		#endregion

		#region Public Instance properties
		#region (property) Value

		/// <summary>
		/// Gets or sets the data value that is an argument to the operation.
		/// </summary>
		[BaseLib.Testing.PropertyBehavior(true)]
		[BaseLib.Testing.ValidValue(null)]
		[BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.Description("Gets or sets the data value that is an argument to the operation.")]
		[System.Runtime.Serialization.DataMember()]
		public object Value
		{
			set
			{
				// Runs before the field is set. An override that throws leaves the previous value
				// unchanged.
				CheckValue(value);
				_value = value;
			}
			[return: JetBrains.Annotations.CanBeNull]
			get
			{
				return _value;
			}
		}
		#endregion
		#endregion

		#region Public Instance methods
		#region (override) Equals
		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this object.
		/// </param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="System.Object"/> is equal to this object;
		/// otherwise, <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// An exact runtime type match is required, so a derived instance is never equal to a
			// base instance through this path.
			if ((obj == null) || (this.GetType() != obj.GetType()))
				return false;
			var other = (DAItemValueArguments) obj;
			return Equals(other);
		}
		#endregion
		#region (override) GetHashCode

		/// <summary>
		/// Returns a hash code for the current instance.
		/// </summary>
		/// <returns>
		/// A hash code for the current instance.
		/// </returns>
		public override int GetHashCode()
		{
			// Hashes Value with the same utility family that Equals uses to compare it. This keeps
			// the hash consistent with equality.
			return
				base.GetHashCode() ^
				BaseLib.Utilities.ObjectUtilities.GetHashCode(Value);
		}
		#endregion
		#region (override) Clone

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>Cloned object.</returns>
		public override object Clone()
		{
			return DeepClone();
		}
		#endregion
		#region (override) GetObjectData

		/// <summary>
		/// For internal use only.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability",
			"CX1421:VBScriptCompatibility", MessageId = "#0")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability",
			"CX1421:VBScriptCompatibility", MessageId = "#1")]
		[System.Security.SecurityCritical]
		public override void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			// The value is stored under the key "Value". Its runtime type must itself be
			// serializable for this call to succeed.
			info.AddValue("Value", Value);
		}
		#endregion
		#region Interface _DAItemValueArguments

		string ComTypes._DAItemValueArguments.DisplayString
		{ get { return ToString(); } }
		void ComTypes._DAItemValueArguments.SetState(object state) { base.SetState(state); }
		/// <summary>
		/// COM clients set the value through the property, so CheckValue applies to them too.
		/// </summary>
		void ComTypes._DAItemValueArguments.SetValue(object value) { this.Value = value; }
		/// <summary>
		/// Returns the runtime type of the instance, which may be a derived class.
		/// </summary>
		System.Type ComTypes._DAItemValueArguments.GetType() { return base.GetType(); }
		#endregion
		#endregion

		#region Protected Instance methods
		#region Equals2
		/// <summary>
		/// Determines whether the specified <see cref="DAItemValueArguments"/> is equal to this instance.
		/// </summary>
		/// <param name="other">
		/// The <see cref="DAItemValueArguments"/> to compare with this object.
		/// </param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="DAItemValueArguments"/> is equal to this object;
		/// otherwise, <b>false</b>.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		protected
		bool Equals([JetBrains.Annotations.NotNull] DAItemValueArguments other)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(other, "other");
			// Value is compared through ObjectUtilities.Equals, not the object's own operator. Two
			// references to different objects can therefore still compare equal.
			return
				base.Equals(other) &&
				BriviNex.BaseLib.Utilities.ObjectUtilities.Equals(this.Value, other.Value);
		}
		#endregion
		#region (virtual) CheckValue

		/// <summary>
		/// Extension point that derived classes use to reject values. It is called from the Value
		/// setter, including during construction and XML reading.
		/// </summary>
		protected virtual
		void CheckValue([JetBrains.Annotations.CanBeNull] object value)
		{
			// intentionally blank
		}
		#endregion

		#region (override) ReadXmlElement
		/// <summary>
		/// Reads this object from the XML reader.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
			// The base elements are read first, matching the order used in WriteXmlElement.
			base.ReadXmlElement(reader);
			// The element is deserialized as object. It goes through the Value setter, so
			// CheckValue also sees values read from XML.
			Value = reader.DynamicDeserialize<object>("Value", XmlNs);
		}
		#endregion
		#region (override) WriteXmlElement

		/// <summary>
		/// Writes this object to the XML writer.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Written dynamically because Value can hold any type. Unlike GroupParameters, there
			// is no default here to compare against, so nothing is skipped.
			writer.DynamicSerialize("Value", XmlNs, Value);
		}
		#endregion
		#endregion

		#region Private Instance methods
		#region XmlNs

		/// <summary>
		/// Gets the XML namespace for XML serialization.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		private string XmlNs
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
				return default;
			}
		}

		#endregion
		#region DeepClone

		/// <summary>
		/// Provides a deep clone of this object.
		/// </summary>
		/// <returns>Deep clone of this object.</returns>
		[JetBrains.Annotations.NotNull]
		private DAItemValueArguments DeepClone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemValueArguments>();
			return default;
		}
		#endregion
		#endregion

		#region Object Invariant

		/// <summary>
		/// For Code Contracts.
		/// </summary>
		[JetBrains.Annotations.UsedImplicitly]
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		private
		void ObjectInvariant()
		{
			// intentionally blank
		}
		#endregion

		#region Private Instance Data
		/// <summary>
		/// Hidden from the debugger, so the value is inspected only through the Value property. A
		/// null value is permitted.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.CanBeNull]
		private object _value;
		#endregion
	}
}
