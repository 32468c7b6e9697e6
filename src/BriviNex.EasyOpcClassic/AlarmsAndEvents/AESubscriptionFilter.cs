using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Contains the filtering criteria that can be used e.g. when subscribing to events or when reading events from
	/// the event log.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AESubscriptionFilter))]
	[ComVisible(true)]
	[Designable]
	[Description("Contains the filtering criteria to be used for the event subscription.")]
	[DisplayName("OPC-A&E Subscription Filter")]
	[Guid("EB62D579-F210-4ACB-BFB9-AA10FA6A8790")]
	[Instances(typeof(AESubscriptionFilter))]
	[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AESubscriptionFilterInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[KnownType(typeof(AEEventType))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[CLSCompliant(true)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class AESubscriptionFilter : Info, _AESubscriptionFilter
	{
		#region Private Fields

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull, ElementsNotNull]
		private AENodeDescriptor[] _areas;

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private long[] _categories;

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AEEventType _eventTypes;

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _highSeverity;

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _lowSeverity;

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull, ElementsNotNull]
		private AENodeDescriptor[] _sources;

		#endregion

		#region Shared Default Getter Properties

		/// <summary>
		/// Default value for the <see cref="Areas"/> property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull, ElementsNotNull]
		public static AENodeDescriptor[] DefaultAreas => Array.Empty<AENodeDescriptor>();

		/// <summary>
		/// Default value for the <see cref="Categories"/> property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static long[] DefaultCategories => Array.Empty<long>();

		/// <summary>
		/// Default value for the <see cref="Sources"/> property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull, ElementsNotNull]
		public static AENodeDescriptor[] DefaultSources => Array.Empty<AENodeDescriptor>();

		/// <summary>
		/// Encapsulates an empty value.
		/// </summary>
		/// <remarks>
		/// The various array properties are initialized with arrays of length zero.
		/// </remarks>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static AESubscriptionFilter Empty => new AESubscriptionFilter();

		/// <summary>
		/// Default value for the <see cref="EventTypes"/> property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static AEEventType DefaultEventTypes => new AEEventType();

		/// <summary>
		/// The default value of the <see cref="LowSeverity"/> property.
		/// </summary>
		public const int DefaultLowSeverity = 1;

		/// <summary>
		/// The default value of the <see cref="HighSeverity"/> property.
		/// </summary>
		public const int DefaultHighSeverity = 1000;

		#endregion

		#region Operators

		/// <summary>
		/// Compares this instance with another instance.
		/// </summary>
		/// <param name="subscriptionFilter1">The first object to an equality test.</param>
		/// <param name="subscriptionFilter2">The second object to an equality test.</param>
		/// <returns><c>true</c> if the objects are the same or equal, otherwise <c>false</c>.</returns>
		public static bool operator ==([CanBeNull]AESubscriptionFilter subscriptionFilter1, [CanBeNull]AESubscriptionFilter subscriptionFilter2)
		{
			// ReferenceEquals is used rather than == so the operator does not recurse into itself.
			// Two nulls compare equal here.
			if (ReferenceEquals(subscriptionFilter1, subscriptionFilter2))
				return true;
			if (ReferenceEquals(subscriptionFilter1, null) || ReferenceEquals(subscriptionFilter2, null))
				return false;
			// Both operands are non-null at this point, so Equals(object) is safe to call.
			return subscriptionFilter1.Equals(subscriptionFilter2);
		}

		/// <summary>
		/// Compares this instance with another instance.
		/// </summary>
		/// <param name="subscriptionFilter1">The first object to an inequality test.</param>
		/// <param name="subscriptionFilter2">The second object to an inequality test.</param>
		/// <returns><c>false</c> if the objects are the same or equal, otherwise <c>true</c>.</returns>
		public static bool operator !=([CanBeNull]AESubscriptionFilter subscriptionFilter1, [CanBeNull]AESubscriptionFilter subscriptionFilter2)
		{
			// This is defined through == so the two operators cannot disagree.
			return !(subscriptionFilter1 == subscriptionFilter2);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Array of process area strings of interest - only events or conditions in these areas will be reported.
		/// </summary>
		[DataMember]
		[Description("Array of process area strings of interest - only events or conditions in these areas will be reported.")]
		[DisplayName("Areas")]
		[ElementsNotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public AENodeDescriptor[] Areas
		{
			get { return _areas; }
			set
			{
				// Both a null array and any null element are rejected. The array is stored by
				// reference, so later changes to the caller's array show through this filter.
				Always.RequiresAllNotNull(value, nameof(value));
				_areas = value;
			}
		}

		/// <remarks/>
		[DataMember]
		[Description("Array of event category IDs of interest.")]
		[DisplayName("Categories")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public long[] Categories
		{
			get { return _categories; }
			set
			{
				Always.RequiresNotNull(value, nameof(value));
				// The array is stored by reference, not copied.
				_categories = value;
			}
		}

		/// <summary>
		/// An <see cref="AEEventType"/> value specifying which event types are of interest (essentially, a bit mask).
		/// </summary>
		[DataMember]
		[Description("An AEEventType value specifying which event types are of interest (essentially, a bit mask).")]
		[DisplayName("Event Types")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public AEEventType EventTypes
		{
			get { return _eventTypes; }
			set
			{
				Always.RequiresNotNull(value, nameof(value));
				// The value must pass the event-type filter check, or ArgumentException is thrown.
				Always.Requires<ArgumentException>(AEUtilities.IsValidEventTypeFilter((long)value, false));
				_eventTypes = value;
			}
		}

		/// <summary>
		/// Highest severity of interest (inclusive).
		/// </summary>
		[DataMember]
        [DefaultValue(DefaultHighSeverity)]
		[Description("Highest severity of interest (inclusive).")]
		[DisplayName("High Severity")]
		[PropertyBehavior(true)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(int.MaxValue, typeof(ArgumentOutOfRangeException))]
		[ValidValue(1)]
        [ValidValue(500)]
        [ValidValue(1000)]
        public int HighSeverity
		{
			get { return _highSeverity; }
			set
			{
				// The test attributes mark 1, 500 and 1000 as valid, and 0, 1001 and the negatives
				// as throwing ArgumentOutOfRangeException.
				Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
				_highSeverity = value;
			}
		}

		/// <summary>
		/// Lowest severity of interest (inclusive).
		/// </summary>
		[DataMember]
        [DefaultValue(DefaultLowSeverity)]
		[Description("Lowest severity of interest (inclusive).")]
		[DisplayName("Low Severity")]
		[PropertyBehavior(true)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(int.MaxValue, typeof(ArgumentOutOfRangeException))]
		[ValidValue(1)]
		[ValidValue(500)]
		[ValidValue(1000)]
		public int LowSeverity
		{
			get { return _lowSeverity; }
			set
			{
				// Same range rule as HighSeverity.
				Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
				_lowSeverity = value;
			}
		}

		/// <remarks/>
		[PropertyBehavior(true)]
		[DataMember]
		[Description("Array of event sources of interest - only events from these sources will be reported.")]
		[DisplayName("Sources")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ElementsNotNull]
		[NotNull]
		public AENodeDescriptor[] Sources
		{
			get { return _sources; }
			set
			{
				// Same rule as Areas: no null array, no null elements, and the array is kept by
				// reference.
				Always.RequiresAllNotNull(value, nameof(value));
				_sources = value;
			}
		}
		#endregion

		#region Construction

		/// <summary>
		/// Creates an instance, initialized to a default value.
		/// </summary>
		public AESubscriptionFilter()
			: this(
				DefaultEventTypes, DefaultCategories, DefaultLowSeverity, DefaultHighSeverity,
				DefaultAreas, DefaultSources)
		{
		}

		/// <summary>
		/// Creates an instance, initialized to a specific value.
		/// </summary>
		/// <param name="eventTypes"><see cref="AEEventType"/> value specifying which event types are of interest.</param>
		/// <param name="categories">Array of event category IDs of interest.</param>
		/// <param name="lowSeverity">Lowest severity of interest (inclusive).</param>
		/// <param name="highSeverity">Highest severity of interest (inclusive).</param>
		/// <param name="areas">Array of process area strings of interest - only events or conditions in these areas will be reported.</param>
		/// <param name="sources">Array of event sources of interest - only events from these sources will be reported.
		/// </param>
		public AESubscriptionFilter([NotNull]AEEventType eventTypes, [NotNull]long[] categories, int lowSeverity, int highSeverity,
			[ElementsNotNull, NotNull]AENodeDescriptor[] areas, [ElementsNotNull, NotNull]AENodeDescriptor[] sources)
		{
			// The guards run before any field is set, so a failed argument leaves no partly built
			// instance.
			Always.RequiresNotNull(eventTypes, nameof(eventTypes));
			Always.RequiresNotNull(categories, nameof(categories));
			// Each severity is validated on its own; the order of the two bounds is not compared
			// here.
			AEUtilities.ValidateEventSeverity(lowSeverity, nameof(lowSeverity));
			AEUtilities.ValidateEventSeverity(highSeverity, nameof(highSeverity));
			Always.RequiresAllNotNull(areas, nameof(areas));
			Always.RequiresAllNotNull(sources, nameof(sources));

			// Assignment goes through the setters, so each value is validated a second time. The
			// EventTypes setter also applies the event-type filter check that the preceding guards
			// do not.
			EventTypes = eventTypes;
			Categories = categories;
			LowSeverity = lowSeverity;
			HighSeverity = highSeverity;
			Areas = areas;
			Sources = sources;
		}

		// Cloning constructor
		/// <summary>
		/// Creates instance, initialized to the values of another instance.
		/// </summary>
		/// <param name="subscriptionFilter">Instance whose values are copied to the newly created instance.</param>
		public AESubscriptionFilter([NotNull]AESubscriptionFilter subscriptionFilter)
			: this(
				new AEEventType(Always.PassThroughNonNull(subscriptionFilter, nameof(subscriptionFilter)).EventTypes),
				subscriptionFilter.Categories.ToArray(),
				subscriptionFilter.LowSeverity, subscriptionFilter.HighSeverity,
				subscriptionFilter.Areas.Select(descriptor => new AENodeDescriptor(descriptor)).ToArray(),
				subscriptionFilter.Sources.Select(descriptor => new AENodeDescriptor(descriptor)).ToArray())
		{
		}

		/// <summary>
		/// Creates instance, initialized to a subscription filter for a single event source.
		/// </summary>
		/// <param name="sourceDescriptor">A <see cref="AENodeDescriptor"/> specifying the source being subscribed to.</param>
		public AESubscriptionFilter([NotNull]AENodeDescriptor sourceDescriptor)
			: this()
		{
			Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));

			// This replaces the empty default Sources with the single given source; every other
			// property keeps its default.
			Sources = new[] {sourceDescriptor};
		}

		/// <summary>
		/// Creates an instance by deserializing it from provided serialization information.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		private AESubscriptionFilter([NotNull]SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Fields are assigned directly, so the property setters' validation does not run on
			// deserialized data. The keys must match the names written in GetObjectData.
			_areas = info.GetObjectNotNull<AENodeDescriptor[]>("Areas");
			_categories = info.GetObjectNotNull<long[]>("Categories");
			_eventTypes = info.GetObjectNotNull<AEEventType>("EventTypes");
			_highSeverity = info.GetInt32("HighSeverity");
			_lowSeverity = info.GetInt32("LowSeverity");
			_sources = info.GetObjectNotNull<AENodeDescriptor[]>("Sources");
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Gets a value indicating whether the current instance is equal to another object.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>
		/// <c>true</c> if the current instance is equal to the other instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// An exact runtime type match is required before the typed comparison.
			if (GetType() != obj.GetType())
				return false;
			var other = (AESubscriptionFilter) obj;
			return Equals(other);
		}


		/// <summary>
		/// Gets the hash code of the object.
		/// </summary>
		/// <returns>Hash code of the object.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// XOR is order-insensitive across fields, so swapped severities produce the same
				// hash: for example, low 1 and high 1000 collide with low 1000 and high 1. Equal
				// filters still always hash alike, because both use the same six properties.
				return EventTypes.GetHashCode()
					^ Categories.HashCodeOfElements()
					^ LowSeverity.GetHashCode()
					^ HighSeverity.GetHashCode()
					^ Areas.HashCodeOfElements()
					^ Sources.HashCodeOfElements();
			}
		}


		/// <summary>
		/// Creates a shallow copy of the object.
		/// </summary>
		/// <returns>
		/// The copy of the object.
		/// </returns>
		[NotNull]
		public new AESubscriptionFilter MemberwiseClone()
		{
			// Only a shallow copy: the arrays and the EventTypes instance are shared with the
			// original, so changing an element in one filter affects both.
			return (AESubscriptionFilter) base.MemberwiseClone();
		}


		/// <summary>
		/// Sets the <see cref="Areas"/> property value via a general array.
		/// </summary>
		/// <param name="nodeDescriptorArray">An <see cref="AENodeDescriptor"/> array (as a general array) specifying the areas being subscribed to.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void SetAreas(object nodeDescriptorArray)
		{
			Always.RequiresNotNull(nodeDescriptorArray, nameof(nodeDescriptorArray));
			// Cast<AENodeDescriptor> throws InvalidCastException on the first element of another
			// type. Null elements pass the cast and are then rejected by the Areas setter.
			Areas = ((object[])nodeDescriptorArray).Cast<AENodeDescriptor>().ToArray();
		}

		/// <summary>
		/// Sets the <see cref="Categories"/> property value via a general array.
		/// </summary>
		/// <param name="categoryArray">An integer array (as a general array) specifying the event category IDs being subscribed to.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void SetCategories(object categoryArray)
		{
			Always.RequiresNotNull(categoryArray, nameof(categoryArray));
			// The argument must really be an object[]; a long[] or int[] is not covariant to
			// object[] and throws InvalidCastException. Every element goes through
			// Convert.ToInt64, so an int 7 or the string "7" both become 7L. A null element
			// becomes 0, because the Categories setter only rejects a null array.
			Categories = ((object[])categoryArray).Select(Convert.ToInt64).ToArray();
		}


		/// <summary>
		/// Sets the <see cref="Sources"/> via a general array.
		/// </summary>
		/// <param name="nodeDescriptorArray">An <see cref="AENodeDescriptor"/> array (as a general array) specifying the sources being subscribed to.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void SetSources(object nodeDescriptorArray)
		{
			Always.RequiresNotNull(nodeDescriptorArray, nameof(nodeDescriptorArray));
			// Same conversion rules as SetAreas. Null elements are rejected by the Sources setter
			// rather than by the cast.
			Sources = ((object[]) nodeDescriptorArray).Cast<AENodeDescriptor>().ToArray();
		}
		#endregion

		#region ISerializable Members

		/// <summary>
		/// When implemented by a class, sets a <see cref="System.Runtime.Serialization.SerializationInfo"/> with all the data needed to recreate an instance of this type when serialized.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			// These keys are the contract with the deserialization constructor; renaming one
			// breaks reading of previously serialized streams.
			info.AddValue("EventTypes", EventTypes);
			info.AddValue("Categories", Categories);
			info.AddValue("LowSeverity", LowSeverity);
			info.AddValue("HighSeverity", HighSeverity);
			info.AddValue("Areas", Areas);
			info.AddValue("Sources", Sources);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a deep copy of the object.
		/// </summary>
		/// <returns>The copy of the object.</returns>
		public override object Clone()
		{
			// Clone always returns a deep copy, unlike the public MemberwiseClone.
			return DeepClone();
		}

		#endregion

		#region _AESubscriptionFilter Members

		// COM clients get the same text as ToString.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _AESubscriptionFilter.DisplayString => ToString();

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		object[] _AESubscriptionFilter.Areas
		{
			// A fresh object[] is returned on each read, so a COM client that modifies it does not
			// change the filter.
			get { return Areas.Cast<object>().ToArray(); }
			set
			{
				Always.RequiresAllNotNull(value, nameof(value));
				// The null check runs before the cast, so a null element fails with the argument
				// exception rather than surviving Cast.
				Areas = value.Cast<AENodeDescriptor>().ToArray();
			}
		}

		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Array of event category IDs of interest.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		object[] _AESubscriptionFilter.Categories
		{
			// Each category is narrowed to int before boxing, so COM clients receive 32-bit
			// integers rather than the stored longs.
			get { return Categories.Select(l => (object) (int) l).ToArray(); }
			set
			{
				Always.RequiresAllNotNull(value, nameof(value));
				// Each element is converted with Convert.ToUInt32 and then widened to long. A
				// negative value, or one above UInt32.MaxValue, throws OverflowException, so COM
				// callers cannot store negative category IDs this way. For example, a boxed short
				// 5 becomes 5L, and -1 throws.
				Categories = value.Select(i => (long) Convert.ToUInt32(i)).ToArray();
			}
		}
		/// <remarks/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		object[] _AESubscriptionFilter.Sources
		{
			// As for Areas, a fresh array is returned on each read.
			get { return Sources.Cast<object>().ToArray(); }
			set
			{
				Always.RequiresAllNotNull(value, nameof(value));
				// Same checks as the Areas member. A new array is built, so the caller's object[]
				// is not kept.
				Sources = value.Cast<AENodeDescriptor>().ToArray();
			}
		}
		// This exposes the runtime type through the COM interface.
		Type _AESubscriptionFilter.GetType()
		{
			return base.GetType();
		}
		#endregion

		#region Overridden XML Serialization

		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Elements are read in the same order WriteXmlElement writes them, after the base
			// content. An absent element falls back to its default, which is how the skipped empty
			// arrays and default values round-trip. The values pass through the property setters,
			// so out-of-range severities in XML throw.
			Areas = reader.DeserializeWithDefault<AENodeDescriptor[]>("Areas", XmlNs, Array.Empty<AENodeDescriptor>());
			Categories = reader.DeserializeWithDefault<long[]>("Categories", XmlNs, Array.Empty<long>());
			EventTypes = reader.DeserializeWithDefault("EventTypes", XmlNs, DefaultEventTypes);
			HighSeverity = reader.ReadElementContentAsIntWithDefault("HighSeverity", XmlNs, DefaultHighSeverity);
			LowSeverity = reader.ReadElementContentAsIntWithDefault("LowSeverity", XmlNs, DefaultLowSeverity);
			Sources = reader.DeserializeWithDefault<AENodeDescriptor[]>("Sources", XmlNs, Array.Empty<AENodeDescriptor>());
		}

		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Empty arrays are omitted; the reader restores them as empty arrays.
			if (ShouldSerializeAreas())
				writer.Serialize("Areas", XmlNs, Areas);
			if (ShouldSerializeCategories())
				writer.Serialize("Categories", XmlNs, Categories);
			// Default values are left out of the output; the matching reader calls supply the same
			// defaults.
			writer.SerializeWithDefault("EventTypes", XmlNs, EventTypes, DefaultEventTypes);
			writer.WriteElementStringAsIntWithDefault("HighSeverity", XmlNs, HighSeverity, DefaultHighSeverity);
			writer.WriteElementStringAsIntWithDefault("LowSeverity", XmlNs, LowSeverity, DefaultLowSeverity);
			if (ShouldSerializeSources())
				writer.Serialize("Sources", XmlNs, Sources);
		}

		/// <summary>
		/// The namespace URI for this class (used at XML serialization).
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string XmlNs => this.DataContractStaticNamespace();

		#endregion

		#region Private Methods

		[NotNull]
		private AESubscriptionFilter DeepClone()
		{
			// This is a deep copy through the copying constructor, which builds new arrays, a new
			// AEEventType and new node descriptors.
			return new AESubscriptionFilter(this);
		}

		// Array comparison is sequence-based, so order matters: sources [a, b] and [b, a] are
		// unequal. The elements are compared with their own Equals.
		private bool Equals([NotNull]AESubscriptionFilter other)
		{
			// ReSharper disable EmbeddedStatementNotOnItsOwnLine, IfStatementWithIdenticalBranches
			if (other.EventTypes != EventTypes)
				return false;
			if (!other.Categories.SequenceEqual(Categories))
				return false;
			if (other.LowSeverity != LowSeverity)
				return false;
			if (other.HighSeverity != HighSeverity)
				return false;
			if (!other.Areas.SequenceEqual(Areas))
				return false;
			if (!other.Sources.SequenceEqual(Sources))
				return false;
			return true;
			// ReSharper restore EmbeddedStatementNotOnItsOwnLine, IfStatementWithIdenticalBranches
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		// Reset...() method and should-serialize method

		/// <summary>
		/// Resets the <see cref="Areas"/> property value.
		/// </summary>
		private void ResetAreas()
		{
			// Reset and ShouldSerialize methods are found by name by component designers, so
			// renaming them breaks that pairing even though they are private.
			Areas = DefaultAreas;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Areas"/> property value should be serialized.
		/// </summary>
		/// <returns><c>false</c> if the property should not be serialized, otherwise <c>true</c>.</returns>
		private bool ShouldSerializeAreas()
		{
			// An empty array counts as the default and is not written.
			return Areas.Length != 0;
		}


		/// <summary>
		/// Resets the <see cref="Categories"/> property value.
		/// </summary>
		private void ResetCategories()
		{
			Categories = DefaultCategories;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Categories"/> property value should be serialized.
		/// </summary>
		/// <returns><c>false</c> if the property should not be serialized, otherwise <c>true</c>.</returns>
		private bool ShouldSerializeCategories()
		{
			return Categories.Length != 0;
		}

		/// <summary>
		/// Resets the <see cref="EventTypes"/> property value.
		/// </summary>
		private void ResetEventTypes()
		{
			EventTypes = DefaultEventTypes;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="EventTypes"/> property value should be serialized.
		/// </summary>
		/// <returns><c>false</c> if the property should not be serialized, otherwise <c>true</c>.</returns>
		private bool ShouldSerializeEventTypes()
		{
			// The comparison uses AEEventType's != operator against a newly built default.
			return EventTypes != DefaultEventTypes;
		}


		/// <summary>
		/// Resets the <see cref="Sources"/> property value.
		/// </summary>
		private void ResetSources()
		{
			Sources = DefaultSources;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Sources"/> property value should be serialized.
		/// </summary>
		/// <returns><c>false</c> if the property should not be serialized, otherwise <c>true</c>.</returns>
		private bool ShouldSerializeSources()
		{
			return Sources.Length != 0;
		}
		#endregion
	}
}
