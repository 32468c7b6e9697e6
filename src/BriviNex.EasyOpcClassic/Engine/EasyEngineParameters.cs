using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Engine.ComTypes;


namespace BriviNex.EasyOpc.Engine
{
/// <summary>
///. Parameters for Easy OPC engine.
/// </summary>
[Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
[DisplayName("Easy OPC Engine Parameters")]
[Guid("1194FFB4-8AFB-42C6-8BE0-B9043662B41B")]
[InstancesAttribute("BriviNex.EasyOpcFactory.Engine.EasyEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InstancesAttribute(typeof(EasyEngineParameters))]
[MembersFromAttribute(typeof(_Parameters))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[ComVisible(true)]
[ComDefaultInterface(typeof(_EasyEngineParameters))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Serializable]
public class EasyEngineParameters : Parameters, _EasyEngineParameters, INotifyPropertyChanged
{
	// === CONSTANTS ===
	public const int DefaultDefaultEventQueueSize = 100000;
	// Used both as the initial field value and as the value substituted when the XML element is
	// absent. The writer also receives it as its default argument.
	public const int DefaultGarbageCollectionPeriod = 2000;
	// Used as the initial field value, as the fallback when reading XML, and as the default
	// argument when writing XML.
	public const int DefaultWorkerSleepDelay = 100;

	// === VARIABLES ===

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _defaultEventQueueSize = DefaultDefaultEventQueueSize;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _garbageCollectionPeriod = DefaultGarbageCollectionPeriod;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _workerSleepDelay = DefaultWorkerSleepDelay;

	// === METHODS ===

	/// <summary>
	///. Initializes a new instance of the <see cref="EasyEngineParameters"/> class.
	/// </summary>
	[ThrowsNothing]
	public EasyEngineParameters()
	{
	}

	/// <summary>
	///. Initializes a new instance of the <see cref="EasyEngineParameters"/> class.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
		: base(Always.PassThroughNonNull(engineParameters, "engineParameters"))
	{
		// A null source throws ArgumentNullException before any field is read; the base copy
		// constructor copies the base values, then this class's own values follow.
		Always.RequiresNotNull(engineParameters, "engineParameters");
		// The fields are assigned directly, bypassing the setters, so copying raises no
		// PropertyChanged event. This relies on the source already holding validated values.
		_defaultEventQueueSize = engineParameters.DefaultEventQueueSize;
		_garbageCollectionPeriod = engineParameters.GarbageCollectionPeriod;
		_workerSleepDelay = engineParameters.WorkerSleepDelay;
	}

	/// <summary>
	///. Initializes a new instance of the <see cref="EasyEngineParameters"/> object.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected EasyEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, "info"), context)
	{
		// Properties are restored through their setters, so a stream holding zero or a negative
		// value throws here instead of producing an invalid instance. The order differs from the
		// field declarations, but the values are read by name, so the order has no effect on the
		// result.
		GarbageCollectionPeriod = info.GetInt32("GarbageCollectionPeriod");
		WorkerSleepDelay = info.GetInt32("WorkerSleepDelay");
		DefaultEventQueueSize = info.GetInt32("DefaultEventQueueSize");
	}

	/// <summary>
	///. Default object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ThrowsNothing]
	public static EasyEngineParameters Default
	{
        // A fresh instance is returned on each access, so changing it never affects other callers.
        get { return new EasyEngineParameters(); }
    }

	/// <summary>
	/// Determines the equality of two <see cref="EasyEngineParameters"/> objects for the equality operator ( == ).
	/// </summary>
	/// <param name="engineParameters1">First <see cref="EasyEngineParameters"/> object.</param>
	/// <param name="engineParameters2">Second <see cref="EasyEngineParameters"/> object.</param>
	/// <returns>true if the instances are equal; otherwise, false.</returns>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
    {
		// Reference equality handles the case where both are null, and the case where both are the
		// same instance, before any member access.
		if ((Object)engineParameters1 == (Object)engineParameters2)
			return true;
		// Exactly one side is null here, and the pair is treated as unequal.
		if ((((Object)engineParameters1 == null)) || ((Object)engineParameters2 == null))
			return false;
        return engineParameters1.Equals(engineParameters2);
    }

	/// <summary>
	/// Determines the inequality of two <see cref="EasyEngineParameters"/> objects for the inequality operator ( != ).
	/// </summary>
	/// <param name="engineParameters1">First <see cref="EasyEngineParameters"/> object.</param>
	/// <param name="engineParameters2">Second <see cref="EasyEngineParameters"/> object.</param>
	/// <returns>true if the instances are not equal; otherwise, false.</returns>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
	{
		return !(engineParameters1 == engineParameters2);
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, "info");	
		// Base data is written first, mirroring the serialization constructor, which calls the
		// base constructor before reading these values.
		base.GetObjectData(info, context);
		// The keys must match the names read by the serialization constructor; renaming one breaks
		// loading of existing binary data.
		info.AddValue("GarbageCollectionPeriod", GarbageCollectionPeriod);
		info.AddValue("WorkerSleepDelay", WorkerSleepDelay);
		info.AddValue("DefaultEventQueueSize", DefaultEventQueueSize);
	}

	/// <summary>
	/// Garbage collection period. Number of milliseconds.
	/// </summary>
	[DataMember]
	[Description("Garbage collection period. Number of milliseconds.")]
	[Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[DefaultValue(DefaultGarbageCollectionPeriod)]
	[DisplayName("Garbage Collection Period")]
	[InvalidValue(-2147483648, typeof(ArgumentException))]
	[InvalidValue(0, typeof(ArgumentException))]
	[PropertyBehavior(true)]
	[ValidValue(-1)]
	[ValidValue(+1)]
	[ValidValue(2222)]
	[ValidValue(33333333)]
	[ValidValue(+2147483647)]
	[ValueLimits(-1, +2147483647)]
	public Int32 GarbageCollectionPeriod
	{
		[ThrowsNothing]
		get { return _garbageCollectionPeriod; }

		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Zero is rejected here while -1 is accepted, per the ValidValue and ValueLimits
			// attributes. This check therefore differs from the strictly-positive checks on the
			// other two properties.
			TimeoutUtilities.ValidateNonzeroTimeout(value, "value");
			// Assigning the current value again is a no-op and raises no PropertyChanged event.
			if (value == _garbageCollectionPeriod)
				return;
			_garbageCollectionPeriod = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Worker sleep delay. Number of milliseconds.
	/// </summary>
	[DataMember]
	[Description("Worker sleep delay. Number of milliseconds.")]
	[Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[DefaultValue(DefaultWorkerSleepDelay)]
	[DisplayName("Worker Sleep Delay")]
	[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
	[PropertyBehavior(true)]
	[ValidValue(+1)]
	[ValidValue(2222)]
	[ValidValue(33333333)]
	[ValidValue(+2147483647)]
	[ValueLimits(+1, +2147483647)]
	public Int32 WorkerSleepDelay
	{
		[ThrowsNothing]
		get { return _workerSleepDelay; }

		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Only 1 and above are allowed; 0, -1 and Int32.MinValue throw
			// ArgumentOutOfRangeException.
			Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
			if (value == _workerSleepDelay)
				return;
			_workerSleepDelay = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Default event queue size.
	/// </summary>
	[DataMember]
	[Description("Default event queue size.")]
	[DefaultValue(DefaultDefaultEventQueueSize)]
	[DisplayName("Default Event Queue Size")]
	[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
	[PropertyBehavior(true)]
	[ValidValue(+1)]
	[ValidValue(2222)]
	[ValidValue(33333333)]
	[ValidValue(+2147483647)]
	[ValueLimits(+1, +2147483647)]
	public Int32 DefaultEventQueueSize
	{
		[ThrowsNothing]
		get { return _defaultEventQueueSize; }

		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The smallest queue size allowed is 1; zero or any negative value throws
			// ArgumentOutOfRangeException.
			Always.Requires<ArgumentOutOfRangeException>(value >= 1, "value");
			if (value == _defaultEventQueueSize)
				return;
			_defaultEventQueueSize = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Determines whether the specified System.Object is equal to the current EasyEngineParameters.
	/// </summary>
	/// <param name="obj">Object to make the comparison with.</param>
	/// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// The exact runtime types are compared, so a derived instance never equals a base instance
		// even if every value matches. This keeps Equals symmetric.
		if (obj == null || GetType() != obj.GetType()) return false;
		return Equals((EasyEngineParameters)obj);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// XOR of the three values keeps the hash consistent with Equals, which compares the same
		// three values. Equal values cancel out: with period 100 and delay 100, those two
		// contribute 0, leaving only the queue size.
		return DefaultEventQueueSize.GetHashCode() ^
			   GarbageCollectionPeriod.GetHashCode() ^
			   WorkerSleepDelay.GetHashCode();
	}

	/// <summary>
	/// Creates a copy of the object.
	/// </summary>
	[ThrowsNothing]
	public override Object Clone()
    {
        // The copy has no PropertyChanged subscribers, because the copy constructor never copies
        // the event.
        return DeepClone();
    }

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	[field: NonSerialized]
	[Description("Occurs when a property value changes.")]
	[DisplayName("Property Changed")]
	public event PropertyChangedEventHandler PropertyChanged;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EasyEngineParameters.DisplayString
	{
		[ThrowsNothing]
		get { return ToString(); }
	}

	// This member is excluded from data contract serialization and delegates to the StandardName
	// held by the base class.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string _EasyEngineParameters.StandardName
	{
		[ThrowsNothing]
		get { return ((_Parameters)this).StandardName; }

		[Throws(typeof(ArgumentException))]
		set { ((_Parameters)this).StandardName = value; }
	}

	// === METHODS ===

	/// <summary>
	/// Determines whether the specified EasyEngineParameters instance is equal to another one.
	/// </summary>
	/// <param name="other">The EasyEngineParameters instance to compare with the current instance.</param>
	/// <returns>true if the specified EasyEngineParameters instance is equal to the current one; otherwise false.</returns>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] EasyEngineParameters other)
	{
		Always.RequiresNotNull(other, "other");
		// The base comparison runs first, so state held by Parameters also takes part in equality.
		return base.Equals(other) &&
			   (other.DefaultEventQueueSize == DefaultEventQueueSize) &&
			   (other.GarbageCollectionPeriod == GarbageCollectionPeriod) &&
			   (other.WorkerSleepDelay == WorkerSleepDelay);
	}

	// A null name is passed through to subscribers as a request to refresh all properties.
	[ThrowsNothing]
	protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
	{ 
		// Can be null, signalling all properties are to be rereshed.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof (XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, "reader");
		base.ReadXmlElement(reader);
		// Each value goes through its property setter, so an out-of-range element in the XML
		// throws. A missing element falls back to the class default. The reads must match the
		// element order written by WriteXmlElement, and must come after the base content.
		DefaultEventQueueSize = reader.ReadElementContentAsIntWithDefault("DefaultEventQueueSize", XmlNs, DefaultDefaultEventQueueSize);
		GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", XmlNs, DefaultGarbageCollectionPeriod);
		WorkerSleepDelay = reader.ReadElementContentAsIntWithDefault("WorkerSleepDelay", XmlNs, DefaultWorkerSleepDelay);
	}

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, "writer");
		base.WriteXmlElement(writer);
		// Writes the elements in a fixed order that ReadXmlElement expects: DefaultEventQueueSize,
		// GarbageCollectionPeriod, WorkerSleepDelay. Reordering these breaks round-tripping of
		// previously saved XML.
		writer.WriteElementStringAsIntWithDefault("DefaultEventQueueSize", XmlNs, DefaultEventQueueSize, DefaultDefaultEventQueueSize);
		writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", XmlNs, GarbageCollectionPeriod, DefaultGarbageCollectionPeriod);
		writer.WriteElementStringAsIntWithDefault("WorkerSleepDelay", XmlNs, WorkerSleepDelay, DefaultWorkerSleepDelay);
	}

	// The namespace is taken from the data contract of the runtime type, so reading and writing
	// always use the same namespace.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		[ThrowsNothing]
		get { return ObjectUtilities.DataContractStaticNamespace(this); }
	}

	/// <summary>
	/// Creates a deep copy of the object (if applicable).
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	private EasyEngineParameters DeepClone()
	{
		return new EasyEngineParameters(this);
	}

	// === OBJECT INVARIANT ===

	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// Explicit implementation that exposes the runtime type through the COM interface.
	Type _EasyEngineParameters.GetType()
	{
		return GetType();
	}
}
}
