using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Contains the filtering criteria to be used for the event subscription.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_AESubscriptionFilter))]
	[ComVisible(true)]
	[Description("Contains the filtering criteria to be used for the event subscription.")]
	[BaseLib.Annotations.DesignableAttribute]
	[Guid("EB62D579-F210-4ACB-BFB9-AA10FA6A8790")]
	[InstancesAttribute(typeof(AESubscriptionFilter))]
	[InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AESubscriptionFilterInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[KnownType(typeof(AEEventType))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed partial class AESubscriptionFilter : BaseLib.Info, _AESubscriptionFilter, ICloneable
	{
		#region Constants

		/// <summary>
		/// Default value for the <see cref="LowSeverity"/> property.
		/// </summary>
		public const int DefaultLowSeverity = 1;
		
		/// <summary>
		/// Default value for the <see cref="HighSeverity"/> property.
		/// </summary>
		public const int DefaultHighSeverity = 1000;

		#endregion

		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AENodeDescriptor[] _areas;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private long[] _categories;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AENodeDescriptor[] _sources;

		#endregion

		#region DefaultAreas, DefaultCategories, DefaultSources, Empty

		/// <summary>
		/// Default value for the <see cref="Areas"/> property.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static AENodeDescriptor[] DefaultAreas
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<AENodeDescriptor[]>();

				#endregion

				// A new empty array is returned on every call, so assigning a default and then
				// changing that array never alters the defaults held by other filters.
				return new AENodeDescriptor[0];
			}
		}

		/// <summary>
		/// Default value for the <see cref="Categories"/> property.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static long[] DefaultCategories
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<long[]>();

				#endregion

				return new long[0];
			}
		}

		/// <summary>
		/// Default value for the <see cref="Sources"/> property.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static AENodeDescriptor[] DefaultSources
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<AENodeDescriptor[]>();

				#endregion

				return new AENodeDescriptor[0];
			}
		}

		/// <summary>
		/// Default value for the whole object.
		/// </summary>
		[NotNull]
		public static AESubscriptionFilter Empty
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<AESubscriptionFilter>();

				#endregion

				// Each call builds a new instance from new default values, so changing the result
				// does not affect later results.
				return new AESubscriptionFilter(DefaultEventTypes, DefaultCategories, DefaultLowSeverity, DefaultHighSeverity,
				  DefaultAreas, DefaultSources);
			}
		}

		#endregion

		#region DefaultEventTypes

		/// <summary>
		/// Default value for the <see cref="EventTypes"/> property.
		/// </summary>
		[NotNull]
		public static AEEventType DefaultEventTypes
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<AEEventType>();

				#endregion

				// This is created on every call. ShouldSerializeEventTypes and WriteXmlElement
				// therefore depend on AEEventType equality, not reference identity, to recognize
				// the default.
				return AEEventType.CreateWithSimpleEventTypes(AEEventTypeCategory.Simple, AEEventTypeSeverity.Normal);
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionFilter"/> class,
		/// with default values of properties as defined by
		/// <see cref="DefaultAreas"/>, <see cref="DefaultCategories"/>, <see cref="DefaultSources"/>,
		/// the other <see cref="DefaultLowSeverity"/> and <see cref="DefaultHighSeverity"/>,
		/// and the remaining properties as defined by the implicit class initialization of fields and static fields.
		/// </summary>
		public AESubscriptionFilter()
			: this(DefaultEventTypes, DefaultCategories, DefaultLowSeverity, DefaultHighSeverity,
			DefaultAreas, DefaultSources)
		{
		}

		/// <summary>
		/// <i>Copy constructor</i>.
		/// Initializes a new instance of the <see cref="AESubscriptionFilter"/> class,
		/// matching the <see paramref="subscriptionFilter"/> value.
		/// </summary>
		/// <param name="subscriptionFilter"><see cref="AESubscriptionFilter"/> object to copy.</param>
		/// <exception cref="ArgumentNullException">
		///   <para><paramref name="subscriptionFilter"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		[ContractVerification(false)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public AESubscriptionFilter([NotNull] AESubscriptionFilter subscriptionFilter)
			: this(new AEEventType(subscriptionFilter.EventTypes),
				subscriptionFilter.Categories.ToArray(),
				subscriptionFilter.LowSeverity, subscriptionFilter.HighSeverity,
				subscriptionFilter.Areas.Select(descriptor => new AENodeDescriptor(descriptor)).ToArray(),
				subscriptionFilter.Sources.Select(descriptor => new AENodeDescriptor(descriptor)).ToArray()
			)
		{
			#region Contract

			// The constructor initializer above has already dereferenced subscriptionFilter by the
			// time this body runs, so a null argument fails there first.
			ContractUtils.RequiresNotNull(subscriptionFilter, "subscriptionFilter");
			Contract.Requires<ArgumentNullException>(subscriptionFilter.EventTypes != null);

			#endregion
		}

		/// <summary>
		/// <i>Serialization constructor</i>.
		/// Initializes a new instance of the <see cref="AESubscriptionFilter"/> class specialized for serialization.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private AESubscriptionFilter([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			#region Contract

			// The base class restores its own state, and this constructor reads the entries
			// written by GetObjectData.
			ContractUtils.RequiresNotNull(info, "info");

			#endregion

			EventTypes = (AEEventType) info.GetValue("EventTypes", typeof(AEEventType));
			_categories = (long[]) info.GetValue("Categories", typeof(long[]));
			LowSeverity = info.GetInt32("LowSeverity");
			HighSeverity = info.GetInt32("HighSeverity");
			_areas = (AENodeDescriptor[]) info.GetValue("Areas", typeof(AENodeDescriptor[]));
			_sources = (AENodeDescriptor[]) info.GetValue("Sources", typeof(AENodeDescriptor[]));
		}

		#endregion

		#region Operators

		/// <summary>
		/// Tests if two <b>AESubscriptionFilter</b> objects are equal.
		/// </summary>
		/// <param name="subscriptionFilter1">The first <b>AESubscriptionFilter</b> object to compare.</param>
		/// <param name="subscriptionFilter2">The second <b>AESubscriptionFilter</b> object to compare.</param>
		/// <returns>
		///   <para><b>true</b>, if the two <b>AESubscriptionFilter</b> objects are equal.</para>
		///   <para>Otherwise, <b>false</b>.</para>
		/// </returns>
		public static bool operator ==([CanBeNull] AESubscriptionFilter subscriptionFilter1,
			[CanBeNull] AESubscriptionFilter subscriptionFilter2)
		{
			// This check covers both arguments being null, so two null filters compare as equal.
			if (ReferenceEquals(subscriptionFilter1, subscriptionFilter2))
				return true;
			if (ReferenceEquals(subscriptionFilter1, null) || ReferenceEquals(subscriptionFilter2, null))
				return false;

			return subscriptionFilter1.Equals(subscriptionFilter2);
		}

		/// <summary>
		/// Tests if two <b>AESubscriptionFilter</b> objects different.
		/// </summary>
		/// <param name="subscriptionFilter1">The first <b>AESubscriptionFilter</b> object to compare.</param>
		/// <param name="subscriptionFilter2">The second <b>AESubscriptionFilter</b> object to compare.</param>
		/// <returns>
		///   <para><b>true</b>, if the two <b>AESubscriptionFilter</b> objects are different.</para>
		///   <para>Otherwise, <b>false</b>.</para>
		/// </returns>
		public static bool operator !=([CanBeNull] AESubscriptionFilter subscriptionFilter1,
			[CanBeNull] AESubscriptionFilter subscriptionFilter2)
		{
			return !(subscriptionFilter1 == subscriptionFilter2);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the array of event category IDs of interest.
		/// </summary>
		/// <remarks>
		///   <para>Category ID is an UInt32 value whose format is specific for a particular alarm &amp; event server.</para>
		///   <para><b>Categories</b> can be an empty array, indicating a wildcard match.</para>
		/// </remarks>
		/// <exception cref="ArgumentNullException"><b>null</b> is assigned to this property value.</exception>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[DataMember]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description("Array of event category IDs of interest.")]
		[NotNull]
		[PropertyBehavior(true)]
		public long[] Categories
		{
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<long[]>();

				#endregion

				return _categories;
			}

			set
			{
				#region Contract

				ContractUtils.RequiresNotNull(value, "value");

				#endregion

				_categories = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="AEEventType"/> value specifying which event types are of interest (essentially, a bit mask).
		/// </summary>
		/// <exception cref="ArgumentNullException"><b>null</b> is assigned to this property value.</exception>
		[DataMember]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEEventType")]
		[Description("An AEEventType value specifying which event types are of interest (essentially, a bit mask).")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public AEEventType EventTypes { get; set; }

		/// <summary>
		/// Gets or sets the highest severity of interest (inclusive).
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultHighSeverity)]
		[Description("Highest severity of interest (inclusive).")]
		[PropertyBehavior(true)]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-DefaultHighSeverity, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(DefaultHighSeverity + 1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
		[ValidValue(1)]
		[ValidValue(DefaultHighSeverity/2)]
		[ValidValue(DefaultHighSeverity)]
		public int HighSeverity { get; set; }

		/// <summary>
		/// Gets or sets the lowest severity of interest (inclusive).
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultLowSeverity)]
		[Description("Lowest severity of interest (inclusive).")]
		[PropertyBehavior(true)]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-DefaultHighSeverity, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(DefaultHighSeverity + 1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
		[ValidValue(1)]
		[ValidValue(DefaultHighSeverity/2)]
		[ValidValue(DefaultHighSeverity)]
		public int LowSeverity { get; set; }

		#endregion

		#region Equals (true class equality)

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="Object"/> to compare with the current <see cref="Object"/>.
		/// </param>
		/// <returns>
		/// <b>true</b>, if the specified object is a <see cref="AESubscriptionFilter"/> and matches the current one.
		/// </returns>
		[ContractVerification(false)]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			// An exact type check rather than "is"; because the class is sealed, this only rejects
			// other types.
			if (GetType() != obj.GetType())
				return false;
			var other = (AESubscriptionFilter) obj;
			return Equals(other);
		}

		#endregion

		#region GetHashCode

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// Each part is hashed by content to stay consistent with Equals, which compares array
			// elements rather than array references. XOR makes the order of these terms
			// irrelevant.
			return (EventTypes.GetHashCode() ^
				Categories.HashCodeOfElements() ^
				(LowSeverity.GetHashCode()) ^
			    (HighSeverity.GetHashCode()) ^
				Areas.HashCodeOfElements() ^
				Sources.HashCodeOfElements() ^
				0);
		}
		#endregion

		#region ISerializable Members

		/// <summary>
		/// If overridden in a derived class,
		/// populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// This check does not use Code Contracts, so the null check on info is not handled by
			// the contract rewriter.
			NoContract.RequiresNotNull(info, "info");
			// The base class writes its own entries first. The names used below must not clash
			// with the base entries and must match what the serialization constructor reads.
			base.GetObjectData(info, context);
			info.AddValue("EventTypes", EventTypes);
			info.AddValue("Categories", Categories);
			info.AddValue("LowSeverity", LowSeverity);
			info.AddValue("HighSeverity", HighSeverity);
			info.AddValue("Areas", Areas);
			info.AddValue("Sources", Sources);
		}
		#endregion // ISerializable Members

		#region ICloneable Members
		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion

		#region _AESubscriptionFilter Implementation

		#region DisplayString

		string _AESubscriptionFilter.DisplayString
		{
			[return: NotNull]
			get
			{
				#region Contract

				ContractUtils.EnsuresNotNullResult<string>();

				#endregion

				return EasyOpcUtils.DisplayStringFromBaseObject(this);
			}
		}

		#endregion

		#region Areas

		object[] _AESubscriptionFilter.Areas
		{
			get { return Areas.Cast<object>().ToArray(); }
			// Unlike SetAreas, this copies element by element, so a plain object array holding
			// AENodeDescriptor items is accepted; a null array throws from Cast.
			set { Areas = value.Cast<AENodeDescriptor>().ToArray(); }
		}

		#endregion

		#region Categories

		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description("Array of event category IDs of interest.")]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		object[] _AESubscriptionFilter.Categories
		{
			// The reverse of the setter: casting the long back to int keeps the low 32 bits, so a
			// stored 4294967295 reaches COM as -1 and is restored by the setter's uint step.
			get { return Categories.Select(l => (object) (int) l).ToArray(); }
			// COM callers pass category IDs as 32-bit values; the cast through uint maps a
			// negative int such as -1 to 4294967295 rather than sign-extending it, so IDs above
			// Int32.MaxValue round-trip through the long array. A boxed value that is not exactly
			// an int or uint throws InvalidCastException during unboxing.
			set { Categories = value.Select(i => (long) (uint) i).ToArray(); }
		}

		#endregion

		#region GetType

		Type _AESubscriptionFilter.GetType()
		{
			return GetType();
		}

		#endregion

		#region SetAreas

		void _AESubscriptionFilter.SetAreas(ref object[] nodeDescriptorArray)
		{
			// This is a direct array reference conversion, not an element copy; it succeeds only
			// when the runtime array is really an AENodeDescriptor array and throws
			// InvalidCastException for a plain object array.
			Areas = (AENodeDescriptor[])(object)nodeDescriptorArray;
		}

		#endregion

		#region SetCategories

		void _AESubscriptionFilter.SetCategories(ref object[] categoryArray)
		{
			// Same unsigned conversion as the Categories setter above, so a category set through
			// either COM path is stored identically.
			Categories = categoryArray.Select(i => (long) (uint) i).ToArray();
		}

		#endregion

		#region SetSources

		void _AESubscriptionFilter.SetSources(ref object[] nodeDescriptorArray)
		{
			// Same direct array conversion as SetAreas; a plain object array from the caller
			// throws InvalidCastException instead of being converted element by element.
			Sources = (AENodeDescriptor[])(object)nodeDescriptorArray;
		}

		#endregion

		#region Sources

		object[] _AESubscriptionFilter.Sources
		{
			get { return Sources.Cast<object>().ToArray(); }
			set { Sources = value.Cast<AENodeDescriptor>().ToArray(); }
		}

		#endregion

		#endregion // _AESubscriptionFilter Implementation

		#region XML Serialization
		#region ReadXmlElement

		/// <summary>
		/// XML serialization helper method - read the content of the XML element.
		/// </summary>
		/// <param name="reader">XmlReader.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Each element falls back to its default when missing, so XML written with
			// WriteXmlElement, which omits default values, reads back into an equal filter.
			Areas = reader.DeserializeWithDefault("Areas", XmlNs, new AENodeDescriptor[0]);
			Categories = reader.DeserializeWithDefault("Categories", XmlNs, new long[0]);
			EventTypes = reader.DeserializeWithDefault("EventTypes", XmlNs, DefaultEventTypes);
			// HighSeverity is read before LowSeverity; this order must match WriteXmlElement
			// because the reader moves forward through elements.
			HighSeverity = reader.ReadElementContentAsIntWithDefault("HighSeverity", XmlNs, DefaultHighSeverity);
			LowSeverity = reader.ReadElementContentAsIntWithDefault("LowSeverity", XmlNs, DefaultLowSeverity);
			Sources = reader.DeserializeWithDefault("Sources", XmlNs, new AENodeDescriptor[0]);
		}
		#endregion

		#region WriteXmlElement

		/// <summary>
		/// XML serialization helper method - write the content of the XML element.
		/// Note: Element itself is emitted elsewhere.
		/// </summary>
		/// <param name="writer">XmlWriter.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Empty arrays are not written, and ReadXmlElement restores them as empty arrays,
			// which keeps the read-back filter equal to the one written.
			if (ShouldSerializeAreas())
				writer.Serialize("Areas", XmlNs, Areas);
			if (ShouldSerializeCategories())
				writer.Serialize("Categories", XmlNs, Categories);
			writer.SerializeWithDefault("EventTypes", XmlNs, EventTypes, DefaultEventTypes);
			writer.WriteElementStringAsIntWithDefault("HighSeverity", XmlNs, HighSeverity, DefaultHighSeverity);
			writer.WriteElementStringAsIntWithDefault("LowSeverity", XmlNs, LowSeverity, DefaultLowSeverity);
			if (ShouldSerializeSources())
				writer.Serialize("Sources", XmlNs, Sources);
		}
		#endregion

		#region Private members
		[NotNull]
		private string XmlNs
		{
			get
			{
				#region Contract
				ContractUtils.EnsuresNotNullResult<string>();
				#endregion
				// The namespace is built from a fixed prefix plus this type name, and reading and
				// writing must use the same value.
				return EasyOpcUtils.XmlNsEasyOpcClassicPrefix + "AlarmsAndEvents.AESubscriptionFilter";
			}
		}
		#endregion
		#endregion

		[NotNull]
		private AESubscriptionFilter Clone()
		{
			#region Contract
			ContractUtils.EnsuresNotNullResult<AESubscriptionFilter>();
			#endregion // Contract
			// The copy constructor makes a deep copy, so a clone shares no arrays or descriptors
			// with this filter.
			return new AESubscriptionFilter(this);
		}

		private bool Equals([NotNull] AESubscriptionFilter other)
		{
			#region Contract
			ContractUtils.RequiresNotNull(other, "other");
			#endregion // Contract
			// Arrays are compared by content in order, so two filters holding equal elements in a
			// different order are unequal. The reference check only skips the loop when both sides
			// share one array.
			if (!ReferenceEquals(_areas, other._areas))
			{
				if (_areas.Length != other._areas.Length)
					return false;
				for (int i = 0; i < _areas.Length; i++)
				{
					if (!Equals(_areas[i], other._areas[i]))
						return false;
				}
			}
			if (!ReferenceEquals(_categories, other._categories))
			{
				if (_categories.Length != other._categories.Length)
					return false;
				for (int i = 0; i < _categories.Length; i++)
				{
					if (!Equals(_categories[i], other._categories[i]))
						return false;
				}
			}
			if (!ReferenceEquals(_sources, other._sources))
			{
				if (_sources.Length != other._sources.Length)
					return false;
				for (int i = 0; i < _sources.Length; i++)
				{
					if (!Equals(_sources[i], other._sources[i]))
						return false;
				}
			}
			// EventTypes is compared with ==, so this relies on AEEventType's operator handling
			// value equality.
			return EventTypes == other.EventTypes
			       && LowSeverity == other.LowSeverity
			       && HighSeverity == other.HighSeverity
				;
		}

		#region DefaultValue Reset&ShouldSerialize methods
		private void ResetAreas()
		{
			Areas = DefaultAreas;
		}

		private bool ShouldSerializeAreas()
		{
			// An empty array is the default and means a wildcard match, so only non-empty arrays
			// count as changed.
			return (Areas.Length != 0);
		}

		private void ResetCategories()
		{
			Categories = DefaultCategories;
		}

		private bool ShouldSerializeCategories()
		{
			return (Categories.Length != 0);
		}

		private void ResetEventTypes()
		{
			EventTypes = DefaultEventTypes;
		}

		private bool ShouldSerializeEventTypes()
		{
			// The != comparison must be value-based, since DefaultEventTypes returns a new object
			// on each call.
			return (EventTypes != DefaultEventTypes);
		}

		private void ResetSources()
		{
			Sources = DefaultSources;
		}

		private bool ShouldSerializeSources()
		{
			return (Sources.Length != 0);
		}
		#endregion // Reset&ShouldSerialize methods
	}
}
