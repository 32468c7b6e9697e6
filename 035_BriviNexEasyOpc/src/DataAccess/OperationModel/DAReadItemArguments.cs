namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Security;
	using System.Xml;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.ComInterop;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;
	using BriviNex.BaseLib.Xml;

	#endregion

	/// <summary>
	/// Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_DAReadItemArguments))]
	[ComVisible(true)]
	[Description("Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.")]
	[Designable]
	[Guid("B5DACA52-2B85-4278-81BD-CA4F3386B4FF")]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAReadItemArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[KnownType(typeof(DAReadParameters))]
	[MembersFrom(typeof(_DAItemArguments))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification="2NewVisible")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DAReadItemArguments : DAItemArguments, _DAReadItemArguments, ICloneable
	{
		#region Private fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DAReadParameters _readParameters;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with default values of all attributes.
		/// </summary>
		public
		DAReadItemArguments()
			: this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultReadParameters, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server and item descriptor and default values of read parameters.
		/// </summary>
		public
		DAReadItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
			: this(serverDescriptor, itemDescriptor, DAReadParameters.Default)
		{
			// These checks run only after the chained constructor has already run, so a null
			// argument may fail inside that chain before it reaches this check.
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server and item descriptor and parameters.
		/// </summary>
		public
		DAReadItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
			[NotNull] DAReadParameters readParameters)
			: this(serverDescriptor, itemDescriptor, readParameters, null)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
			ContractUtils.RequiresNotNull(readParameters, "readParameters");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server and item descriptor and parameters, as well as an application-defined state object passed back with view results.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public
		DAReadItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
			[NotNull] DAReadParameters readParameters, [CanBeNull] object state)
			: base(serverDescriptor, itemDescriptor, state)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
			ContractUtils.RequiresNotNull(readParameters, "readParameters");
			// The value is assigned through the property rather than the field, so any override of
			// the setter in a derived class runs during construction, before the derived
			// constructor body has executed.
			ReadParameters = readParameters;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server and item descriptor, as well as an application-defined state object passed back with view results.
		/// </summary>
		public
		DAReadItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
			[NotNull] VarType dataType, int valueAge, [CanBeNull] object state)
			: this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
				new DAReadParameters(valueAge), state)
		{
			// The descriptors and read parameters are built in the initializer before these checks
			// run, so invalid input may first be rejected by those constructors instead of here.
			ContractUtils.RequiresNotNull(machineName, "machineName");
			ContractUtils.RequiresNotNull(serverClass, "serverClass");
			ContractUtils.RequiresNotNull(itemId, "itemId");
			DAUtilities.ValidateDataType(dataType, "dataType");
			DAUtilities.ValidateValueAge(valueAge, "valueAge");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server and item descriptor.
		/// </summary>
		public
		DAReadItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
			[NotNull] VarType dataType, int valueAge)
			: this(machineName, serverClass, itemId, dataType, valueAge, null)
		{
			ContractUtils.RequiresNotNull(machineName, "machineName");
			ContractUtils.RequiresNotNull(serverClass, "serverClass");
			ContractUtils.RequiresNotNull(itemId, "itemId");
			DAUtilities.ValidateDataType(dataType, "dataType");
			DAUtilities.ValidateValueAge(valueAge, "valueAge");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class,
		/// with specified server address and item ID, leaving out data type (so server will use the native data type).
		/// </summary>
		public
		DAReadItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
			int valueAge)
			: this(machineName, serverClass, itemId, VarTypes.Empty, valueAge)
		{
			ContractUtils.RequiresNotNull(machineName, "machineName");
			ContractUtils.RequiresNotNull(serverClass, "serverClass");
			ContractUtils.RequiresNotNull(itemId, "itemId");
			DAUtilities.ValidateValueAge(valueAge, "valueAge");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class
		/// that is a copy of another instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public
		DAReadItemArguments([NotNull] DAItemArguments args)
			: this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
				DAReadParameters.Default, args.State)
		{
			// The copy constructor builds a new server descriptor and item descriptor, so changing
			// them afterwards does not affect the source. The state object is shared rather than
			// copied, and the read parameters fall back to the defaults because a DAItemArguments
			// carries none.
			ContractUtils.RequiresNotNull(args, "args");
			Contract.Requires(args.ServerDescriptor != null);
			Contract.Requires(args.ItemDescriptor != null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class
		/// that is a copy of another instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public
		DAReadItemArguments([NotNull] DAReadItemArguments args)
			: this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
				new DAReadParameters(args.ReadParameters), args.State)
		{
			// The server descriptor, item descriptor and read parameters are copied, while State
			// remains the same reference as in the source.
			ContractUtils.RequiresNotNull(args, "args");
			Contract.Requires(args.ServerDescriptor != null);
			Contract.Requires(args.ItemDescriptor != null);
			Contract.Requires(args.ReadParameters != null);
		}

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the <see cref="DAReadItemArguments"/> class from serialized data.
		/// Used by .NET Serialization; not intended to be called by the user code.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected
		DAReadItemArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The serialization constructor reads back ReadParameters, which GetObjectData below
			// writes under the same key.
			ContractUtils.RequiresNotNull(info, "info");
			_readParameters = (DAReadParameters) info.GetValue("ReadParameters", typeof(DAReadParameters));
		}

		#endregion

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the default value of the <see cref="ReadParameters"/> property.
		/// </summary>
		[NotNull]
		public static DAReadParameters DefaultReadParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAReadParameters>();
				// Every call returns the same DAReadParameters.Default object, so instances built
				// with defaults share it. Changing that object through one instance would affect
				// all of them.
				return DAReadParameters.Default;
			}
		}

		#endregion

		#region Public Operators

		/// <summary>
		/// Compares two instances of the <see cref="DAReadItemArguments"/> type for equality.
		/// </summary>
		public static bool
		operator ==([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
		{
			// The reference check comes first, so two nulls compare equal, and the null check
			// after it guarantees that Equals is never called on a null reference.
			if (ReferenceEquals(itemArguments1, itemArguments2))
				return true;
			if (ReferenceEquals(itemArguments1, null) || ReferenceEquals(itemArguments2, null))
				return false;
			return itemArguments1.Equals(itemArguments2);
		}

		/// <summary>
		/// Compares two instances of the <see cref="DAReadItemArguments"/> type for inequality.
		/// </summary>
		public static bool
		operator !=([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
		{
			return !(itemArguments1 == itemArguments2);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the parameters for the read.
		/// </summary>
		/// <value>
		/// A <see cref="DAReadParameters"/> object that holds read parameters. May not be null.
		/// </value>
		[DataMember]
		[Description("Contains parameters for OPC read operations, such as the data source or value age.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(HiddenNullable=true)]
		[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(DAGroupParameters))]
		public DAReadParameters
		ReadParameters
		{
			get { return _readParameters; }
			// The setter does not check for null, even though the invariant and the InvalidValue
			// attribute expect a non-null value. Assigning null here breaks GetHashCode, which
			// dereferences ReadParameters.
			set { _readParameters = value; }
		}

		#endregion

		#region Exposed Methods

		/// <summary>
		/// Compares two instances for equality.
		/// </summary>
		/// <param name="obj">The instance to compare with.</param>
		/// <returns>
		/// True if both instances are equal; otherwise false.
		/// </returns>
		public override bool
		Equals(Object obj)
		{
			// The exact runtime type must match, so a derived instance never compares equal to a
			// plain DAReadItemArguments even when every shared field matches. This keeps equality
			// symmetric across the hierarchy.
			if (obj == null || GetType() != obj.GetType())
				return false;
			DAReadItemArguments itemArguments = (DAReadItemArguments) obj;
			return Equals(itemArguments);
		}

		/// <summary>
		/// Gets instance hash code.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="DAReadItemArguments"/> instance.
		/// </returns>
		public override int
		GetHashCode()
		{
			// GetHashCode must agree with Equals, so it mixes in exactly the fields that Equals
			// compares: the base fields and ReadParameters. If a compared field is added, it must
			// be added here too, or equal instances may land in different hash buckets.
			return base.GetHashCode() ^ ReadParameters.GetHashCode();
		}

		#endregion

		Object
		ICloneable.Clone()
		{
			return Clone();
		}

#region ISerializable Members

		/// <summary>
		/// Called by .NET Serialization, retrieving the state of the object being serialized.
		/// </summary>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification="NA")]
		public override void
		GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			// This is the only place ReadParameters is added to the serialization data, under the
			// key "ReadParameters". Any code that reads it back must use the same key.
			info.AddValue("ReadParameters", ReadParameters);
		}

#endregion

#region _DAReadItemArguments implementation

		string
		_DAReadItemArguments.DisplayString
		{
			// COM clients read this display text through the interface, and it is simply the
			// result of ToString.
			get { return ToString(); }
		}

		#endregion

		#region Other Instance Methods

		/// <summary>
		/// Compares the specified instance for equality with another instance.
		/// </summary>
		/// <param name="other">Another instance to compare with.</param>
		/// <returns>True if the other instance is equal to this instance; otherwise false.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected
		bool Equals([NotNull] DAReadItemArguments other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// ReadParameters is compared with ==, so the result depends on the equality that
			// DAReadParameters defines. Without an overloaded operator this is a reference
			// comparison, and two separately built but identical parameter objects would make the
			// arguments unequal.
			return base.Equals(other) && (ReadParameters == other.ReadParameters);
		}
		#endregion

		#region Private/Protected methods
		#region Xml serialization

		/// <summary>
		/// Reads derived-class-specific attributes from the passed XML reader.
		/// </summary>
		/// <param name="reader">XML reader to read from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void
		ReadXmlElement(XmlReader reader)
		{
			// The base fields are read first, which matches the order used in WriteXmlElement. The
			// reader consumes elements in sequence, so both methods must keep the same order.
			base.ReadXmlElement(reader);
			// If the element is missing, the shared default is used, which keeps ReadParameters
			// non-null as the invariant requires.
			ReadParameters = reader.DeserializeWithDefault<DAReadParameters>("ReadParameters", XmlNs, DefaultReadParameters);
		}

		/// <summary>
		/// Writes derived-class-specific attributes to the passed XML writer.
		/// </summary>
		/// <param name="writer">XML writer to write to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void
		WriteXmlElement(XmlWriter writer)
		{
			// The base fields are written first, so this order must match the one in
			// ReadXmlElement.
			base.WriteXmlElement(writer);
			// When the value equals the default, the element is expected to be left out. The
			// reader above restores the same default, so the round trip keeps the value.
			writer.SerializeWithDefault<DAReadParameters>(
				"ReadParameters", XmlNs, ReadParameters, DefaultReadParameters);
		}

		#endregion


		/// <summary>
		/// Resets the <see cref="ReadParameters"/> property to its default value.
		/// </summary>
		private void
		ResetReadParameters()
		{
			// The property is reset to the shared default object, not to a new copy of it.
			ReadParameters = DefaultReadParameters;
		}

		/// <summary>
		/// Returns a value that indicates whether the <see cref="ReadParameters"/> property
		/// currently holds its default value.
		/// </summary>
		private bool
		ShouldSerializeReadParameters()
		{
			// This compares with != against the shared default instance. If it is a reference
			// check, a fresh object equal to the default still counts as non-default and is
			// serialized.
			return ReadParameters != DefaultReadParameters;
		}

		[NotNull]
		private string
		XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return XmlUtilities.LibraryNamespace;
			}
		}

		#region Clone
		[NotNull]
		private DAReadItemArguments
		Clone()
		{
			ContractUtils.EnsuresNotNullResult<DAReadItemArguments>();
			// Clone goes through the copy constructor, so the copy gets its own descriptors and
			// read parameters but shares the state object with this instance.
			return new DAReadItemArguments(this);
		}
		#endregion
		#endregion

		#region Data invariant

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void
		ObjectInvariant()
		{
			// Non-null fields
			Contract.Invariant(_readParameters != null);

		}
		#endregion

		#region _DAReadItemArguments Members

		/// <summary>
		/// Gets the <see cref="T:System.Type"/> that represents the 
		///            type expected by this interface.
		/// </summary>
		/// 
		/// <returns>
		/// A <see cref="T:System.Type"/> object.
		/// 
		/// </returns>
		/// <filterpriority>2</filterpriority>
		Type
		_DAReadItemArguments.GetType()
		{
			// This explicit implementation exposes the runtime type to COM clients through the
			// interface, by delegating to base.GetType.
			return base.GetType();
		}

		#endregion
	}
}
