/*
 * Describes one node picked during OPC Classic browsing by bundling a server descriptor, Data
 * Access node and property descriptors and an access path with Alarms&Events category and
 * attribute IDs, condition and subcondition names and an Alarms&Events node descriptor. The
 * constructors check their arguments, and the copy constructor gives the copy its own nested
 * descriptor objects. Each descriptor-typed setter moves this object's PropertyChanged
 * subscription from the old nested object to the new one, then raises its own change notification.
 * Equality goes through a typed Equals, and the hash code mixes the nine values in a fixed order.
 * The object can be written to binary SerializationInfo, to XML (read and write must handle
 * elements in the same order) and to a COM interface, which maps the 64-bit IDs to 32-bit integers
 * and null strings to the default constants.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using System.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
	/// ----------------------------------------------------------------------------------------
	/// <summary>
	/// Contains descriptor (an object specifying a node) for OPC "Classic" user browsing.
	/// </summary>
	/// ----------------------------------------------------------------------------------------
	[ComVisible(true)]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Guid("53C9181C-2F63-476E-ABB2-5CE6EA4337CE")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_OpcBrowseNodeDescriptor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[CLSCompliant(true)]
	[Serializable]
	[Description("Contains descriptor (an object specifying a node) for OPC \"Classic\" user browsing.")]
	[Designable]
	[KnownType(typeof(AENodeDescriptor))]
	[KnownType(typeof(DANodeDescriptor))]
	[KnownType(typeof(DAPropertyDescriptor))]
	[KnownType(typeof(ServerDescriptor))]
	[Instances("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseNodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(OpcBrowseNodeDescriptor))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class OpcBrowseNodeDescriptor : Info, _OpcBrowseNodeDescriptor, ICloneable, INotifyPropertyChanged
	{
		// Defaults used by the parameterless constructor and by the DefaultValue attributes below,
		// so a designer treats a property holding one of these values as unchanged and does not
		// persist it.
		public const long DefaultAttributeId = 0;
		public const long DefaultCategoryId = 0;
		public const string DefaultDAAccessPath = "";
		public const string DefaultConditionName = "";
		public const string DefaultSubconditionName = "";

		// Backing field read by AEAttributeId; the COM interface member exposes it as an int.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _aeAttributeId;

		// Backing field read by AECategoryId; the COM interface member exposes it as an int.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _aeCategoryId;

		// Each NotNull field must be non-null whenever _constructed is true, as ObjectInvariant
		// states.
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _aeConditionName;

		// Nested descriptor; while _constructed is true this instance listens to its
		// PropertyChanged through AENodeDescriptorOnPropertyChanged, and the setter moves that
		// subscription when the field is replaced.
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private AENodeDescriptor _aeNodeDescriptor;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _aeSubconditionName;

		// Gates the event subscriptions in the descriptor setters and every ObjectInvariant check;
		// being readonly, it can only be given a value in a constructor.
		private readonly bool _constructed;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _daAccessPath;

		// Nested Data Access node descriptor, listened to through
		// DANodeDescriptorOnPropertyChanged while _constructed is true.
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private DANodeDescriptor _daNodeDescriptor;

		// Nested Data Access property descriptor, listened to through
		// DAPropertyDescriptorOnPropertyChanged while _constructed is true.
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private DAPropertyDescriptor _daPropertyDescriptor;


		// Nested server descriptor, listened to through ServerDescriptorOnPropertyChanged while
		// _constructed is true.
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private ServerDescriptor _serverDescriptor;


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// ----------------------------------------------------------------------------------------

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseNodeDescriptor()
			: this(DefaultServerDescriptor,
				DefaultDANodeDescriptor,
				DefaultDAPropertyDescriptor,
				DefaultDAAccessPath,
				DefaultCategoryId,
				DefaultConditionName,
				DefaultSubconditionName,
				DefaultAttributeId,
				DefaultAENodeDescriptor)
		{
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="browseNodeDescriptor">
		/// Instance of <see cref="OpcBrowseNodeDescriptor"/> that is used to initialize
		/// this newly created instance.
		/// </param>
		/// ----------------------------------------------------------------------------------------

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OpcBrowseNodeDescriptor([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor)
			: this(
				new ServerDescriptor(browseNodeDescriptor.ServerDescriptor),
				new DANodeDescriptor(browseNodeDescriptor.DANodeDescriptor),
				new DAPropertyDescriptor(browseNodeDescriptor.DAPropertyDescriptor),
				browseNodeDescriptor.DAAccessPath,
				browseNodeDescriptor.AECategoryId,
				browseNodeDescriptor.AEConditionName,
				browseNodeDescriptor.AESubconditionName,
				browseNodeDescriptor.AEAttributeId,
				new AENodeDescriptor(browseNodeDescriptor.AENodeDescriptor))
		{
			// The nested descriptors are rebuilt with their own copy constructors, so the copy and
			// the source do not share nested objects; strings and IDs are passed as they are,
			// strings being immutable.
			ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// ----------------------------------------------------------------------------------------

		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ae")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseNodeDescriptor([NotNull] ServerDescriptor serverDescriptor,
			[NotNull] DANodeDescriptor daNodeDescriptor, [NotNull] DAPropertyDescriptor daPropertyDescriptor,
			[NotNull] string daAccessPath,
			long aeCategoryId, [NotNull] string aeConditionName, [NotNull] string aeSubconditionName,
			long aeAttributeId, [NotNull] AENodeDescriptor aeNodeDescriptor)
		{
			// Arguments are checked in parameter order, so with several bad arguments the
			// exception names the first one; for example a null daNodeDescriptor together with a
			// category ID of -1 reports daNodeDescriptor.
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(daNodeDescriptor, "daNodeDescriptor");
			ContractUtils.RequiresNotNull(daPropertyDescriptor, "daPropertyDescriptor");
			ContractUtils.RequiresNotNull(daAccessPath, "daAccessPath");
			// Per the attributes on AECategoryId, 0 through 4294967295 (the unsigned 32-bit range)
			// is listed as valid, while values such as -1 or 4294967296 are listed as raising
			// ArgumentOutOfRangeException.
			AEUtilities.ValidateCategoryId(aeCategoryId, "aeCategoryId");
			ContractUtils.RequiresNotNull(aeConditionName, "aeConditionName");
			ContractUtils.RequiresNotNull(aeSubconditionName, "aeSubconditionName");
			// Same range rule as the category ID, applied to the attribute ID.
			AEUtilities.ValidateAttributeId(aeAttributeId, "aeAttributeId");
			ContractUtils.RequiresNotNull(aeNodeDescriptor, "aeNodeDescriptor");
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Implementation of deserializing constructor for <see cref="ISerializable"/> interface.
		/// </summary>
		/// <param name="info">
		/// Serialization information.
		/// </param>
		/// <param name="context">
		/// Context (unused).
		/// </param>
		/// ----------------------------------------------------------------------------------------

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected OpcBrowseNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base constructor receives info before this check runs; this type's own values
			// are stored under the property-name keys written in GetObjectData.
			ContractUtils.RequiresNotNull(info, "info");
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// The default instance of <see cref="OpcBrowseNodeDescriptor"/>.
		/// </summary>
		/// ----------------------------------------------------------------------------------------

		[NotNull]
		public static OpcBrowseNodeDescriptor Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();

				return default(OpcBrowseNodeDescriptor);
			}
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Indicates whether two specified <see cref="OpcBrowseNodeDescriptor"/> instances are equal.
		/// </summary>
		/// <param name="left">The first instance.</param>
		/// <param name="right">The second instance.</param>
		/// <returns>
		/// True if the instances are equal, otherwise false.
		/// </returns>
		/// ----------------------------------------------------------------------------------------

		public static bool operator ==([CanBeNull] OpcBrowseNodeDescriptor left,
			[CanBeNull] OpcBrowseNodeDescriptor right)
		{
			// Static object.Equals returns true when both are null or the same reference, false
			// when only one is null, and otherwise calls left's virtual Equals(object), so the
			// exact-type check there applies.
			return Equals(left, right);
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Indicates whether two specified <see cref="OpcBrowseNodeDescriptor"/> instances are not equal.
		/// </summary>
		/// <param name="left">The first instance.</param>
		/// <param name="right">The second instance.</param>
		/// <returns>
		/// True if the instances are not equal, otherwise false.
		/// </returns>
		/// ----------------------------------------------------------------------------------------

		public static bool operator !=([CanBeNull] OpcBrowseNodeDescriptor left,
			[CanBeNull] OpcBrowseNodeDescriptor right)
		{
			// Defined as the exact negation of ==, so the two operators always agree.
			return !Equals(left, right);
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Contains information necessary to identify an OPC Data Access node, such as its Item Id.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(DANodeDescriptor))]
		[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[Description("Contains information necessary to identify an OPC Data Access node, " +
			"such as its Item Id.")]
		[DataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DANodeDescriptor DANodeDescriptor
		{
			get { return _daNodeDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// The early return skips re-subscription and the notification when the same
				// descriptor, by that type's == operator, is assigned again.
				if (value == _daNodeDescriptor)
					return;
				// Unhook from the old object before replacing it; otherwise changes to a
				// descriptor no longer held here would still reach this instance's handler, and
				// the old object would keep a reference to this one. The null test covers a field
				// not yet set.
				if (_constructed && _daNodeDescriptor != null)
					_daNodeDescriptor.PropertyChanged -= DANodeDescriptorOnPropertyChanged;
				_daNodeDescriptor = value;
				// Subscribe only when _constructed is true, matching the guard on the unsubscribe
				// above so the two stay paired.
				if (_constructed)
					_daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
				// CallerMemberName fills in the property name, so listeners receive
				// "DANodeDescriptor".
				OnPropertyChanged();
			}
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Contains information necessary to identify an OPC property.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(DAPropertyDescriptor))]
		[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[Description("Contains information necessary to identify an OPC property.")]
		[DataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DAPropertyDescriptor DAPropertyDescriptor
		{
			get { return _daPropertyDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Same replace-and-resubscribe sequence as DANodeDescriptor, using
				// DAPropertyDescriptorOnPropertyChanged; listeners receive "DAPropertyDescriptor".
				if (value == _daPropertyDescriptor)
					return;
				if (_constructed && _daPropertyDescriptor != null)
					_daPropertyDescriptor.PropertyChanged -= DAPropertyDescriptorOnPropertyChanged;
				_daPropertyDescriptor = value;
				if (_constructed)
					_daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
				OnPropertyChanged();
			}
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Specifies the access path for the OPC item.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[DefaultValue(DefaultDAAccessPath)]
		[Description("Specifies the access path for the OPC item.")]
		[DataMember]
		[NotNull]
		public string DAAccessPath
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				return default(string);
			}
			// The COM interface setter replaces null with DefaultDAAccessPath before reaching this
			// check, so only .NET callers can trigger the null rejection.
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Event category ID.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		[InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[DefaultValue(DefaultCategoryId)]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[Description("Event category ID.")]
		[DataMember]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		public long AECategoryId
		{
			get { return _aeCategoryId; }
			// COM callers reach this setter through the int-typed interface member, which converts
			// through uint, so their value always lies in 0..4294967295.
			set { AEUtilities.ValidateCategoryId(value, "value"); }
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Event attribute ID.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		[InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[DefaultValue(DefaultAttributeId)]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEAttributeEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[Description("Event attribute ID.")]
		[DataMember]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		public long AEAttributeId
		{
			get { return _aeAttributeId; }
			// Reached from COM through the same int-to-uint conversion as AECategoryId, so COM
			// values always lie in 0..4294967295.
			set { AEUtilities.ValidateAttributeId(value, "value"); }
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Event condition name.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[DefaultValue(DefaultConditionName)]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEConditionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
			typeof(UITypeEditor))]
		[Description("Event condition name.")]
		[DataMember]
		[NotNull]
		public string AEConditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				return default(string);
			}
			// The COM interface setter replaces null with DefaultConditionName before this check.
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// The name assigned to the event sub-condition.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[DefaultValue(DefaultSubconditionName)]
		[Editor("BriviNex.EasyOpc.Design.AESubconditionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
			typeof(UITypeEditor))]
		[Description("The name assigned to the event sub-condition.")]
		[DataMember]
		[NotNull]
		public string AESubconditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				return default(string);
			}
			// The COM interface setter replaces null with DefaultSubconditionName before this
			// check.
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source).
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(AENodeDescriptor))]
		[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[Description("Contains information necessary to identify an OPC Alarms&Events node "
			+ "(area or source).")]
		[DataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AENodeDescriptor AENodeDescriptor
		{
			get { return _aeNodeDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Same replace-and-resubscribe sequence as DANodeDescriptor, using
				// AENodeDescriptorOnPropertyChanged; listeners receive "AENodeDescriptor".
				if (value == _aeNodeDescriptor)
					return;
				if (_constructed && _aeNodeDescriptor != null)
					_aeNodeDescriptor.PropertyChanged -= AENodeDescriptorOnPropertyChanged;
				_aeNodeDescriptor = value;
				if (_constructed)
					_aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
				OnPropertyChanged();
			}
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Contains information necessary to identify the OPC server.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[ValidValues(typeof(ServerDescriptor))]
		[ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[Description("Contains information necessary to identify the OPC server.")]
		[DataMember]
		public ServerDescriptor ServerDescriptor
		{
			get { return _serverDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Same replace-and-resubscribe sequence as DANodeDescriptor, using
				// ServerDescriptorOnPropertyChanged; listeners receive "ServerDescriptor".
				if (value == _serverDescriptor)
					return;
				if (_constructed && _serverDescriptor != null)
					_serverDescriptor.PropertyChanged -= ServerDescriptorOnPropertyChanged;
				_serverDescriptor = value;
				if (_constructed)
					_serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
				OnPropertyChanged();
			}
		}

		#region 'Object' Type Support

		public override bool Equals(object obj)
		{
			// Null and same-reference cases are settled first, before any type or value
			// comparison.
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact runtime-type comparison means a derived descriptor never equals a base one
			// even with the same values, which keeps equality symmetric.
			if (obj.GetType() != GetType())
				return false;
			// The cast cannot fail here, because the type check above has already matched.
			return Equals((OpcBrowseNodeDescriptor)obj);
		}


		// Protected so derived classes can reuse it; callers must pass a non-null instance, as
		// Equals(object) guarantees before calling it.
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] OpcBrowseNodeDescriptor other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			return default(bool);
		}


		// Combines the nine values with multiply-by-397 then XOR in a fixed order; int overflow
		// wraps in an unchecked context. Example: hashes 1 and 2 for the first two values give
		// 1*397 ^ 2 = 399, while swapped they give 2*397 ^ 1 = 795, so order matters.
		public override int GetHashCode()
		{
			var hashCode = DANodeDescriptor.GetHashCode();
			hashCode = (hashCode*397) ^ DAPropertyDescriptor.GetHashCode();
			hashCode = (hashCode*397) ^ DAAccessPath.GetHashCode();
			// long.GetHashCode XORs the low and high 32-bit halves; for IDs up to 4294967295 the
			// high half is zero, so an ID of 4294967295 contributes -1.
			hashCode = (hashCode*397) ^ AECategoryId.GetHashCode();
			hashCode = (hashCode*397) ^ AEAttributeId.GetHashCode();
			hashCode = (hashCode*397) ^ AEConditionName.GetHashCode();
			hashCode = (hashCode*397) ^ AESubconditionName.GetHashCode();
			hashCode = (hashCode*397) ^ AENodeDescriptor.GetHashCode();
			hashCode = (hashCode*397) ^ ServerDescriptor.GetHashCode();
			return hashCode;
		}

		#endregion

		#region ICloneable Members

		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Returns a copy of this objects.
		/// </summary>
		/// <returns>
		/// A copy of this object.
		/// </returns>
		/// ----------------------------------------------------------------------------------------
		object ICloneable.Clone()
		{
			// The explicit interface member forwards to the private, strongly typed Clone, so
			// Clone is reachable from outside only through ICloneable.
			return Clone();
		}

		#endregion ICloneable Members

		#region INotifyPropertyChanged Members

		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		[Description("Occurs when a property value changes.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion INotifyPropertyChanged Members

		#region Protected Methods

		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">
		/// Name of the property that has been changed.
		/// </param>
		/// <remarks>
		/// If the <paramref name="propertyName"/> parameter is not specified explicitly,
		/// it is filled automatically from currently compiled code using [CallerMemberName] attribute.
		/// </remarks>
		/// ----------------------------------------------------------------------------------------
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		protected virtual void OnPropertyChanged(
			[CanBeNull, CallerMemberName] string propertyName = null)
		{
			// Copying the delegate to a local means a handler removed on another thread between
			// the null check and the call cannot cause a call on null.
			var propertyChanged = PropertyChanged;
			if (propertyChanged != null)
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}


		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Contracts", "CC1035")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// Base data is added first; the keys below are the property names, and deserialization
			// must read the same keys. ServerDescriptor comes first here but last in XML, which
			// does not matter because SerializationInfo is keyed by name.
			base.GetObjectData(info, context);
			info.AddValue("ServerDescriptor", ServerDescriptor);
			info.AddValue("DANodeDescriptor", DANodeDescriptor);
			info.AddValue("DAPropertyDescriptor", DAPropertyDescriptor);
			info.AddValue("DAAccessPath", DAAccessPath);
			// The IDs are stored as long, keeping the full unsigned 32-bit range without the int
			// conversion of the COM members.
			info.AddValue("AECategoryId", AECategoryId);
			info.AddValue("AEConditionName", AEConditionName);
			info.AddValue("AESubconditionName", AESubconditionName);
			info.AddValue("AEAttributeId", AEAttributeId);
			info.AddValue("AENodeDescriptor", AENodeDescriptor);
		}

		#endregion

		#region Explicitly implemented _OpcBrowseNodeDescriptor members

		string _OpcBrowseNodeDescriptor.DisplayString
		{
			// COM clients get the text of ToString as the display string.
			get { return ToString(); }
		}

		[DefaultValue(DefaultCategoryId)]
		[PropertyBehavior(true)]
		[Description("Event category ID.")]
		int _OpcBrowseNodeDescriptor.AECategoryId
		{
			// In an unchecked context the cast keeps the low 32 bits, so an ID of 4294967295 reads
			// as -1 here and 4294967294 as -2.
			get { return (int)AECategoryId; }
			// Casting through uint turns negative ints into the upper half of the unsigned range,
			// e.g. -1 becomes 4294967295, so every int maps to an ID in 0..4294967295 and
			// round-trips with the getter.
			set { AECategoryId = (uint)value; }
		}


		[DefaultValue(DefaultAttributeId)]
		[PropertyBehavior(true)]
		[Description("Event attribute ID.")]
		int _OpcBrowseNodeDescriptor.AEAttributeId
		{
			// Same low-32-bit view as the category ID: 4294967295 reads as -1.
			get { return (int)AEAttributeId; }
			// Same int-to-uint mapping as the category ID; for example -2 becomes 4294967294.
			set { AEAttributeId = (uint)value; }
		}


		string _OpcBrowseNodeDescriptor.DAAccessPath
		{
			get { return DAAccessPath; }
			// COM clients may pass null; it is replaced with DefaultDAAccessPath so the non-null
			// rule of the public property holds.
			set { DAAccessPath = value ?? DefaultDAAccessPath; }
		}


		string _OpcBrowseNodeDescriptor.AEConditionName
		{
			get { return AEConditionName; }
			// A null from COM becomes DefaultConditionName instead of reaching the non-null check.
			set { AEConditionName = value ?? DefaultConditionName; }
		}


		string _OpcBrowseNodeDescriptor.AESubconditionName
		{
			get { return AESubconditionName; }
			// A null from COM becomes DefaultSubconditionName instead of reaching the non-null
			// check.
			set { AESubconditionName = value ?? DefaultSubconditionName; }
		}


		Type _OpcBrowseNodeDescriptor.GetType()
		{
			// Forwards to object.GetType, so COM clients see the runtime type, which may be a
			// derived class.
			return GetType();
		}


		#endregion

		#region Private Methods

		// Handler attached to the AE node descriptor's PropertyChanged; it requires both arguments
		// to be non-null.
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private void AENodeDescriptorOnPropertyChanged([NotNull] object sender,
			[NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		// Typed clone behind ICloneable.Clone; its contract promises a non-null result.
		[NotNull]
		private OpcBrowseNodeDescriptor Clone()
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();

			return default(OpcBrowseNodeDescriptor);
		}


		// Handler attached to the DA node descriptor's PropertyChanged; it requires both arguments
		// to be non-null.
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private void DANodeDescriptorOnPropertyChanged([NotNull] object sender,
			[NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}


		// Handler attached to the DA property descriptor's PropertyChanged; it requires both
		// arguments to be non-null.
		private void DAPropertyDescriptorOnPropertyChanged([NotNull] object sender,
			[NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}


		// Reads one element per value in a fixed order that must match WriteXmlElement, because
		// XmlReader moves forward only and each read names the element it expects next.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// Base content comes before this type's elements, matching the base-first order in
			// WriteXmlElement.
			base.ReadXmlElement(reader);
			// Assigning through the properties rather than the fields runs each setter's checks,
			// subscription handling and change notification.
			DANodeDescriptor = reader.DeserializeNotNull<DANodeDescriptor>("DANodeDescriptor", XmlNs);
			DAPropertyDescriptor = reader.DeserializeNotNull<DAPropertyDescriptor>("DAPropertyDescriptor", XmlNs);
			DAAccessPath = reader.ReadElementStringNonNull("DAAccessPath", XmlNs);
			// ReadElementContentAsLong checks the element's local name and namespace and converts
			// its text to a long; the AECategoryId setter then applies its range check.
			AECategoryId = reader.ReadElementContentAsLong("AECategoryId", XmlNs);
			AEAttributeId = reader.ReadElementContentAsLong("AEAttributeId", XmlNs);
			AEConditionName = reader.ReadElementStringNonNull("AEConditionName", XmlNs);
			AESubconditionName = reader.ReadElementStringNonNull("AESubconditionName", XmlNs);
			AENodeDescriptor = reader.DeserializeNotNull<AENodeDescriptor>("AENodeDescriptor", XmlNs);
			ServerDescriptor = reader.DeserializeNotNull<ServerDescriptor>("ServerDescriptor", XmlNs);
		}


		// Mirror image of ReadXmlElement; adding, removing or reordering an element here needs the
		// same change there, or documents written here will not read back.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			base.WriteXmlElement(writer);
			writer.Serialize("DANodeDescriptor", XmlNs, DANodeDescriptor);
			writer.Serialize("DAPropertyDescriptor", XmlNs, DAPropertyDescriptor);
			writer.WriteElementString("DAAccessPath", XmlNs, DAAccessPath);
			// IDs are written as long text, so values up to 4294967295 round-trip without the int
			// conversion of the COM members.
			writer.WriteElementStringAsLong("AECategoryId", XmlNs, AECategoryId);
			writer.WriteElementStringAsLong("AEAttributeId", XmlNs, AEAttributeId);
			writer.WriteElementString("AEConditionName", XmlNs, AEConditionName);
			writer.WriteElementString("AESubconditionName", XmlNs, AESubconditionName);
			writer.Serialize("AENodeDescriptor", XmlNs, AENodeDescriptor);
			writer.Serialize("ServerDescriptor", XmlNs, ServerDescriptor);
		}

		// Namespace passed with every element name in ReadXmlElement and WriteXmlElement; both
		// must use the same value for the element names to match.
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				return default(string);
			}
		}

		#region AENodeDescriptor PropertyBrowsable

		// Reset/ShouldSerialize pair found by name through component-model property descriptors: a
		// designer or property grid calls Reset to restore the default and ShouldSerialize to
		// decide whether the value is persisted.
		protected void ResetAENodeDescriptor()
		{
			// Goes through the setter, so the subscription moves and PropertyChanged fires as for
			// any other assignment.
			AENodeDescriptor = DefaultAENodeDescriptor;
		}
		protected bool ShouldSerializeAENodeDescriptor()
		{
			// Uses the descriptor type's != operator, so whether a separate instance holding
			// default values counts as default depends on that operator.
			return AENodeDescriptor != DefaultAENodeDescriptor;
		}

		// Default used by the parameterless constructor and by the reset/persist pair above.
		[NotNull]
		public static AENodeDescriptor DefaultAENodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();

				return default(AENodeDescriptor);
			}
		}

		#endregion AENodeDescriptor PropertyBrowsable

		#region DANodeDescriptor PropertyBrowsable


		// Same reset/persist pair for DANodeDescriptor, resetting through the setter.
		protected void ResetDANodeDescriptor()
		{
			DANodeDescriptor = DefaultDANodeDescriptor;
		}


		protected bool ShouldSerializeDANodeDescriptor()
		{
			return DANodeDescriptor != DefaultDANodeDescriptor;
		}


		/// ----------------------------------------------------------------------------------------
		/// <summary>
		/// The default instance of <see cref="DANodeDescriptor"/>.
		/// </summary>
		/// ----------------------------------------------------------------------------------------

		[NotNull]
		public static DANodeDescriptor DefaultDANodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();

				return default(DANodeDescriptor);
			}
		}


		#endregion DANodeDescriptor PropertyBrowsable

		#region DAPropertyDescriptor PropertyBrowsable


		// Same reset/persist pair for DAPropertyDescriptor, resetting through the setter.
		protected void ResetDAPropertyDescriptor()
		{
			DAPropertyDescriptor = DefaultDAPropertyDescriptor;
		}


		protected bool ShouldSerializeDAPropertyDescriptor()
		{
			return DAPropertyDescriptor != DefaultDAPropertyDescriptor;
		}


		// Default used by the parameterless constructor and by the DAPropertyDescriptor
		// reset/persist pair.
		[NotNull]
		public static DAPropertyDescriptor DefaultDAPropertyDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();

				return default(DAPropertyDescriptor);
			}
		}


		#endregion DAPropertyDescriptor PropertyBrowsable


		#region ServerDescriptor PropertyBrowsable


		// Same reset/persist pair for ServerDescriptor, resetting through the setter.
		protected void ResetServerDescriptor()
		{
			ServerDescriptor = DefaultServerDescriptor;
		}


		protected bool ShouldSerializeServerDescriptor()
		{
			return ServerDescriptor != DefaultServerDescriptor;
		}


		// Default used by the parameterless constructor and by the ServerDescriptor reset/persist
		// pair.
		[NotNull]
		public static ServerDescriptor DefaultServerDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<ServerDescriptor>();

				return default(ServerDescriptor);
			}
		}


		#endregion ServerDescriptor PropertyBrowsable


		// Code Contracts invariants, checked after public members when runtime checking is
		// enabled; each one is guarded by !_constructed, so the fields may still be null while an
		// instance is being built or deserialized.
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(!_constructed || _aeConditionName != null);
			Contract.Invariant(!_constructed || _aeNodeDescriptor != null);
			Contract.Invariant(!_constructed || _aeSubconditionName != null);
			Contract.Invariant(!_constructed || _daAccessPath != null);
			Contract.Invariant(!_constructed || _daNodeDescriptor != null);
			Contract.Invariant(!_constructed || _daPropertyDescriptor != null);
			Contract.Invariant(!_constructed || _serverDescriptor != null);
		}

		// Handler attached to the server descriptor's PropertyChanged; it requires both arguments
		// to be non-null.
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private void ServerDescriptorOnPropertyChanged([NotNull] object sender,
			[NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		// Attaches this instance's four handlers to the current nested descriptors, all of which
		// must be non-null first. Each += adds another subscription, so calling this twice makes
		// each handler run twice per change.
		private void SetupPropertyChangedHandlers()
		{
			_daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
			_daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
			_aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
			_serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
		}

		#endregion
	}
}
