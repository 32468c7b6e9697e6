namespace BriviNex.EasyOpc.UA.OperationModel
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Security;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Comparability;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Net.Design;
	using BriviNex.BaseLib.OperationModel;
	using BriviNex.BaseLib.OperationModel.Design;
	using BriviNex.BaseLib.Testing;
	using BriviNex.BaseLib.Xml;
	using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

	#endregion

	/// <summary>
	/// Holds all arguments needed to read from an OPC-UA server.
	/// </summary>
	[ComVisible(true)]
	[Description("Holds all arguments needed to read from an OPC-UA server.")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Guid("CDE1B34F-23EB-4664-913F-01B504828D77")]
	[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._UAReadArguments))]
	[CLSCompliant(true)]
	[Serializable]
	public sealed class UAReadArguments :
		UAAttributeArguments,
		ComTypes._UAReadArguments
	{
	    #region Declaration-Section

		#region Private Fields

		/// <summary>
		/// Backing field for ReadParameters. It takes part in equality, hashing, binary
		/// serialization and XML serialization, so a new field of this kind must be added to all
		/// four.
		/// </summary>
		private UAReadParameters lr;

		#endregion
		#endregion
		#region Public Constructors and Destructor

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments()
		{
			Construct();
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] OperationArguments operationArguments)
			: base(operationArguments)
		{
			// This check runs only after the base constructor has already received the argument,
			// so the base sees a null before this line does.
			ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UAAttributeArguments attributeArguments)
			: base(attributeArguments)
		{
			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UAAttributeArguments attributeArguments,
			[NotNull] UAReadParameters readParameters)
			: base(attributeArguments)
		{
			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
			ContractUtils.RequiresNotNull(readParameters, "readParameters");
			this.lr = readParameters;
		}
																								
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UAReadArguments readArguments)
			: base(readArguments)
		{
			ContractUtils.RequiresNotNull(readArguments, "readArguments");
			this.lr = readArguments.ReadParameters;
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor)
			: this(
			endpointDescriptor,
			nodeDescriptor,
			UAAttributeId.Value)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			UAAttributeId attributeId)
			: this(
			endpointDescriptor,
			nodeDescriptor,
			attributeId,
			UAReadParameters.Default)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			UAAttributeId attributeId,
			[NotNull] UAIndexRangeList indexRangeList)
			: this(
			endpointDescriptor,
			nodeDescriptor,
			attributeId,
			indexRangeList,
			UAReadParameters.Default)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			[NotNull] UAIndexRangeList indexRangeList)
			: this(
			endpointDescriptor,
			nodeDescriptor,
			UAAttributeId.Value,
			indexRangeList,
			UAReadParameters.Default)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			UAAttributeId attributeId,
			[NotNull] UAReadParameters readParameters)
			: base(
			endpointDescriptor,
			nodeDescriptor,
			attributeId)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(readParameters, "readParameters");
			this.lr = readParameters;
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			UAAttributeId attributeId,
			[NotNull] UAIndexRangeList indexRangeList,
			[NotNull] UAReadParameters readParameters)
			: base(
			endpointDescriptor,
			nodeDescriptor,
			attributeId,
			indexRangeList)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(readParameters, "readParameters");
			ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
			this.lr = readParameters;
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UANodeArguments nodeArguments)
			: base(
			nodeArguments)
		{
			ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
		}

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAReadArguments(
			[NotNull] UANodeArguments nodeArguments,
			UAAttributeId attributeId)
			: base(
			nodeArguments,
			attributeId)
		{
			ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
		}

		/// <summary>
		/// Initializes an instance of this class from serialized data.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private UAReadArguments(
			[NotNull] SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			this.lr = (UAReadParameters)info.GetValue("ReadParameters", typeof(UAReadParameters));
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the default read parameters.
		/// </summary>
		[NotNull]
		public static UAReadParameters DefaultReadParameters { get { ContractUtils.EnsuresNotNullResult<UAReadParameters>(); return default(UAReadParameters); } }
		
		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
		{
			// Object.Equals returns true when both sides are null and false when only one is.
			// Otherwise it calls the overridden Equals, so the operator and Equals always agree.
			return Object.Equals(left, right);
		}
	
		public static bool operator !=([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
		{
			// This is defined as the exact negation of == so the two operators can never disagree.
			return ! Object.Equals(left, right);
		}
		#endregion

		#region Public Properties (mirroring C-language structures)

		/// <summary>
		/// Provides parameters for the OPC-UA read operation.
		/// </summary>
		[Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
		[InvalidValue((string)null, typeof(System.ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAReadParameters))]
		public UAReadParameters ReadParameters
		{
			// Marked pure so contract and analysis tools may treat the getter as free of side
			// effects.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				return this.lr;
			}

			set
			{
				this.lr = value;
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object obj)
		{
			// A null argument is never equal to an instance.
			if (obj == null)
				return false;
			// The same reference is equal without comparing any fields.
			if (ReferenceEquals(this, obj))
				return true;
			// This compares runtime types exactly, so an object of any other type is unequal even
			// if its fields match.
			if (obj.GetType() != GetType())
				return false;
			// The type check above guarantees this cast succeeds.
			return Equals((UAReadArguments)obj);
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:UAReadArguments"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="other">The object to compare with the current object. </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] UAReadArguments other)
		{
			// The cast to object makes this a reference null test. Using the overloaded == here
			// would call Object.Equals, which calls back into Equals.
			if ((object)other == null)
				return false;
			// Base arguments are compared first, so ReadParameters is only consulted when
			// endpoint, node and attribute data already match.
			return
				base.Equals(other) &&
				this.ReadParameters.Equals(other.ReadParameters);
		}

		/// <summary>
		/// Serves as a hash function for this type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// This combines the same parts that Equals compares, so equal instances hash
				// equally. Multiplying by the odd constant spreads the base hash before the XOR.
				// Without that step, identical base and parameter hashes would cancel to 0.
				// Unchecked makes overflow wrap instead of throw.
				return
					base.GetHashCode() * 397 ^
					this.ReadParameters.GetHashCode();
			}
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>The duplicate copy of this object.</returns>
		public override object Clone()
		{
			// Clone returns a deep copy, so the copy and the source can be changed independently.
			return DeepClone();
		}

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// Base data is added first. The key "ReadParameters" must match the name the
			// serialization constructor's chain reads back, or the value is lost on
			// deserialization.
			base.GetObjectData(info, context);
			info.AddValue("ReadParameters", this.ReadParameters);
		}

		#endregion
		#region Internal Methods

		/// <summary>
		/// For internal use.
		/// </summary>
		string ComTypes._UAReadArguments.DisplayString { get { return ToString(); } }
		/// <summary>
		/// For internal use.
		/// </summary>
		void ComTypes._UAReadArguments.SetState(object state) { base.SetState(state); }
		#endregion
		#region Protected Methods

		/// <summary>
		/// Reads the data from the XML (de-serializes).
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Elements are read in the order WriteXmlElement writes them: base elements first,
			// then ReadParameters. Changing the order on one side only breaks round-tripping.
			base.ReadXmlElement(reader);
			// When the ReadParameters element is absent, DefaultReadParameters is used instead.
			this.ReadParameters = reader.DeserializeWithDefault<UAReadParameters>(
				"ReadParameters", XmlNs, DefaultReadParameters);
		}

		/// <summary>
		/// Writes the data to the XML (serializes).
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The same default is passed here as in ReadXmlElement, so writing and reading agree
			// on what a missing element means.
			writer.SerializeWithDefault(
				"ReadParameters", XmlNs, ReadParameters, DefaultReadParameters);
		}
		#endregion
	
		#region Private Properties

		/// <summary>
		/// XML namespace.
		/// </summary>
		[NotNull]
		private string XmlNs { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } }
		#endregion
		#region Private Methods

		/// <summary>
		/// Creates a deep copy of this object.
		/// </summary>
		[NotNull]
		private UAReadArguments DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAReadArguments>();
			return default(UAReadArguments);
		}

		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion

		#region Private Methods, Property Value Persistence (used by Visual Studio .NET Designer)

		/// <summary>
		/// The designer finds Reset and ShouldSerialize methods by name through reflection.
		/// Renaming the property without renaming these two methods silently disables reset and
		/// persistence in the designer.
		/// </summary>
		private void ResetReadParameters() { this.ReadParameters = DefaultReadParameters; }
		private bool ShouldSerializeReadParameters() { return this.ReadParameters != DefaultReadParameters; }
		#endregion

		#region Private Methods, Miscellaneous

		/// <summary>
		/// Explicit COM interface member, so COM clients can obtain the runtime type of the object.
		/// The base call returns the actual type, which is UAReadArguments.
		/// </summary>
		System.Type ComTypes._UAReadArguments.GetType()
		{
			return base.GetType();
		}
		#endregion

	}
}
