using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using CallerMemberNameAttribute=System.Runtime.CompilerServices.CallerMemberNameAttribute;
using ComDefaultInterfaceAttribute=System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ComVisibleAttribute=System.Runtime.InteropServices.ComVisibleAttribute;

namespace BriviNex.EasyOpc.Forms.Browsing
{
	/// <summary>
	///   Represents a descriptor (an object specifying a node) for OPC "Classic" user
	///   browsing.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Guid("53C9181C-2F63-476E-ABB2-5CE6EA4337CE")]
	[ComDefaultInterface(typeof(ComTypes._OpcBrowseNodeDescriptor))]
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(OpcBrowseNodeDescriptor))]
	[KnownType(typeof(ServerDescriptor))]
	[KnownType(typeof(DANodeDescriptor))]
	[KnownType(typeof(DAPropertyDescriptor))]
	[KnownType(typeof(AENodeDescriptor))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[GeneratedTestCategory("OpcClassic")]
	[ClassInterface(ClassInterfaceType.None)]
	[Description("Contains descriptor (an object specifying a node) for OPC \"Classic\" user browsing.")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public sealed class OpcBrowseNodeDescriptor : Info, ComTypes._OpcBrowseNodeDescriptor, INotifyPropertyChanged
	{
		#region Constants

		/// <summary>
		///  Contains the default value of the <see cref="AEAttributeId"/> property.
		/// </summary>
		public const long DefaultAttributeId = 0L;

		/// <summary>
		///  Contains the default value of the <see cref="AECategoryId"/> property.
		/// </summary>
		public const long DefaultCategoryId = 0L;

		/// <summary>
		///  Contains the default value of the <see cref="DAAccessPath"/> property.
		/// </summary>
		public const string DefaultDAAccessPath = "";

		/// <summary>
		///  Contains the default value of the <see cref="AEConditionName"/> property.
		/// </summary>
		public const string DefaultConditionName = "";

		/// <summary>
		///  Contains the default value of the <see cref="AESubconditionName"/> property.
		/// </summary>
		public const string DefaultSubconditionName = "";

		#endregion

		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _aeAttributeId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _aeCategoryId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _aeConditionName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private AENodeDescriptor _aeNodeDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _aeSubconditionName;

		// While this is false, the descriptor setters neither attach nor detach change handlers,
		// and the invariants in ObjectInvariant are not enforced.
		private readonly bool _constructed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private string _daAccessPath;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private DANodeDescriptor _daNodeDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private DAPropertyDescriptor _daPropertyDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		private ServerDescriptor _serverDescriptor;

		#endregion

		#region Creation and Destruction

		/// <summary>
		///   Constructor. Initializes the object with the default property values.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseNodeDescriptor()
			: this(DefaultServerDescriptor, DefaultDANodeDescriptor, DefaultDAPropertyDescriptor,
				DefaultDAAccessPath, DefaultCategoryId, DefaultConditionName, DefaultSubconditionName,
				DefaultAttributeId, DefaultAENodeDescriptor)
		{
		}

		/// <summary>
		///   Constructor that accepts another instance of the same class as a prototype to copy.
		/// </summary>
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
			ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");
		}

		/// <summary>
		///   Constructor with parameters.
		/// </summary>
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ae")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseNodeDescriptor(
			[NotNull] ServerDescriptor serverDescriptor,
			[NotNull] DANodeDescriptor daNodeDescriptor,
			[NotNull] DAPropertyDescriptor daPropertyDescriptor,
			[NotNull] string daAccessPath,
			long aeCategoryId,
			[NotNull] string aeConditionName,
			[NotNull] string aeSubconditionName,
			long aeAttributeId,
			[NotNull] AENodeDescriptor aeNodeDescriptor)
		{
			// The null and range checks cover every argument, so invalid input throws
			// ArgumentNullException or ArgumentOutOfRangeException.
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(daNodeDescriptor, "daNodeDescriptor");
			ContractUtils.RequiresNotNull(daPropertyDescriptor, "daPropertyDescriptor");
			ContractUtils.RequiresNotNull(daAccessPath, "daAccessPath");
			// Category and attribute IDs must lie in 0 to 4294967295; for example, -1 and
			// 4294967296 are rejected.
			AEUtilities.ValidateCategoryId(aeCategoryId, "aeCategoryId");
			ContractUtils.RequiresNotNull(aeConditionName, "aeConditionName");
			ContractUtils.RequiresNotNull(aeSubconditionName, "aeSubconditionName");
			AEUtilities.ValidateAttributeId(aeAttributeId, "aeAttributeId");
			ContractUtils.RequiresNotNull(aeNodeDescriptor, "aeNodeDescriptor");
			_serverDescriptor = serverDescriptor;
			_daNodeDescriptor = daNodeDescriptor;
			_daPropertyDescriptor = daPropertyDescriptor;
			_daAccessPath = daAccessPath;
			_aeCategoryId = aeCategoryId;
			_aeConditionName = aeConditionName;
			_aeSubconditionName = aeSubconditionName;
			_aeAttributeId = aeAttributeId;
			_aeNodeDescriptor = aeNodeDescriptor;
			SetupPropertyChangedHandlers();
			_constructed = true;
		}

		/// <summary>
		///   Internal constructor used in deserialization; it is private.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private OpcBrowseNodeDescriptor(
			[NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Field values come from the base deserializing constructor and from info, and a null
			// info is rejected.
			ContractUtils.RequiresNotNull(info, "info");
			_serverDescriptor = (ServerDescriptor) info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
			_daNodeDescriptor = (DANodeDescriptor) info.GetValue("DANodeDescriptor", typeof(DANodeDescriptor));
			_daPropertyDescriptor = (DAPropertyDescriptor) info.GetValue("DAPropertyDescriptor", typeof(DAPropertyDescriptor));
			_daAccessPath = info.GetString("DAAccessPath");
			_aeCategoryId = info.GetInt64("AECategoryId");
			_aeConditionName = info.GetString("AEConditionName");
			_aeSubconditionName = info.GetString("AESubconditionName");
			_aeAttributeId = info.GetInt64("AEAttributeId");
			_aeNodeDescriptor = (AENodeDescriptor) info.GetValue("AENodeDescriptor", typeof(AENodeDescriptor));
			SetupPropertyChangedHandlers();
			_constructed = true;
		}
		#endregion

		#region Public Class Methods

		/// <summary>
		///   Gets the default value of the <see cref="OpcBrowseNodeDescriptor"/> class.
		/// </summary>
		/// <value>
		///   An object containing all the default property values.
		/// </value>
		[NotNull]
		public static OpcBrowseNodeDescriptor Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();
				// A new instance is returned on every call, so one caller changing it cannot
				// affect what another caller gets.
				return new OpcBrowseNodeDescriptor();
			}
		}

		/// <summary>
		///   Gets the default value of the <see cref="AENodeDescriptor"/> property.
		/// </summary>
		/// <value>
		///   The default value of the property.
		/// </value>
		[NotNull]
		public static AENodeDescriptor DefaultAENodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
				// A fresh instance is returned on every call. Reset and ShouldSerialize compare
				// against it by value, not by reference.
				return new AENodeDescriptor();
			}
		}

		/// <summary>
		///   Gets the default value of the <see cref="DANodeDescriptor"/> property.
		/// </summary>
		/// <value>
		///   The default value of the property.
		/// </value>
		[NotNull]
		public static DANodeDescriptor DefaultDANodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
				// A fresh instance is returned on every call, so a shared default can never be
				// mutated.
				return new DANodeDescriptor();
			}
		}

		/// <summary>
		///   Gets the default value of the <see cref="DAPropertyDescriptor"/> property.
		/// </summary>
		/// <value>
		///   The default value of the property.
		/// </value>
		[NotNull]
		public static DAPropertyDescriptor DefaultDAPropertyDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
				// A fresh instance is returned on every call, so a shared default can never be
				// mutated.
				return new DAPropertyDescriptor();
			}
		}

		/// <summary>
		///   Gets the default value of the <see cref="ServerDescriptor"/> property.
		/// </summary>
		/// <value>
		///   The default value of the property.
		/// </value>
		[NotNull]
		public static ServerDescriptor DefaultServerDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
				// A fresh instance is returned on every call, so a shared default can never be
				// mutated.
				return new ServerDescriptor();
			}
		}
		#endregion

		#region Public Operators

		/// <summary>
		///   The equality operator for the specified left and right operands.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>
		///   <c>true</c> if the object specified by <paramref name="left"/> is equal to
		///   the object specified by <paramref name="right"/>; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator ==([CanBeNull] OpcBrowseNodeDescriptor left, [CanBeNull] OpcBrowseNodeDescriptor right)
		{
			// Object.Equals returns true when both are null, false when only one is null, and
			// otherwise calls Equals(object). The operators therefore never throw on null.
			return Object.Equals(left, right);
		}

		/// <summary>
		///   The inequality operator for the specified left and right operands.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>
		///   <c>false</c> if the object specified by <paramref name="left"/> is equal to
		///   the object specified by <paramref name="right"/>; otherwise, <c>true</c>.
		/// </returns>
		public static bool operator !=([CanBeNull] OpcBrowseNodeDescriptor left, [CanBeNull] OpcBrowseNodeDescriptor right)
		{
			// This is the exact negation of ==, including the null cases.
			return !Object.Equals(left, right);
		}
		#endregion

		#region Public Instance Properties

		/// <summary>
		///   Gets or sets the descriptor that fully identifies the OPC DA item.
		/// </summary>
		/// <value>
		///   The descriptor that fully identifies the OPC DA item by its OPC DA Item ID.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The property value is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(DANodeDescriptor))]
		public DANodeDescriptor DANodeDescriptor
		{
			get
			{
				return _daNodeDescriptor;
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// A matching value returns early, so no handler is moved and PropertyChanged is
				// not raised. What counts as a match is decided by the descriptor type's ==
				// operator.
				if (value == _daNodeDescriptor)
				{
					return;
				}
				// The handler is moved only once _constructed is set. Before that, no handler is
				// attached or detached.
				if (_constructed)
				{
					// The old field can still be null on the first assignment, so it is checked
					// before detaching.
					if (_daNodeDescriptor != null)
					{
						_daNodeDescriptor.PropertyChanged -= DANodeDescriptorOnPropertyChanged;
					}
				}
				_daNodeDescriptor = value;
				if (_constructed)
				{
					// The new value is subscribed only after the old one is released, so the
					// handler stays on at most the current descriptor.
					_daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
				}
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the descriptor that identifies the OPC DA property.
		/// </summary>
		/// <value>
		///   The descriptor that identifies the OPC DA property.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The property value is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[Description("Contains information necessary to identify an OPC property.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(DAPropertyDescriptor))]
		public DAPropertyDescriptor DAPropertyDescriptor
		{
			get
			{
				return _daPropertyDescriptor;
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// A matching value returns early, so no handler is moved and PropertyChanged is
				// not raised.
				if (value == _daPropertyDescriptor)
				{
					return;
				}
				// As with DANodeDescriptor, the old descriptor is released before the new one is
				// subscribed, and only once _constructed is set.
				if (_constructed)
				{
					if (_daPropertyDescriptor != null)
					{
						_daPropertyDescriptor.PropertyChanged -= DAPropertyDescriptorOnPropertyChanged;
					}
				}
				_daPropertyDescriptor = value;
				if (_constructed)
				{
					_daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
				}
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the access path of the OPC DA item. In most OPC DA servers, this property
		///   is typically empty.
		/// </summary>
		/// <value>
		///   The access path, or an empty string, if the path is not relevant.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The value assigned to the property is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[DefaultValue(DefaultDAAccessPath)]
		[Description("Specifies the access path for the OPC item.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string DAAccessPath
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _daAccessPath;
			}
			set
			{
				// Null is rejected before comparison. The empty string is the default and is
				// accepted.
				ContractUtils.RequiresNotNull(value, "value");
				if (value == _daAccessPath)
				{
					return;
				}
				_daAccessPath = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the numeric identifier of the event category.
		/// </summary>
		/// <value>
		///   The numeric identifier of the event category.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		///   The value assigned to the property is not a valid event category identifier number.
		/// </exception>
		[DataMember]
		[DefaultValue(DefaultCategoryId)]
		[Description("Event category ID.")]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(((long) UInt32.MaxValue) + 1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		public long AECategoryId
		{
			get
			{
				return _aeCategoryId;
			}
			set
			{
				// Validation runs before the equality check, so an invalid value throws even if it
				// cannot match the current one.
				AEUtilities.ValidateCategoryId(value, "value");
				if (value == _aeCategoryId)
				{
					return;
				}
				_aeCategoryId = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the numeric identifier of an event attribute.
		/// </summary>
		/// <value>
		///   The numeric identifier of the event attribute.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		///   The value assigned to the property is not a valid event attribute identifier number.
		/// </exception>
		[DataMember]
		[DefaultValue(DefaultAttributeId)]
		[Description("Event attribute ID.")]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEAttributeEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(((long) UInt32.MaxValue) + 1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		public long AEAttributeId
		{
			get
			{
				return _aeAttributeId;
			}
			set
			{
				// The range check comes first, so an out-of-range value throws before any
				// comparison or notification.
				AEUtilities.ValidateAttributeId(value, "value");
				if (value == _aeAttributeId)
				{
					return;
				}
				_aeAttributeId = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the name of the alarm/event condition.
		/// </summary>
		/// <value>
		///   The name of the alarm/event condition.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The value assigned to the property is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[DefaultValue(DefaultConditionName)]
		[Description("Event condition name.")]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEConditionEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string AEConditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _aeConditionName;
			}
			set
			{
				// Null is rejected here. COM callers reach this setter only after null has been
				// replaced by the empty default.
				ContractUtils.RequiresNotNull(value, "value");
				if (value == _aeConditionName)
				{
					return;
				}
				_aeConditionName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the name of alarm/event subcondition.
		/// </summary>
		/// <value>
		///   The name of the alarm/event subcondition.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The value assigned to the property is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[DefaultValue(DefaultSubconditionName)]
		[Description("The name assigned to the event sub-condition.")]
		[Editor("BriviNex.EasyOpc.Design.AESubconditionEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string AESubconditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _aeSubconditionName;
			}
			set
			{
				// Null is rejected here. COM callers reach this setter only after null has been
				// replaced by the empty default.
				ContractUtils.RequiresNotNull(value, "value");
				if (value == _aeSubconditionName)
				{
					return;
				}
				_aeSubconditionName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the descriptor that fully identifies the OPC item's node -
		///   an OPC Alarms&amp;Events area or source.
		/// </summary>
		/// <value>
		///   The descriptor that fully identifies the OPC area or source.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The value assigned to the property is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[Description("Contains information necessary to identify an OPC Alarms&Events node (area or source).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(AENodeDescriptor))]
		public AENodeDescriptor AENodeDescriptor
		{
			get
			{
				return _aeNodeDescriptor;
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// A matching value returns early, so no handler is moved and PropertyChanged is
				// not raised.
				if (value == _aeNodeDescriptor)
				{
					return;
				}
				// As with DANodeDescriptor, the old descriptor is released before the new one is
				// subscribed, and only once _constructed is set.
				if (_constructed)
				{
					if (_aeNodeDescriptor != null)
					{
						_aeNodeDescriptor.PropertyChanged -= AENodeDescriptorOnPropertyChanged;
					}
				}
				_aeNodeDescriptor = value;
				if (_constructed)
				{
					_aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
				}
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   Gets or sets the descriptor that fully identifies the OPC server.
		/// </summary>
		/// <value>
		///   The descriptor that fully identifies the OPC server.
		/// </value>
		/// <exception cref="ArgumentNullException">
		///   The value assigned to the property is a <see langword="null"/> reference.
		/// </exception>
		[DataMember]
		[Description("Contains information necessary to identify the OPC server.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(ServerDescriptor))]
		public ServerDescriptor ServerDescriptor
		{
			get
			{
				return _serverDescriptor;
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// A matching value returns early, so no handler is moved and PropertyChanged is
				// not raised.
				if (value == _serverDescriptor)
				{
					return;
				}
				// As with DANodeDescriptor, the old descriptor is released before the new one is
				// subscribed, and only once _constructed is set.
				if (_constructed)
				{
					if (_serverDescriptor != null)
					{
						_serverDescriptor.PropertyChanged -= ServerDescriptorOnPropertyChanged;
					}
				}
				_serverDescriptor = value;
				if (_constructed)
				{
					_serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
				}
				OnPropertyChanged();
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		///   Determines whether the specified object is equal to the current object.
		///   Overridden.
		/// </summary>
		/// <param name="obj">
		///   The object to compare with the current object.
		/// </param>
		/// <returns>
		///   <c>true</c> the specified object is equal to the current object; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so an object of another type is never equal even if
			// it shares these values.
			if (obj.GetType() != GetType()) return false;
			return Equals((OpcBrowseNodeDescriptor)obj);
		}

		/// <summary>
		///   Determines whether the specified <see cref="OpcBrowseNodeDescriptor"/> is equal to the current object.
		/// </summary>
		/// <param name="other">
		///   The object to compare with the current instance.
		/// </param>
		/// <returns>
		///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] OpcBrowseNodeDescriptor other)
		{
			// Every member is compared through its own Equals. The string comparisons are ordinal
			// and case-sensitive.
			if (other == null) return false;
			bool areEqual =
				DANodeDescriptor.Equals(other.DANodeDescriptor) &&
				DAPropertyDescriptor.Equals(other.DAPropertyDescriptor) &&
				String.Equals(DAAccessPath, other.DAAccessPath) &&
				AECategoryId == other.AECategoryId &&
				AEAttributeId == other.AEAttributeId &&
				String.Equals(AEConditionName, other.AEConditionName) &&
				String.Equals(AESubconditionName, other.AESubconditionName) &&
				AENodeDescriptor.Equals(other.AENodeDescriptor) &&
				ServerDescriptor.Equals(other.ServerDescriptor);
			return areEqual;
		}

		/// <summary>
		///   Serves as a hash function for OpcBrowseNodeDescriptor. Overridden.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Multiplying by 397 is allowed to overflow and wrap. Without unchecked, a checked
			// build would throw here.
			unchecked
			{
				// The hash combines exactly the nine members that Equals compares, which keeps
				// equal objects hashing equal. A member added to Equals must also be added here.
				int hashCode = DANodeDescriptor.GetHashCode();
				hashCode = hashCode * 397 ^ DAPropertyDescriptor.GetHashCode();
				hashCode = hashCode * 397 ^ DAAccessPath.GetHashCode();
				// long.GetHashCode folds the upper and lower halves together, so IDs differing
				// only above bit 31 still affect the hash.
				hashCode = hashCode * 397 ^ AECategoryId.GetHashCode();
				hashCode = hashCode * 397 ^ AEAttributeId.GetHashCode();
				hashCode = hashCode * 397 ^ AEConditionName.GetHashCode();
				hashCode = hashCode * 397 ^ AESubconditionName.GetHashCode();
				hashCode = hashCode * 397 ^ AENodeDescriptor.GetHashCode();
				hashCode = hashCode * 397 ^ ServerDescriptor.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		///   Creates a clone of this object.
		///   Overridden.
		/// </summary>
		/// <returns>
		///   A deep copy of this object.
		/// </returns>
		/// <remarks>The returned object can safely be cast to the current class.</remarks>
		public override object Clone()
		{
			// The result always has the runtime type OpcBrowseNodeDescriptor, so callers can cast
			// it.
			return DeepClone();
		}
		#endregion

		#region Public Events

		/// <summary>
		///   Occurs when a property value changes.
		/// </summary>
		[Description("Occurs when a property value changes.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Protected Instance Methods

		/// <summary>
		///   Enables serialization of the <see cref="OpcBrowseNodeDescriptor"/> class: sets
		///   the <see cref="SerializationInfo"/> object with the property values.
		/// </summary>
		/// <param name="info">
		///   The <see cref="SerializationInfo"/> to populate with data.
		/// </param>
		/// <param name="context">
		///  The destination for this serialization.
		/// </param>
		/// <remarks>
		///   <b>GetObjectData</b> function implements the <see cref="ISerializable"/> interface
		///   for the serialization objects.
		/// </remarks>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			// The base class data goes in first. The key names below are the ones the
			// serialization side must look up, so renaming a key breaks binary round trips.
			base.GetObjectData(info, context);
			info.AddValue("ServerDescriptor", ServerDescriptor);
			info.AddValue("DANodeDescriptor", DANodeDescriptor);
			info.AddValue("DAPropertyDescriptor", DAPropertyDescriptor);
			info.AddValue("DAAccessPath", DAAccessPath);
			info.AddValue("AECategoryId", AECategoryId);
			info.AddValue("AEConditionName", AEConditionName);
			info.AddValue("AESubconditionName", AESubconditionName);
			info.AddValue("AEAttributeId", AEAttributeId);
			info.AddValue("AENodeDescriptor", AENodeDescriptor);
		}
		#endregion

		#region COM Interface

		//
		// _OpcBrowseNodeDescriptor
		//

		/// <summary>
		///   The overridden ToString() function, exposed to COM.
		/// </summary>
		/// <returns>
		///   The display string of the descriptor.
		/// </returns>
		string ComTypes._OpcBrowseNodeDescriptor.DisplayString => ToString();

		/// <summary>
		///   Gets or sets the numeric identifier of the alarm/event category.
		/// </summary>
		/// <value>
		///   The numeric identifier of the alarm/event category.
		/// </value>
		[DefaultValue(DefaultCategoryId)]
		[Description("Event category ID.")]
		[PropertyBehavior(true)]
		int ComTypes._OpcBrowseNodeDescriptor.AECategoryId
		{
			get
			{
				// This reverses the COM setter: 4294967295 reads back as -1, so an int written
				// from COM round-trips unchanged. Values above Int32.MaxValue appear negative to
				// COM clients.
				return unchecked((int) AECategoryId);
			}
			set
			{
				// COM has no unsigned 32-bit integer, so the int is reinterpreted as uint and then
				// widened. For example, -1 becomes 4294967295, which the range check accepts. Any
				// int therefore maps into 0 to 4294967295.
				AECategoryId = unchecked((uint) value);
			}
		}

		/// <summary>
		///   Gets or sets the numeric identifier of an event attribute.
		/// </summary>
		/// <value>
		///   The numeric identifier of the event attribute.
		/// </value>
		[DefaultValue(DefaultAttributeId)]
		[Description("Event attribute ID.")]
		[PropertyBehavior(true)]
		int ComTypes._OpcBrowseNodeDescriptor.AEAttributeId
		{
			get
			{
				// 4294967295 reads back as -1, so values above Int32.MaxValue appear negative to
				// COM clients.
				return unchecked((int) AEAttributeId);
			}
			set
			{
				// The same reinterpretation as the category ID: -1 from COM is stored as
				// 4294967295 and passes ValidateAttributeId.
				AEAttributeId = unchecked((uint) value);
			}
		}

		/// <summary>
		///   Gets or sets the access path of the OPC DA item. In most OPC DA servers, this property
		///   is typically empty.
		/// </summary>
		/// <value>
		///   The access path, or an empty string, if the path is not relevant.
		/// </value>
		/// <remarks>
		///   A <see langword="null"/> value assigned is replaced by an empty string.
		/// </remarks>
		string ComTypes._OpcBrowseNodeDescriptor.DAAccessPath
		{
			get
			{
				return DAAccessPath;
			}
			set
			{
				// The managed setter rejects null, so a null from COM is turned into the empty
				// default instead of throwing.
				DAAccessPath = value ?? DefaultDAAccessPath;
			}
		}

		/// <summary>
		///   Gets or sets the name of the event condition.
		/// </summary>
		/// <value>
		///   The name of the event condition.
		/// </value>
		/// <remarks>
		///   A <see langword="null"/> value assigned is replaced by an empty string.
		/// </remarks>
		string ComTypes._OpcBrowseNodeDescriptor.AEConditionName
		{
			get
			{
				return AEConditionName;
			}
			set
			{
				// A null from COM becomes the empty default, since the managed setter would throw
				// on null.
				AEConditionName = value ?? DefaultConditionName;
			}
		}

		/// <summary>
		///   Gets or sets the name of event subcondition.
		/// </summary>
		/// <value>
		///   The name of the event subcondition.
		/// </value>
		/// <remarks>
		///   A <see langword="null"/> value assigned is replaced by an empty string.
		/// </remarks>
		string ComTypes._OpcBrowseNodeDescriptor.AESubconditionName
		{
			get
			{
				return AESubconditionName;
			}
			set
			{
				// A null from COM becomes the empty default, since the managed setter would throw
				// on null.
				AESubconditionName = value ?? DefaultSubconditionName;
			}
		}
		#endregion

		#region Protected Instance Methods

		/// <summary>
		///   Reads certain properties of an XML representation of an object.
		/// </summary>
		/// <param name="reader">
		///   The <see cref="XmlReader"/> to read from.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// The base class reads its elements first. The element order below must match
			// WriteXmlElement exactly, because each read expects the next element in sequence.
			base.ReadXmlElement(reader);
			DANodeDescriptor = reader.DeserializeNotNull<DANodeDescriptor>("DANodeDescriptor", XmlNs);
			DAPropertyDescriptor = reader.DeserializeNotNull<DAPropertyDescriptor>("DAPropertyDescriptor", XmlNs);
			// The string elements are read through non-null readers, so the setters' null checks
			// are never reached from XML.
			DAAccessPath = reader.ReadElementStringNonNull("DAAccessPath", XmlNs);
			// This goes through the property setter, so an out-of-range ID in the XML throws
			// ArgumentOutOfRangeException instead of being stored.
			AECategoryId = reader.ReadElementContentAsLong("AECategoryId", XmlNs);
			AEAttributeId = reader.ReadElementContentAsLong("AEAttributeId", XmlNs);
			AEConditionName = reader.ReadElementStringNonNull("AEConditionName", XmlNs);
			AESubconditionName = reader.ReadElementStringNonNull("AESubconditionName", XmlNs);
			AENodeDescriptor = reader.DeserializeNotNull<AENodeDescriptor>("AENodeDescriptor", XmlNs);
			ServerDescriptor = reader.DeserializeNotNull<ServerDescriptor>("ServerDescriptor", XmlNs);
		}

		/// <summary>
		///   Writes XML representation of this object into the specified <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">
		///   The <see cref="XmlWriter"/> to write the XML to.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			// The base class writes first, and ReadXmlElement reads the base first. Changing this
			// order or any element name breaks reading of previously written XML.
			base.WriteXmlElement(writer);
			writer.Serialize("DANodeDescriptor", XmlNs, DANodeDescriptor);
			writer.Serialize("DAPropertyDescriptor", XmlNs, DAPropertyDescriptor);
			writer.WriteElementString("DAAccessPath", XmlNs, DAAccessPath);
			// The IDs are written as 64-bit values, so 4294967295 is written unchanged and reads
			// back the same.
			writer.WriteElementStringAsLong("AECategoryId", XmlNs, AECategoryId);
			writer.WriteElementStringAsLong("AEAttributeId", XmlNs, AEAttributeId);
			writer.WriteElementString("AEConditionName", XmlNs, AEConditionName);
			writer.WriteElementString("AESubconditionName", XmlNs, AESubconditionName);
			writer.Serialize("AENodeDescriptor", XmlNs, AENodeDescriptor);
			writer.Serialize("ServerDescriptor", XmlNs, ServerDescriptor);
		}
		#endregion

		#region Private Properties

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// Every element read and written by this class uses this namespace, and XmlNs is
				// shared by both directions. Changing it makes previously written XML unreadable.
				return XmlUtilities.OpcBinaryExtensions10NamespaceUriV1;
			}
		}
		#endregion

		#region Private Methods

		private void AENodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		[NotNull]
		private OpcBrowseNodeDescriptor DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();
			// The copy constructor creates new server, DA node, DA property and AE node
			// descriptors, so changing the clone's descriptors leaves this object untouched. The
			// strings are shared because they are immutable.
			return new OpcBrowseNodeDescriptor(this);
		}

		private void DANodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		private void DAPropertyDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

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

		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
		{
			// The delegate is copied to a local first, so a handler removed on another thread
			// between the check and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			// With CallerMemberName, the event carries the name of the property whose setter
			// called this method.
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}

		private void ServerDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		private void SetupPropertyChangedHandlers()
		{
			// This attaches one handler to each of the four descriptor fields. It needs them
			// already assigned, or it throws NullReferenceException.
			_daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
			_daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
			_aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
			_serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
		}
		#endregion

		#region Property Value Reset and ShouldSerialize Methods

		private void ResetAENodeDescriptor()
		{
			// The designer calls this by its name pattern. It goes through the setter, so handlers
			// are moved and PropertyChanged is raised.
			AENodeDescriptor = DefaultAENodeDescriptor;
		}

		private bool ShouldSerializeAENodeDescriptor()
		{
			// The designer finds this method by its name pattern. It compares with the != operator
			// against a new default, so the value is persisted only when it differs from the
			// default.
			return (AENodeDescriptor != DefaultAENodeDescriptor);
		}

		private void ResetDANodeDescriptor()
		{
			DANodeDescriptor = DefaultDANodeDescriptor;
		}

		private bool ShouldSerializeDANodeDescriptor()
		{
			return (DANodeDescriptor != DefaultDANodeDescriptor);
		}

		private void ResetDAPropertyDescriptor()
		{
			DAPropertyDescriptor = DefaultDAPropertyDescriptor;
		}

		private bool ShouldSerializeDAPropertyDescriptor()
		{
			return (DAPropertyDescriptor != DefaultDAPropertyDescriptor);
		}

		private void ResetServerDescriptor()
		{
			ServerDescriptor = DefaultServerDescriptor;
		}

		private bool ShouldSerializeServerDescriptor()
		{
			return (ServerDescriptor != DefaultServerDescriptor);
		}
		#endregion

		/// <summary>
		///   <b>[COM Interop: Explicitly implemented]</b>
		///   Gets the type.
		/// </summary>
		/// <returns>
		///   A <see cref="T:System.Type" /> object that represents the exact runtime type
		///   of the current instance.
		/// </returns>
		/// <remarks>
		///   <note type="implementers">
		///     This is an explicit implementation of a function from COM interface.
		///   </note>
		/// </remarks>
		Type ComTypes._OpcBrowseNodeDescriptor.GetType(
		)
		{
			// This returns the runtime type of the instance, so COM clients see
			// OpcBrowseNodeDescriptor.
			return GetType();
		}
	}
}
