using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
	/// <summary>
	/// Provides data for the <see cref="BriviNex.EasyOpc.UA.EasyUAClient.DataChangeNotification"/> event.
	/// </summary>
	/// <remarks>
	/// <para><strong>Namespace: </strong><see cref="BriviNex.EasyOpc.UA.OperationModel"/></para>
	/// </remarks>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_EasyUADataChangeNotificationEventArgs))]
	[ComVisible(true)]
	[Description("Provides data for the EasyUAClient.DataChangeNotification event.")]
	[Designable]
	[Guid("5C9CCACB-A2CF-45FE-BD50-D7F9620868A1")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataChangeNotification")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUADataChangeNotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[MembersFrom(typeof(_EasyUAMonitoredItemChangedEventArgs))]
	public class EasyUADataChangeNotificationEventArgs :
		EasyUAMonitoredItemChangedEventArgs, _EasyUADataChangeNotificationEventArgs
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeNotificationEventArgs() : this(DefaultArguments)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public EasyUADataChangeNotificationEventArgs([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
			: base(eventArgs)
		{
			// The base constructor has already copied eventArgs by the time this check runs, so a
			// null argument fails inside the base constructor first.
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		/// <summary>
		/// Constructor with parameters.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		internal EasyUADataChangeNotificationEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
			: base(arguments)
		{
			// As with the copy constructor, the base constructor consumes arguments before this
			// check runs.
			ContractUtils.RequiresNotNull(arguments, "arguments");
		}

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected EasyUADataChangeNotificationEventArgs(
			[NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// All state is restored by the base constructor; this class adds no serialized fields
			// of its own.
			ContractUtils.RequiresNotNull(info, "info");
		}

		/// <summary>
		/// Checks if the values of the objects are the same.
		/// </summary>
		/// <param name="left">Left object to compare.</param>
		/// <param name="right">Right object to compare.</param>
		/// <returns>True if the objects have the same value.</returns>
		public static bool operator ==([CanBeNull] EasyUADataChangeNotificationEventArgs left,
			[CanBeNull] EasyUADataChangeNotificationEventArgs right)
		{
			// Equals(left, right) is the static object.Equals: two nulls are equal, and one null
			// with one non-null is unequal. Otherwise it dispatches to the virtual Equals(object).
			return Equals(left, right);
		}

		/// <summary>
		/// Checks if the values of the objects are different.
		/// </summary>
		/// <param name="left">Left object to compare.</param>
		/// <param name="right">Right object to compare.</param>
		/// <returns>True if the objects have a different value.</returns>
		public static bool operator !=([CanBeNull] EasyUADataChangeNotificationEventArgs left,
			[CanBeNull] EasyUADataChangeNotificationEventArgs right)
		{
			// Defined as the exact negation of ==, so the two operators can never disagree.
			return !Equals(left, right);
		}

		// === Instance properties and methods ===

		/// <summary>
		/// Object of the event.
		/// </summary>
		[Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public new EasyUAMonitoredItemArguments Arguments
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				// The new modifier only hides the base property for designers, COM and the test
				// attributes; storage stays in the base class. A null value is rejected there, as
				// the InvalidValue attribute declares.
				ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>(); return base.Arguments;
			}
			// This setter reaches the same storage as the base property, so a base-typed reference
			// sees the new value.
			set { base.Arguments = value; }
		}

		/// <summary>
		/// Attribute data (the value of an attribute, together with status code and timestamps).
		/// </summary>
		[Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
		[DefaultValue(null)]
		[ValidValue((string)null)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAAttributeData))]
		[PropertyBehavior(true)]
		public new UAAttributeData AttributeData
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get { return base.AttributeData; }
			// Null is allowed here, and it is also the default, so an event with no attribute data
			// is valid.
			set { base.AttributeData = value; }
		}


		/// <summary>
		/// Checks whether two objects have the same value.
		/// </summary>
		/// <param name="obj">The object to compare this object with.</param>
		/// <returns>True if the objects have the same value.</returns>
		public override bool Equals(object obj)
		{
			// Order matters: the null test must come before obj.GetType(), which would otherwise
			// throw.
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact type match keeps equality symmetric. A base-class instance with the same data
			// never compares equal to this type.
			if (obj.GetType() != GetType())
				return false;
			// The cast cannot fail here, because GetType() has just been matched.
			return Equals((EasyUADataChangeNotificationEventArgs) obj);
		}

		/// <summary>
		/// Hash function.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// This class adds no state, so the base hash stays consistent with Equals, which also
			// defers to the base.
			return base.GetHashCode();
		}

		/// <summary>
		/// Creates a copy of the object as a <see cref="System.Object"/>.
		/// </summary>
		public override object Clone()
		{
			// Clone returns a new instance built by the copy constructor, not a MemberwiseClone.
			return DeepClone();
		}

		/// <summary>
		/// Retrieves the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context</param>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// No extra fields are written, so the serialized form is exactly that of the base
			// class.
			base.GetObjectData(info, context);
		}

		// === System property and interface implementations (explicit) ===

		/// <summary>
		/// Returns a string representation of data in the event argument.
		/// </summary>
		string _EasyUADataChangeNotificationEventArgs.DisplayString
		{
			// COM clients see the same text as ToString(), so the two must change together.
			get { return ToString(); }
		}

		// === Protected instance methods ===

		/// <summary>
		/// Checks whether two objects have the same value.
		/// </summary>
		/// <param name="other">The object to compare this object with.</param>
		/// <returns>True if the objects have the same value.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] EasyUADataChangeNotificationEventArgs other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			// Equality is decided entirely by the base fields, matching GetHashCode.
			return base.Equals(other);
		}

		/// <summary>
		/// Reads the XML element containing properties of the class.
		/// </summary>
		/// <param name="reader">The XML reader to read the data from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
		}

		/// <summary>
		/// Writes the XML element containing properties of the class.
		/// </summary>
		/// <param name="writer">The XML writer to write the XML element to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
		}

		/// <summary>
		/// Resets the <see cref="Arguments"/> property to its default value.
		/// </summary>
		protected void ResetArguments()
		{
			// ShouldSerializeArguments and ResetArguments are found by designer naming convention,
			// not called directly.
			Arguments = DefaultArguments;
		}

		/// <summary>
		/// Returns true if the <see cref="Arguments"/> property is to be serialized.
		/// </summary>
		protected bool ShouldSerializeArguments()
		{
			// This is reference inequality on EasyUAMonitoredItemArguments unless that type
			// overloads the operator. If DefaultArguments returns a fresh object, this may always
			// be true.
			return Arguments != DefaultArguments;
		}

		// === Private instance methods ===

		/// <summary>
		/// Shallow clone
		/// </summary>
		[NotNull]
		internal EasyUADataChangeNotificationEventArgs ShallowClone()
		{
			// MemberwiseClone shares every referenced object with the original, so changing
			// Arguments through one is visible in both.
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();

			// ReSharper disable RedundantCast
			return (EasyUADataChangeNotificationEventArgs) MemberwiseClone();
			// ReSharper restore RedundantCast
		}

		/// <summary>
		/// Deep clone
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private EasyUADataChangeNotificationEventArgs DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();

			// The copy constructor goes through the base copy constructor, so the depth of the
			// copy is decided there.
			return new EasyUADataChangeNotificationEventArgs(this);
		}

		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		// === Explicit COM-related interface implementations ===

		/// <summary>
		/// Returns type information for the COM interface.
		/// </summary>
		Type _EasyUADataChangeNotificationEventArgs.GetType()
		{
			// This explicit implementation gives COM clients the runtime type, which may be a
			// subclass, not this declared type.
			return base.GetType();
		}
	}
}
