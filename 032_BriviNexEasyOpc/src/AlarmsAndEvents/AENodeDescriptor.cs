namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	#region Namespace Imports

	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using JetBrains.Annotations;
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Navigation;
	using BaseLibTesting = BriviNex.BaseLib.Testing;
	using BaseLibContracts = BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.AlarmsAndEvents;
	using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
	using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
	using BriviNex.EasyOpc.ComTypes;

	#endregion


	///<summary>
	///Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its <see cref="QualifiedName"/>.
	///</summary>
	[Serializable]
	[Designable]
	#region Design Time Attributes

	[TypeConverter(typeof(ExpandableObjectConverter))]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AENodeDescriptor))]
	[Guid("D52FD6BE-64C8-4F81-802C-18F1AE4E3EB7")]
	[Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
	#endregion // Design Time Attributes
	[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AENodeDescriptorEditor, BriviNex.EasyOpcVSDesign, Version="
	        + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409",
		typeof(UITypeEditor))]
	#region TypeDescriptionProvider-based Design Time Attributes

	[MembersFromAttribute(typeof(_NodeDescriptor))]
	[BaseLibTesting.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
	[BaseLibTesting.Instances(typeof(AENodeDescriptor))]
	#endregion // TypeDescriptionProvider-based Design Time Attributes
	[BaseLibTesting.Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcFactory, Version="
	                          + "5.50.405.1" + ", Culture=neutral, PublicKeyToken=" + "6faddca41dacb409")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
	public sealed class AENodeDescriptor : NodeDescriptor, _AENodeDescriptor
	{
		#region Constants

		/// <summary>
		/// Gets default value of the <see cref="QualifiedName"/> property.
		/// </summary>
		public const string DefaultQualifiedName = null;

		/// <summary>
		/// Gets a value designating the root node of an address space.
		/// </summary>
		public const string RootQualifiedName = "";

		#endregion


		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AENodeDescriptor()
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="nodeDescriptor">The object to copy from.</param>
		public AENodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor)
			: base(nodeDescriptor)
		{
			// The base copy constructor runs before this check, so the check only adds the
			// contract for nodeDescriptor. Clone and the COM Clone both rely on this constructor.
			BaseLibContracts.ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		}


		/// <summary>
		/// Constructor from an <see cref="AENodeElement"/>.
		/// </summary>
		/// <param name="nodeElement">Node element the constructor is based on.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public AENodeDescriptor([NotNull] AENodeElement nodeElement)
			: this(nodeElement.QualifiedName, nodeElement.BrowsePath)
		{
			// The chained constructor reads QualifiedName and BrowsePath from nodeElement before
			// this check runs. Callers that may hold null should use FromAENodeElement or the
			// implicit conversion, which return null instead of constructing a descriptor.
			BaseLibContracts.ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
		}

		/// <summary>
		/// Constructor from a string.
		/// </summary>
		/// <param name="qualifiedName">OPC qualified name designating a node.</param>
		public AENodeDescriptor([NotNull] string qualifiedName)
			: base(qualifiedName)
		{
			// The base constructor runs before this check. An empty string is accepted here and
			// gives a descriptor equal in name to Root.
			BaseLibContracts.ContractUtils.RequiresNotNull(qualifiedName, nameof(qualifiedName));
		}

		/// <summary>
		/// Constructor from a pair of values.
		/// </summary>
		/// <param name="qualifiedName">OPC qualified name designating a node.</param>
		/// <param name="browsePath">Additional information used to locate the node, if desired.</param>
		public AENodeDescriptor([CanBeNull] string qualifiedName, [CanBeNull] BrowsePath browsePath)
			: base(qualifiedName, browsePath)
		{
		}

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		/// <param name="info">A <see cref="SerializationInfo"/> object that contains the information required to serialize the new <see cref="NodeDescriptor"/> instance.</param>
		/// <param name="context">A <see cref="StreamingContext"/> object that contains the source and destination of the serialized stream associated with the new <see cref="NodeDescriptor"/> instance.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private AENodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base deserializing constructor runs before this check, so the base class reads
			// the stored state and this constructor adds no fields of its own.
			BaseLibContracts.ContractUtils.RequiresNotNull(info, nameof(info));
		}

		#endregion // Construction


		#region Public Static Properties

		/// <summary>
		/// Returns instance designating the root node.
		/// </summary>
		[NotNull]
		public static AENodeDescriptor Root
		{
			get
			{
				BaseLibContracts.ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
				// A new instance is built on every read, so a caller that changes the returned
				// descriptor's QualifiedName never affects what other callers get from Root. The
				// root is the empty string, which is distinct from null; null is the default and
				// means the name is unknown.
				return new AENodeDescriptor {QualifiedName = RootQualifiedName};
			}
		}

		#endregion // Public Static Properties


		#region Public Static Operators

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left operand of the operator.</param>
		/// <param name="right">Right operand of the operator.</param>
		/// <returns>true if objects are equal, otherwise false.</returns>
		public static bool operator ==([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
		{
			// The static object.Equals returns true when both are null and false when only one is
			// null. Otherwise it calls the virtual Equals(object), so neither operand needs a null
			// check here.
			return Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left operand of the operator.</param>
		/// <param name="right">Right operand of the operator.</param>
		/// <returns>true if objects are not equal, otherwise false.</returns>
		public static bool operator !=([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
		{
			// This is kept as the exact negation of ==, so the two operators never disagree.
			return !Equals(left, right);
		}

		/// <summary>
		/// Implicitly converts a <see cref="AENodeElement"/> to a <see cref="AENodeDescriptor"/>.
		/// </summary>
		/// <param name="nodeElement"><see cref="AENodeElement"/> being converted. May be <b>null</b>.</param>
		/// <returns>An instance of a <see cref="AENodeDescriptor"/>, or <b>null</b> if <paramref name="nodeElement"/> is <b>null</b>.</returns>
		[return: CanBeNull]
		public static implicit operator AENodeDescriptor([CanBeNull] AENodeElement nodeElement)
		{
			return FromAENodeElement(nodeElement);
		}

		/// <summary>
		/// Implicitly converts a string to a <see cref="AENodeDescriptor"/>.
		/// </summary>
		/// <param name="qualifiedName">A string being converted. May be <b>null</b>.</param>
		/// <returns>An instance of a <see cref="AENodeDescriptor"/>, or <b>null</b> if <paramref name="qualifiedName"/> is <b>null</b>.</returns>
		[return: CanBeNull]
		public static implicit operator AENodeDescriptor([CanBeNull] string qualifiedName)
		{
			return FromString(qualifiedName);
		}

		#endregion // Public Static Operators


		#region Public Static Methods

		/// <summary>
		/// Creates a new <see cref="AENodeDescriptor"/> from an <see cref="AENodeElement"/>, or
		/// returns a <b>null</b> reference if the specified node element is a <b>null</b> reference.
		/// </summary>
		/// <param name="nodeElement">A node element to create an <see cref="AENodeDescriptor"/> instance from.</param>
		/// <returns>An instance of a <see cref="AENodeDescriptor"/>, or <b>null</b> if <paramref name="nodeElement"/> is <b>null</b>.</returns>
		[return: CanBeNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static AENodeDescriptor FromAENodeElement([CanBeNull] AENodeElement nodeElement)
		{
			// A null element maps to a null descriptor rather than to an unknown-name descriptor.
			// The implicit conversion relies on this to stay non-throwing.
			return ((nodeElement == null) ? null : new AENodeDescriptor(nodeElement));
		}

		/// <summary>
		/// Creates a new <see cref="AENodeDescriptor"/> from a string, or
		/// returns a <b>null</b> reference if the specified string is a <b>null</b> reference.
		/// </summary>
		/// <param name="qualifiedName">An OPC qualified name to create an <see cref="AENodeDescriptor"/> instance from.</param>
		/// <returns>An instance of a <see cref="AENodeDescriptor"/>, or <b>null</b> if <paramref name="qualifiedName"/> is <b>null</b>.</returns>
		[return: CanBeNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static AENodeDescriptor FromString([CanBeNull] string qualifiedName)
		{
			// Only null yields null. The empty string produces a descriptor that designates the
			// root.
			return ((qualifiedName == null) ? null : new AENodeDescriptor(qualifiedName));
		}

		#endregion // Public Static Methods


		#region Public Instance Properties

		/// <summary>
		/// The OPC qualified name (a string) that uniquely identifies the node among other nodes.
		/// </summary>
		/// <remarks>
		/// An address space is a hierarchy of nodes (areas and sources); an OPC qualified name is a string
		/// that uniquely identifies a node among the other nodes.
		/// <para>Read/Write.</para>
		/// </remarks>
		[BaseLibTesting.PropertyBehavior(true)]
		[DefaultValue(DefaultQualifiedName)]
		[Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
		[RefreshProperties(RefreshProperties.All)]
		public string QualifiedName
		{
			// The qualified name is stored as the base NodeId. Base equality, hashing and copying
			// therefore all act on this value.
			get => NodeId;
			set => NodeId = value;
		}

		#endregion // Public Instance Properties


		#region Equality

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other"><see cref="AENodeDescriptor"/> to compare with the current object.</param>
		/// <returns><b>True</b> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <b>false</b>.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public bool Equals([CanBeNull] AENodeDescriptor other)
		{
			// The cast to object makes this a reference test against null. Using the overloaded ==
			// here would call Equals again and recurse.
			if ((object) other == null)
				return false;

			// Equality is entirely the base comparison. Equals(object) has already required the
			// exact runtime type, so this class adds no state to compare.
			return base.Equals((NodeDescriptor) other);
		}

		#endregion // Equality


		#region System.Object Overrides

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>
		///	True if the specified object is an instance of the same type and represents the same value; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			// If parameter is null return false.
			if (obj == null)
				return false;

			// If parameter is this return true.
			if (ReferenceEquals(this, obj))
				return true;

			// If parameter cannot be cast to AENodeDescriptor return false.
			if (obj.GetType() != GetType())
				return false;

			// Test for the class equality.
			return Equals((AENodeDescriptor) obj);
		}

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///  A hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash delegates to the base for the same reason Equals does. Equal descriptors
			// then hash alike in dictionaries and sets.
			return base.GetHashCode();
		}

		/// <summary>
		///  Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///  A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}

		#endregion // System.Object Overrides


		#region _AENodeDescriptor Implementation

		// The COM Clone returns the typed descriptor, while the override returns object. Both
		// share DeepClone so the copies are built the same way.
		AENodeDescriptor _AENodeDescriptor.Clone()
		{
			return DeepClone();
		}

		System.Type _AENodeDescriptor.GetType()
		{
			// base.GetType resolves to Object.GetType, which returns the runtime type to COM
			// clients. It does not re-enter this explicit interface member.
			return base.GetType();
		}

		// COM clients see the same text as ToString; this member adds no formatting of its own.
		string _AENodeDescriptor.DisplayString => ToString();

		bool _AENodeDescriptor.Match(object other)
		{
			// The cast throws InvalidCastException for any object that is not an AENodeDescriptor,
			// while null passes through the cast as a null argument to Match.
			return Match((AENodeDescriptor) other);
		}

		#endregion // _AENodeDescriptor Implementation


		/// <summary>
		/// Returns name of the argument passed into <see cref="NodeDescriptor(string)"/>.
		/// </summary>
		/// <returns>Name of the argument passed into <see cref="NodeDescriptor(string)"/>.</returns>
		protected override string GetNodeIdArgumentName()
		{
			BaseLibContracts.ContractUtils.EnsuresNotNullResult<string>();
			// This must match the parameter name of the string constructors above. If that
			// parameter is renamed, this value must be renamed with it so argument errors name the
			// right parameter.
			return "qualifiedName";
		}


		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		private AENodeDescriptor DeepClone()
		{
			BaseLibContracts.ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
			// The copy constructor is used so the copy is built through the base copying logic
			// rather than field by field here.
			return new AENodeDescriptor(this);
		}
	}
}
