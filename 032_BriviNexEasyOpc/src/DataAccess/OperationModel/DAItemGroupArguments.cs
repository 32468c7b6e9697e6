using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
	// class DAItemGroupArguments

	/// <summary>
	/// Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability",
		"CX1428:MaximumOneNewComVisibleInterface")]
	[BriviNex.BaseLib.Annotations.Designable]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(ComTypes._DAItemArguments))]
	[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemGroupArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[System.CLSCompliant(true)]
	[System.ComponentModel.Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._DAItemGroupArguments))]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("9942854B-9730-4367-85F8-FA53300A4216")]
	[System.Runtime.Serialization.KnownType(typeof(DAGroupParameters))]
	[System.Serializable]
	public class DAItemGroupArguments : DAItemArguments, ComTypes._DAItemGroupArguments
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		public DAItemGroupArguments()
			: this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultGroupParameters, null)
		{
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="serverDescriptor">Descriptor of the OPC server.</param>
		/// <param name="itemDescriptor">Identifies the OPC item.</param>
		/// <param name="groupParameters">OPC group parameters, an argument to the operation.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
			"CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public
		DAItemGroupArguments([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
			[JetBrains.Annotations.NotNull] DAItemDescriptor itemDescriptor,
			[JetBrains.Annotations.NotNull] DAGroupParameters groupParameters,
			[JetBrains.Annotations.CanBeNull] object state)
			: base(serverDescriptor, itemDescriptor, state)
		{
			// These checks run after the base constructor has already received the descriptors,
			// because C# lets no statement come before the base call. They state the contract that
			// every argument here must be non-null.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverDescriptor, "serverDescriptor");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemDescriptor, "itemDescriptor");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(groupParameters, "groupParameters");
			// Stored last and always non-null. The object invariant requires _groupParameters !=
			// null once construction finishes.
			GroupParameters = groupParameters;
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="machineName">The name of the machine where the OPC server runs.</param>
		/// <param name="serverClass">The name of the OPC server (ProgID).</param>
		/// <param name="itemId">The ID of the OPC item.</param>
		/// <param name="dataType">Requested OPC data type of the item, the argument to the operation.</param>
		/// <param name="requestedUpdateRate">OPC group parameter, the argument to the operation.</param>
		/// <param name="percentDeadband">OPC group parameter, the argument to the operation.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		public
		DAItemGroupArguments([JetBrains.Annotations.NotNull] string machineName,
			[JetBrains.Annotations.NotNull] string serverClass, [JetBrains.Annotations.NotNull] string itemId,
			[JetBrains.Annotations.NotNull] BriviNex.BaseLib.ComInterop.VarType dataType,
			int requestedUpdateRate, float percentDeadband, [JetBrains.Annotations.CanBeNull] object state)
			: this(new ServerDescriptor(machineName, serverClass),
				new DAItemDescriptor(itemId, dataType),
				new DAGroupParameters(requestedUpdateRate, percentDeadband), state)
		{
			// The chained constructor has already built both descriptors and the group parameters
			// from these same arguments. A null name therefore reaches those constructors before
			// this check runs.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(machineName, "machineName");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverClass, "serverClass");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemId, "itemId");
			// Validation runs after the object is built. An invalid data type, update rate or
			// deadband throws here, so the caller never gets the instance.
			DAUtilities.ValidateDataType(dataType, "dataType");
			DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
			DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="machineName">The name of the machine where the OPC server runs.</param>
		/// <param name="serverClass">The name of the OPC server (ProgID).</param>
		/// <param name="itemId">The ID of the OPC item.</param>
		/// <param name="dataType">Requested OPC data type of the item, the argument to the operation.</param>
		/// <param name="requestedUpdateRate">OPC group parameter, the argument to the operation.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		public
		DAItemGroupArguments([JetBrains.Annotations.NotNull] string machineName,
			[JetBrains.Annotations.NotNull] string serverClass, [JetBrains.Annotations.NotNull] string itemId,
			[JetBrains.Annotations.NotNull] BriviNex.BaseLib.ComInterop.VarType dataType,
			int requestedUpdateRate, [JetBrains.Annotations.CanBeNull] object state)
			: this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0f, state)
		{
			// The deadband is fixed at 0f in the chained call. Only the caller-supplied values are
			// validated, which is why there is no deadband check here.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(machineName, "machineName");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverClass, "serverClass");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemId, "itemId");
			DAUtilities.ValidateDataType(dataType, "dataType");
			DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="machineName">The name of the machine where the OPC server runs.</param>
		/// <param name="serverClass">The name of the OPC server (ProgID).</param>
		/// <param name="itemId">The ID of the OPC item.</param>
		/// <param name="requestedUpdateRate">OPC group parameter, the argument to the operation.</param>
		/// <param name="state">State object to be related to the operation, but not sent do the OPC server.</param>
		public
		DAItemGroupArguments([JetBrains.Annotations.NotNull] string machineName,
			[JetBrains.Annotations.NotNull] string serverClass, [JetBrains.Annotations.NotNull] string itemId,
			int requestedUpdateRate, [JetBrains.Annotations.CanBeNull] object state)
			: this(machineName, serverClass, itemId, BriviNex.BaseLib.ComInterop.VarTypes.Empty, requestedUpdateRate, state)
		{
			// The data type is fixed to VarTypes.Empty in the chained call, so only the update
			// rate needs validating here.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(machineName, "machineName");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(serverClass, "serverClass");
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(itemId, "itemId");
			DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="args">DAItemArguments class to copy from.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public DAItemGroupArguments([JetBrains.Annotations.NotNull] DAItemArguments args)
			:
			this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), DAGroupParameters.Default,
				args.State)
		{
			// The descriptors are copied into new objects, so later changes to the source's
			// descriptors do not reach this instance. The group parameters are always reset to
			// DAGroupParameters.Default. Overloads bind on the static type, so a
			// DAItemGroupArguments passed as DAItemArguments loses its own group parameters.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(args, "args");
			System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
			System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Initializes a new instance of the <see cref="DAItemGroupArguments"/> class.
		/// </summary>
		/// <param name="args">DAItemGroupArguments class to copy from.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		public DAItemGroupArguments([JetBrains.Annotations.NotNull] DAItemGroupArguments args)
			:
			this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
				new DAGroupParameters(args.GroupParameters), args.State)
		{
			// Copies the server descriptor, item descriptor and group parameters into new objects.
			// Only State is shared by reference with the source.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(args, "args");
			System.Diagnostics.Contracts.Contract.Requires(args.ServerDescriptor != null);
			System.Diagnostics.Contracts.Contract.Requires(args.ItemDescriptor != null);
		}
		#endregion
		#region (Constructor) DAItemGroupArguments

		/// <summary>
		/// Constructor used when de-serializing from data stores. Should not be called directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
			"CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected
		DAItemGroupArguments([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// The base constructor reads the inherited fields from the serialization info. The
			// group parameters are read back here under the key used by GetObjectData.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(info, "info");
			GroupParameters = (DAGroupParameters)info.GetValue("GroupParameters", typeof(DAGroupParameters));
		}
		#endregion

		#region (static) (operator ==) Equals2
		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left-side operand.</param>
		/// <param name="right">Right-side operand.</param>
		/// <returns>True if the two operands are equal.</returns>
		public static bool operator ==([JetBrains.Annotations.CanBeNull] DAItemGroupArguments left,
			[JetBrains.Annotations.CanBeNull] DAItemGroupArguments right)
		{
			// Also returns true when both operands are null.
			if (ReferenceEquals(left, right))
				return true;
			// The casts to object make this a reference comparison. Without them, this operator
			// would call itself and recurse.
			if ((object)left == null || (object)right == null)
				return false;
			// This binds to the protected Equals(DAItemGroupArguments) overload. Unlike
			// Equals(object), that overload does not compare runtime types.
			return left.Equals(right);
		}
		#endregion
		#region (static) (operator !=) NotEquals2

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left-side operand.</param>
		/// <param name="right">Right-side operand.</param>
		/// <returns>True if the two operands are not equal.</returns>
		public static bool operator !=([JetBrains.Annotations.CanBeNull] DAItemGroupArguments left,
			[JetBrains.Annotations.CanBeNull] DAItemGroupArguments right)
		{
			// Defined through == so the two operators can never disagree.
			return !(left == right);
		}
		#endregion

		#region (static) DefaultGroupParameters
		/// <summary>
		/// Default value of the <see cref="GroupParameters"/> property.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		public static DAGroupParameters DefaultGroupParameters
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
				return default;
			}
		}
		#endregion

		#region Public Instance properties
		#region (property) GroupParameters

		/// <summary>
		/// Gets or sets the OPC group parameters that are an argument to the operation.
		/// </summary>
		[BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		[BaseLib.Testing.PropertyBehavior(true)]
		[BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[BaseLib.Testing.ValidValues(typeof(DAGroupParameters))]
		[System.ComponentModel.Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
		[System.Runtime.Serialization.DataMember()]
		public DAGroupParameters GroupParameters
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				_groupParameters = value;
			}
			get
			{
				return _groupParameters;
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
			// An exact runtime type match is required. A derived instance is therefore never equal
			// to a base instance, which keeps Equals symmetric across the hierarchy.
			if ((obj == null) || (this.GetType() != obj.GetType()))
				return false;
			var other = (DAItemGroupArguments) obj;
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
			// Combines the base hash with the group parameters hash by XOR. Any two instances that
			// Equals treats as equal yield the same hash, since both use the same fields.
			return
				base.GetHashCode() ^
				GroupParameters.GetHashCode();
		}
		#endregion
		#region (override) ToString

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Example output is "<base text>, <group parameters text>". It is formatted with the
			// current culture, so the text can vary between machines and is meant only for
			// display.
			return
				string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, {1}",
					base.ToString(),
					this.GroupParameters);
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
			// The entry is stored under the key "GroupParameters". Any reader of this serialized
			// data must use the same key name.
			info.AddValue("GroupParameters", GroupParameters);
		}
		#endregion
		#region Interface _DAItemGroupArguments

		/// <summary>
		/// The COM interface gets the display text from the same ToString used by .NET callers.
		/// </summary>
		string ComTypes._DAItemGroupArguments.DisplayString
		{ get { return ToString(); } }
		/// <summary>
		/// Forwards to the base class, so COM clients set the state through the same code path as
		/// .NET callers.
		/// </summary>
		void ComTypes._DAItemGroupArguments.SetState(object state) { base.SetState(state); }
		/// <summary>
		/// Returns the runtime type of the instance, which may be a derived class.
		/// </summary>
		System.Type ComTypes._DAItemGroupArguments.GetType() { return base.GetType(); }
		#endregion
		#endregion

		#region Protected Instance methods
		#region Equals2
		/// <summary>
		/// Determines whether the specified <see cref="DAItemGroupArguments"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="DAItemGroupArguments"/> to compare with this object.
		/// </param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="DAItemGroupArguments"/> is equal to this object;
		/// otherwise, <b>false</b>.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1062:ValidateArgumentsOfPublicMethods")]
		protected
		bool Equals([JetBrains.Annotations.NotNull] DAItemGroupArguments other)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.
				RequiresNotNull(other, "other");
			// The base fields are compared first, and the group parameters only if those match.
			// The group parameters are compared with the DAGroupParameters equality operator.
			return
				base.Equals(other) &&
				GroupParameters == other.GroupParameters;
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
			// The base elements are read first. This order must match WriteXmlElement, or the
			// reader will meet the elements out of sequence.
			base.ReadXmlElement(reader);
			// When the "GroupParameters" element is absent, the default group parameters are used.
			// This mirrors the writer, which can omit the value when it equals the default.
			GroupParameters = reader.DeserializeWithDefault<DAGroupParameters>("GroupParameters", XmlNs, DefaultGroupParameters);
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
			// Written after the base elements. The value passed as the default lets the writer
			// leave out an element that the reader will restore from that same default.
			writer.SerializeWithDefault("GroupParameters", XmlNs, GroupParameters, DefaultGroupParameters);
		}
		#endregion
		#endregion

		#region Private Instance methods
		#region (ShouldSerialize) GroupParameters
		private bool ShouldSerializeGroupParameters()
		{
			// Found by name through the System.ComponentModel ShouldSerialize convention. It
			// decides whether a designer treats the property as changed from its default.
			return GroupParameters != DefaultGroupParameters;
		}
		#endregion
		#region (Reset) GroupParameters

		/// <summary>
		/// Resets the <see cref="GroupParameters"/> property by settings it to its default value.
		/// </summary>
		private void ResetGroupParameters()
		{
			// Found by name through the System.ComponentModel Reset convention, which lets a
			// designer restore the default value.
			GroupParameters = DefaultGroupParameters;
		}
		#endregion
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
		private DAItemGroupArguments DeepClone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemGroupArguments>();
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
			// Code Contracts checks this after every public member. It holds because every
			// constructor ends by assigning non-null group parameters.
			System.Diagnostics.Contracts.Contract.Invariant(_groupParameters != null);
		}
		#endregion

		#region Private Instance Data
		/// <summary>
		/// Hidden from the debugger, so the value is inspected only through the GroupParameters
		/// property.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		private DAGroupParameters _groupParameters;
		#endregion
	}
}
