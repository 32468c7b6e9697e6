/*
 * Holds three browsing flags (ManualNodes, MultiSelect, ShowListBranches) and gives them change
 * notification, value equality, cloning, binary serialization and XML reading and writing. Every
 * constructor ends in the private three-flag constructor, which assigns through the property
 * setters. Each setter raises PropertyChanged only when the stored value actually changes.
 * GetObjectData and the serialization constructor share the same three key names, and
 * WriteXmlElement and ReadXmlElement handle the three elements in the same order after the base
 * element content, so each pair must be changed together.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;


#pragma warning disable 1591

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
/// <summary>
/// Determines the user browsing mode.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Determines the user browsing mode.")]
[Designable]
[DisplayName("Browse Mode")]
[Instances("BriviNex.BaseLibFactory.Forms.Browsing.BrowseModeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(BrowseMode))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class BrowseMode: Parameters, INotifyPropertyChanged
{
	#region Constructors

	/// <summary>
	/// Creates a new instance.
	/// </summary>
	public BrowseMode()
		: this(false, DefaultManualNodes, DefaultShowListBranches)
	{
	}

	/// <summary>
	/// Creates a new instance initialized with values of an existing one.
	/// </summary>
	/// <param name="browseMode">An existing instance to initialize values from.</param>
	public BrowseMode([NotNull] BrowseMode browseMode)
		: this(Always.PassThroughNonNull(browseMode, nameof(browseMode)).MultiSelect,
			browseMode.ManualNodes, browseMode.ShowListBranches)
	{
	}

	// Deserialization constructor that restores the three flags from the keys GetObjectData
	// writes. SerializationInfo.GetBoolean throws a SerializationException if a key is missing, so
	// a stream without any one of the three flags fails to load.
	[SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]
	protected BrowseMode([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		Always.RequiresNotNull(info, nameof(info));
		// Assigning through the setters may call OnPropertyChanged, but PropertyChanged is a
		// non-serialized field that no one can have subscribed to yet, so no handler runs.
		ManualNodes = info.GetBoolean("ManualNodes");
		MultiSelect = info.GetBoolean("MultiSelect");
		ShowListBranches = info.GetBoolean("ShowListBranches");
	}

	// Target of the default and copy constructors. Field initializers have already stored the
	// defaults, so a setter here only reports a change when the argument differs. For example, the
	// default constructor passes false, true, true, which matches all three defaults, so no setter
	// detects a change.
	private BrowseMode(bool multiSelect, bool manualNodes, bool showListBranches)
	{
		ManualNodes = manualNodes;
		MultiSelect = multiSelect;
		ShowListBranches = showListBranches;
	}

	#endregion

	#region Static properties

	/// <summary>
	/// Gets an instance of this class with all properties set to default
	/// values.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static BrowseMode Default => new BrowseMode();

	#endregion

	#region Operators

	// Uses static object.Equals: two nulls compare equal, a single null compares unequal, the same
	// reference compares equal, and anything else goes to the Equals(object) override.
	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	public static bool operator ==([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
	{
		return Equals(left, right);
	}

	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	public static bool operator !=([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
	{
		return !Equals(left, right);
	}

	#endregion

	#region Properties

	// Shared by the DefaultValue attributes, the default constructor and the XML read and write
	// calls, so changing it changes all of them at once.
	public const bool DefaultManualNodes = true;

	/// <summary>
	/// Determines whether the user will be allowed to add nodes manually.
	/// </summary>
	[DefaultValue(DefaultManualNodes)]
	[Description("Determines whether the user will be allowed to add nodes manually.")]
	[DisplayName("Manual Nodes")]
	[PropertyBehavior(true)]
	[ValidValue(true)]
	[ValidValue(false)]
	public bool ManualNodes
	{
		get => _manualNodes;
		set
		{
			// Skipping equal assignments keeps repeated sets from raising PropertyChanged.
			if(value != _manualNodes)
			{
				_manualNodes = value;
				OnPropertyChanged();
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DefaultValue(DefaultManualNodes)]
	private bool _manualNodes = DefaultManualNodes;

	// Default for MultiSelect. The default constructor passes the literal false instead of this
	// constant.
	public const bool DefaultMultiSelect = false;

	/// <summary>
	/// Determines whether the dialog allows the user to select multiple nodes as output.
	/// </summary>
	[Category("Mode")]
	[DefaultValue(DefaultMultiSelect)]
	[Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
	[DisplayName("Multi-select")]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[ValidValue(true)]
	[ValidValue(false)]
	public bool MultiSelect
	{
		get => _multiSelect;
		set
		{
			if(value != _multiSelect)
			{
				_multiSelect = value;
				OnPropertyChanged();
			}
		}
	}

	// The initializer matters because the private constructor compares against this field before
	// assigning.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DefaultValue(DefaultMultiSelect)]
	private bool _multiSelect = DefaultMultiSelect;

	public const bool DefaultShowListBranches = true;

	/// <summary>
	/// Determines whether the list view will also show the browseable tree branches.
	/// </summary>
	[DefaultValue(DefaultShowListBranches)]
	[Description("Determines whether the list view will also show the browseable tree branches.")]
	[DisplayName("Show List Branches")]
	[PropertyBehavior(true)]
	[ValidValue(true)]
	[ValidValue(false)]
	public bool ShowListBranches
	{
		get => _showListBranches;
		set
		{
			if(value != _showListBranches)
			{
				_showListBranches = value;
				OnPropertyChanged();
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DefaultValue(DefaultShowListBranches)]
	private bool _showListBranches = DefaultShowListBranches;

	#endregion



	#region Public Methods

	// Requires the exact same runtime type, so a derived instance never equals a plain BrowseMode
	// even when all the flags match. This keeps the comparison symmetric.
	public override bool Equals(object obj)
	{
		if(ReferenceEquals(null, obj))
		{
			return false;
		}
		if(ReferenceEquals(this, obj))
		{
			return true;
		}
		if(obj.GetType() != GetType())
		{
			return false;
		}
		// The cast is safe here because null and type mismatches have already returned.
		return Equals((BrowseMode)obj);
	}

	// Starts from the base hash and folds in each flag by multiplying by 397 and XOR-ing. bool
	// hashes as 1 or 0, so with base hash h and ManualNodes true the first step gives (h*397)^1.
	// Unchecked lets the multiplication wrap around instead of throwing on overflow.
	public override int GetHashCode()
	{
		unchecked
		{
			var hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ ManualNodes.GetHashCode();
			hashCode = (hashCode * 397) ^ MultiSelect.GetHashCode();
			hashCode = (hashCode * 397) ^ ShowListBranches.GetHashCode();
			return hashCode;
		}
	}

	// Goes through the copy constructor, which copies the three flags into a new instance.
	// Subscribers to PropertyChanged are not copied.
	public override object Clone()
	{
		return DeepClone();
	}

	#endregion

	#region Protected Methods

	// NonSerialized on the backing field keeps subscribers out of binary serialization, so a
	// deserialized instance starts with no handlers.
	[Description("Notifies clients that a property value has changed.")]
	[DisplayName("Property Changed")]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data
	/// needed to serialize the current <see cref="Parameters"/>.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination for this serialization.</param>
	[SuppressMessage("ReSharper", "NotResolvedInText")]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// Base data is written first. The key names below must match the ones read in the
		// serialization constructor.
		base.GetObjectData(info, context);
		info.AddValue("ManualNodes", ManualNodes);
		info.AddValue("MultiSelect", MultiSelect);
		info.AddValue("ShowListBranches", ShowListBranches);
	}

	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	protected bool Equals([NotNull] BrowseMode other)
	{
		// Callers must rule out null first. Equals(object) does this before delegating here.
		Always.RequiresNotNull(other, nameof(other));

		// All three flags and the base comparison must agree for the result to be true.
		return base.Equals(other)
			&& ManualNodes == other.ManualNodes
			&& MultiSelect == other.MultiSelect
			&& ShowListBranches == other.ShowListBranches;
	}

	// CallerMemberName fills in the calling setter's name, so the MultiSelect setter reports
	// "MultiSelect" without passing it.
	protected void OnPropertyChanged([NotNull] [CallerMemberName] string propertyName = "")
	{
		Always.RequiresNotNull(propertyName, nameof(propertyName));

		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	// Reads the base content first, then the three elements in the order WriteXmlElement writes
	// them. Each element is read under XmlNs with its Default constant passed alongside it.
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		base.ReadXmlElement(reader);
		ManualNodes = reader.ReadElementContentAsBooleanWithDefault("ManualNodes", XmlNs, DefaultManualNodes);
		MultiSelect = reader.ReadElementContentAsBooleanWithDefault("MultiSelect", XmlNs, DefaultMultiSelect);
		ShowListBranches = reader.ReadElementContentAsBooleanWithDefault("ShowListBranches", XmlNs, DefaultShowListBranches);
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		base.WriteXmlElement(writer);
		// The current value and its default constant are both passed. The element order here must
		// stay in step with ReadXmlElement.
		writer.WriteElementStringAsBooleanWithDefault("ManualNodes", XmlNs, ManualNodes, DefaultManualNodes);
		writer.WriteElementStringAsBooleanWithDefault("MultiSelect", XmlNs, MultiSelect, DefaultMultiSelect);
		writer.WriteElementStringAsBooleanWithDefault("ShowListBranches", XmlNs, ShowListBranches, DefaultShowListBranches);
	}

	#endregion

	#region Private Properties

	// Recomputed on every access from ObjectUtilities for BrowseMode, so reading and writing use
	// the same namespace.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<BrowseMode>(this);

	#endregion

	#region Private Methods

	[NotNull]
	private BrowseMode DeepClone()
	{
		// Relies on the copy constructor's null check and flag copying.
		return new BrowseMode(this);
	}

	#endregion
}

#pragma warning restore 1591

}
