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
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
	/// <summary>
	/// Provides data for the <see cref="BriviNex.EasyOpc.UA.EasyUAClient.ServerConditionChanged"/> event.
	/// </summary>
	/// <remarks>
	/// <para><strong>Namespace: </strong><see cref="BriviNex.EasyOpc.UA.OperationModel"/></para>
	/// </remarks>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_EasyUAServerConditionChangedEventArgs))]
	[ComVisible(true)]
	[Description("Provides data for the EasyUAClient.ServerConditionChanged event.")]
	[Designable]
	[Guid("89C8C59F-322B-45D1-8188-12B94B8EBE4C")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ServerConditionChanged")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAServerConditionChangedEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[MembersFrom(typeof(_ConnectedConditionChangedEventArgs))]
	public sealed class EasyUAServerConditionChangedEventArgs :
		ConnectedConditionChangedEventArgs, _EasyUAServerConditionChangedEventArgs
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAServerConditionChangedEventArgs() : this(DefaultEndpointDescriptor)
		{
		}

		/// <summary>
		/// Constructor accepting UA-specific parameters.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAServerConditionChangedEventArgs([NotNull] UAEndpointDescriptor endpointDescriptor)
		{
			// No base constructor is named, so the base default constructor runs before
			// EndpointDescriptor is assigned.
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");

			// The auto-property setter does no checking, so this constructor is the only place
			// null is rejected.
			EndpointDescriptor = endpointDescriptor;
		}


		/// <summary>
		/// A copy constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public EasyUAServerConditionChangedEventArgs([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
			: base(eventArgs)
		{
			// The base copy constructor copies only base state, so EndpointDescriptor is copied
			// here.
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			EndpointDescriptor = eventArgs.EndpointDescriptor;
		}

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private EasyUAServerConditionChangedEventArgs(
			[NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// ReSharper disable AssignNullToNotNullAttribute
			ContractUtils.RequiresNotNull(info, "info");

			// The key "EndpointDescriptor" must match the name written in GetObjectData, or
			// deserialization throws.
			EndpointDescriptor = (UAEndpointDescriptor) info.GetValue("EndpointDescriptor",
				typeof(UAEndpointDescriptor));
		}


		/// <summary>
		/// Delegates to static object.Equals, which handles nulls and then calls the override.
		/// </summary>
		public static bool operator ==([CanBeNull] EasyUAServerConditionChangedEventArgs left,
			[CanBeNull] EasyUAServerConditionChangedEventArgs right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] EasyUAServerConditionChangedEventArgs left,
			[CanBeNull] EasyUAServerConditionChangedEventArgs right)
		{
			return !Equals(left, right);
		}

		// === Static properties and methods ===

		/// <summary>
		/// Default value for the <see cref="EndpointDescriptor"/> property.
		/// </summary>
		[NotNull]
		public static UAEndpointDescriptor DefaultEndpointDescriptor
		{
			get
			{
				// Each call allocates a new instance, so callers must not rely on reference
				// identity with earlier results.
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>(); return new UAEndpointDescriptor();
			}
		}

		// === Instance properties and methods ===

		/// <summary>
		/// EndpointDescriptor.
		/// </summary>
		[Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAEndpointDescriptor))]
		[Category("Object")]
		public UAEndpointDescriptor EndpointDescriptor { get; set; }


		/// <summary>
		/// Checks whether two objects have the same value.
		/// </summary>
		/// <param name="obj">The object to compare this object with.</param>
		/// <returns>True if the objects have the same value.</returns>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((EasyUAServerConditionChangedEventArgs) obj);
		}

		/// <summary>
		/// Hash function.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// unchecked lets the multiply wrap on overflow instead of throwing under checked
			// builds.
			unchecked
			{
				int result = base.GetHashCode();
				// Multiplying by the odd constant 397 before the XOR mixes the two hashes, so
				// swapped parts give different results. For example, a base hash of 1 and a
				// descriptor hash of 2 give 397 ^ 2 = 399. This throws if EndpointDescriptor is
				// null.
				result = (result * 397) ^ EndpointDescriptor.GetHashCode();
				return result;
			}
		}

		/// <summary>
		/// Returns a textual representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
			MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
			MessageId = "System.String.Format(System.String,System.Object)")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
			MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)")]
		public override string ToString()
		{
			return String.Format("\"{0}\" {1}", EndpointDescriptor, base.ToString());
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		public override object Clone()
		{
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

			base.GetObjectData(info, context);

			// Written after the base data, under the same key the deserialization constructor
			// reads.
			info.AddValue("EndpointDescriptor", EndpointDescriptor);
		}

		// === System property and interface implementations (explicit) ===

// ReSharper disable PossibleNullReferenceException
// ReSharper disable AssignNullToNotNullAttribute
		/// <summary>
		/// Returns a string representation of data in the event argument.
		/// </summary>
		string _EasyUAServerConditionChangedEventArgs.DisplayString
		{
			get { return ToString(); }
		}
// ReSharper restore AssignNullToNotNullAttribute
// ReSharper restore PossibleNullReferenceException

		/// <summary>
		/// Returns a clone of this class.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		object _EasyUAServerConditionChangedEventArgs.Clone()
		{
			// COM Clone returns the same deep copy as the public Clone.
			return DeepClone();
		}

		// === Protected instance methods ===

		/// <summary>
		/// Reads the XML element containing properties of the class.
		/// </summary>
		/// <param name="reader">The XML reader to read the data from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// ReSharper disable AssignNullToNotNullAttribute
			NoContract.RequiresNotNull(reader, "reader");

			base.ReadXmlElement(reader);
			// Reads in the same order WriteXmlElement writes. When the element is absent, a fresh
			// default descriptor is used.
			EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>(
				"EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
		}

		/// <summary>
		/// Writes the XML element containing properties of the class.
		/// </summary>
		/// <param name="writer">The XML writer to write the XML element to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// ReSharper disable AssignNullToNotNullAttribute
			NoContract.RequiresNotNull(writer, "writer");

			base.WriteXmlElement(writer);
			// SerializeWithDefault takes the default value alongside the current one, as the read
			// side does.
			writer.SerializeWithDefault("EndpointDescriptor", XmlNs, EndpointDescriptor,
				DefaultEndpointDescriptor);
		}

		// === Private instance methods ===

		/// <summary>
		/// Returns the name space associated with this class.
		/// </summary>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// Uses the base library's namespace, so XML reading and writing match the base
				// class's elements.
				return BriviNex.BaseLib.OperationModel.Strings.XmlNsDefinition;
			}
		}

		/// <summary>
		/// Deep clone.
		/// </summary>
		[NotNull]
		private EasyUAServerConditionChangedEventArgs DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs>();

			return new EasyUAServerConditionChangedEventArgs(this);
		}

		/// <summary>
		/// Checks whether two objects have the same value (worker).
		/// </summary>
		/// <param name="other">The object to compare this object with.</param>
		/// <returns>True if the objects have the same value.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private bool Equals([NotNull] EasyUAServerConditionChangedEventArgs other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			// Value equality of the descriptor is used here, unlike the reference-based != in
			// ShouldSerializeEndpointDescriptor.
			return base.Equals(other) && EndpointDescriptor.Equals(other.EndpointDescriptor);
		}

		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		// === EasyUAServerConditionChangedEventArgs ===

		private void ResetEndpointDescriptor()
		{
			EndpointDescriptor = DefaultEndpointDescriptor;
		}

		private bool ShouldSerializeEndpointDescriptor()
		{
			// DefaultEndpointDescriptor is always a new object. Unless UAEndpointDescriptor
			// overloads !=, this comparison is by reference and is always true.
			return EndpointDescriptor != DefaultEndpointDescriptor;
		}

		// === Explicit COM-related interface implementations ===

		/// <summary>
		/// Returns type information for the COM interface.
		/// </summary>
		Type _EasyUAServerConditionChangedEventArgs.GetType()
		{
			return base.GetType();
		}
	}
}
