using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// Contains information necessary to identify an OPC property, such as its Property Id.
	/// </summary>
	/// <remarks>
	/// <para>Do not confuse the <b>DAPropertyDescriptor</b> with <see cref="DAPropertyDescriptorEx"/>, which is more detailed.</para>
	/// You should also consider using <see cref="DAPropertyIds"/> which may be more convenient.
	/// </remarks>
	/// <seealso cref="DAPropertyDescriptorEx"/>
	/// <seealso cref="DAPropertyIds"/>
	/// <seealso cref="DAItemDescriptor"/>
	/// <seealso cref="DAItemDescriptorEx"/>
	/// <seealso cref="DAItemGroupState"/>
	[ComDefaultInterface(typeof(_DAPropertyDescriptor))]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[Guid("7838BAB7-D2A5-4860-9B3F-87E4A8298823")]
	[Serializable]	
	[KnownType(typeof(DAPropertyId))]
	[KnownType(typeof(XmlQualifiedName))]
	[Description("Contains information necessary to identify an OPC property, such as its Property Id.")]
	[Editor("BriviNex.EasyOpc.Design.DataAccess.DAPropertyDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
	[TypeConverter(typeof(DAPropertyDescriptorConverter))]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(DAPropertyDescriptor))]
	[BriviNex.BaseLib.Annotations.Designable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	// ReSharper disable once RedundantNameQualifier
	public sealed class DAPropertyDescriptor : Info, _DAPropertyDescriptor, INotifyPropertyChanged, BriviNex.BaseLib.Text.IStringListSerializable
	{
		/// <summary>
		/// Represents an unspecified value of this structure as a string. This field is constant.
		/// </summary>
		public const string DefaultAsString = "";

		/// <summary>
		/// Default namespace for Soap serialization. This field is constant.
		/// </summary>
		public new const string DefaultNamespace = "http://opcfoundation.org/DataAccess/";

		/// <summary>
		/// Default property id. This field is constant.
		/// </summary>
		public const DAPropertyIds DefaultPropertyId = DAPropertyIds.Null;

		/// <summary>
		/// Default qualified name string. This field is constant.
		/// </summary>
		public const string DefaultQualifiedNameString = "";

		// Never null; checked in ObjectInvariant and by the constructors.
		[NotNull]
		private DAPropertyId _propertyId;

		// Never null; an empty qualified name stands for "no qualified name" throughout this
		// class.
		[NotNull]
		private XmlQualifiedName _qualifiedName;

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure. This constructor supports serialization and cannot be used by the application.
		/// </summary>
		public DAPropertyDescriptor()
			: this(DAPropertyIds.Null, DefaultQualifiedName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure and assigns it property id.
		/// </summary>
		/// <param name="propertyId">Property id to be assigned.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDescriptor([NotNull] DAPropertyId propertyId)
			// ReSharper disable once PossibleNullReferenceException
			: this(propertyId, DefaultQualifiedName)
		{
			// Validate arguments
			if (propertyId == null)
				throw new ArgumentNullException("propertyId");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure and assigns it string representation of the property id.
		/// </summary>
		/// <param name="propertyId">Property id to be assigned.</param>
		/// <param name="qualifiedNameString">Qualified name string to be assigned.</param>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString)
			// ReSharper disable once PossibleNullReferenceException
			: this(propertyId, ParseQualifiedName(qualifiedNameString))
		{
			// Validate arguments
			if (propertyId == null)
				throw new ArgumentNullException("propertyId");
			// The chained constructor runs ParseQualifiedName first, and that call raises
			// ArgumentNullException for a null string before this check is reached.
			if (qualifiedNameString == null)
				throw new ArgumentNullException("qualifiedNameString");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure and assigns it qualified name.
		/// </summary>
		/// <param name="propertyId">Property id to be assigned.</param>
		/// <param name="qualifiedName">Qualified name to be assigned.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName)
		{
			// Validate arguments
			// ReSharper disable once JoinNullCheckWithUsage
			if (propertyId == null)
				throw new ArgumentNullException("propertyId");

			// ReSharper disable once JoinNullCheckWithUsage
			if (qualifiedName == null)
				throw new ArgumentNullException("qualifiedName");

			// The given instances are stored as they are, not copied; the copy constructor is the
			// path that builds new member instances.
			this._propertyId = propertyId;
			this._qualifiedName = qualifiedName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure by copying an existing instance.
		/// </summary>
		/// <param name="propertyDescriptor">Property descriptor to be copied.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DAPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
			// ReSharper disable PossibleNullReferenceException
			: this(new DAPropertyId(propertyDescriptor.PropertyId), new XmlQualifiedName(propertyDescriptor.QualifiedName.Name, propertyDescriptor.QualifiedName.Namespace))
			// ReSharper restore PossibleNullReferenceException
		{
			// Validate arguments
			if (propertyDescriptor == null)
				// ReSharper disable once NotResolvedInText
				throw new ArgumentNullException("propertyDescriptor");
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure based on <see cref="DAPropertyElement"/> instance.
		/// </summary>
		/// <param name="propertyElement">Property element to be used to initialize this structure.</param>
		// ReSharper disable once RedundantNameQualifier
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DAPropertyDescriptor([NotNull] DAPropertyElement propertyElement)
			// ReSharper disable PossibleNullReferenceException
			: this(new DAPropertyId(propertyElement.PropertyId), new XmlQualifiedName(propertyElement.QualifiedName.Name, propertyElement.QualifiedName.Namespace))
			// ReSharper restore PossibleNullReferenceException
		{
			// Validate arguments
			if (propertyElement == null)
				// ReSharper disable once NotResolvedInText
				throw new ArgumentNullException("propertyElement");
			System.Diagnostics.Contracts.Contract.Requires(propertyElement.PropertyId != null);
			System.Diagnostics.Contracts.Contract.Requires(propertyElement.QualifiedName != null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure and assigns it string representation of the property id.
		/// </summary>
		/// <param name="propertyString">Property id to be assigned, in string form.</param>
		/// <exception cref="System.FormatException"><paramref name="propertyString"/> is badly formatted</exception>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDescriptor([NotNull] string propertyString)
		{
			// Validate arguments
			// ReSharper disable once JoinNullCheckWithUsage
			if (propertyString == null)
				throw new ArgumentNullException("propertyString");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> structure and assigns it qualified name.
		/// </summary>
		/// <param name="qualifiedName">Qualified name to be assigned.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDescriptor([NotNull] XmlQualifiedName qualifiedName)
			: this(DAPropertyIds.Null, qualifiedName)
		{
			// Validate arguments
			if (qualifiedName == null)
				throw new ArgumentNullException("qualifiedName");
		}

		// Code Contracts checks these invariants after each public member when runtime checking is
		// enabled; equality, hashing and ToString dereference both fields without a null test.
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// ReSharper disable RedundantNameQualifier
			System.Diagnostics.Contracts.Contract.Invariant(this._propertyId != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._qualifiedName != null);
			// ReSharper restore RedundantNameQualifier
		}

		// ReSharper disable once NotNullMemberIsNotInitializedUsage
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private DAPropertyDescriptor([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Validate arguments
			// ReSharper disable once JoinNullCheckWithUsage
			if (info == null)
				throw new ArgumentNullException("info");

			this._propertyId = (DAPropertyId)info.GetValue("PropertyId", typeof(DAPropertyId));
			this._qualifiedName = (XmlQualifiedName)info.GetValue("QualifiedName", typeof(XmlQualifiedName));
		}


		/// <summary>
		/// Default property qualified name. This field is read-only.
		/// </summary>
		[NotNull]
		public static XmlQualifiedName DefaultQualifiedName
		{
			// Each call returns a new instance. XmlQualifiedName turns null arguments into empty
			// strings, so the result has an empty Name and Namespace and IsEmpty is true.
			get { return new XmlQualifiedName(null, null); }
		}

		/// <summary>
		/// Means null property descriptor. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Null
		{
			// Descriptors are mutable through their setters, so this and every standard member
			// below return a new instance on each access; changing one does not affect other
			// callers.
			get { return new DAPropertyDescriptor(DAPropertyIds.Null, DefaultQualifiedName); }
		}

		/// <summary>
		/// Data Type Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor DataType
		{
			// Each standard descriptor pairs a DAPropertyIds value with a qualified name in
			// DefaultNamespace.
			get { return new DAPropertyDescriptor(DAPropertyIds.DataType, new XmlQualifiedName("DataType", DefaultNamespace)); }
		}

		/// <summary>
		/// Value Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Value
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Value, new XmlQualifiedName("Value", DefaultNamespace)); }
		}

		/// <summary>
		/// Quality Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Quality
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Quality, new XmlQualifiedName("Quality", DefaultNamespace)); }
		}

		/// <summary>
		/// Timestamp Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Timestamp
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Timestamp, new XmlQualifiedName("Timestamp", DefaultNamespace)); }
		}

		/// <summary>
		/// Access Rights Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor AccessRights
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.AccessRights, new XmlQualifiedName("AccessRights", DefaultNamespace)); }
		}

		/// <summary>
		/// Server Scan Rate Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ScanRate
		{
			// The qualified name here is "ServerScanRate", not the member name. Equality compares
			// the qualified name, so changing this string changes which descriptors match this
			// one.
			get { return new DAPropertyDescriptor(DAPropertyIds.ScanRate, new XmlQualifiedName("ServerScanRate", DefaultNamespace)); }
		}

		/// <summary>
		/// Engineering Units Type Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor EUType
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.EUType, new XmlQualifiedName("EUType", DefaultNamespace)); }
		}

		/// <summary>
		/// Engineering Units Info Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor EUInfo
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.EUInfo, new XmlQualifiedName("EUInfo", DefaultNamespace)); }
		}

		/// <summary>
		/// Engineering Units Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor EUUnits
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.EUUnits, new XmlQualifiedName("EUUnits", DefaultNamespace)); }
		}

		/// <summary>
		/// Item Description Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Description
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Description, new XmlQualifiedName("Description", DefaultNamespace)); }
		}

		/// <summary>
		/// High EU Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor HighEU
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.HighEU, new XmlQualifiedName("HighEU", DefaultNamespace)); }
		}

		/// <summary>
		/// Low EU Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor LowEU
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.LowEU, new XmlQualifiedName("LowEU", DefaultNamespace)); }
		}

		/// <summary>
		/// High Instrument Range Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor HighIR
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.HighIR, new XmlQualifiedName("HighIR", DefaultNamespace)); }
		}

		/// <summary>
		/// Low Instrument Range Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor LowIR
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.LowIR, new XmlQualifiedName("LowIR", DefaultNamespace)); }
		}

		/// <summary>
		/// Close Label Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor CloseLabel
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.CloseLabel, new XmlQualifiedName("CloseLabel", DefaultNamespace)); }
		}

		/// <summary>
		/// Open Label Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor OpenLabel
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.OpenLabel, new XmlQualifiedName("OpenLabel", DefaultNamespace)); }
		}

		/// <summary>
		/// Time Zone Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor TimeZone
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.TimeZone, new XmlQualifiedName("TimeZone", DefaultNamespace)); }
		}

		/// <summary>
		/// Minimum Value Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor MinimumValue
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.MinimumValue, new XmlQualifiedName("MinimumValue", DefaultNamespace)); }
		}

		/// <summary>
		/// Maximum Value Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor MaximumValue
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.MaximumValue, new XmlQualifiedName("MaximumValue", DefaultNamespace)); }
		}

		/// <summary>
		/// Value Precision Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ValuePrecision
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.ValuePrecision, new XmlQualifiedName("ValuePrecision", DefaultNamespace)); }
		}

		/// <summary>
		/// Alarm/Event Condition Status Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ConditionStatus
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.ConditionStatus, new XmlQualifiedName("ConditionStatus", DefaultNamespace)); }
		}

		/// <summary>
		/// Alarm Quick Help Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor AlarmQuickHelp
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.AlarmQuickHelp, new XmlQualifiedName("AlarmQuickHelp", DefaultNamespace)); }
		}

		/// <summary>
		/// Alarm Area List Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor AlarmAreaList
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.AlarmAreaList, new XmlQualifiedName("AlarmAreaList", DefaultNamespace)); }
		}

		/// <summary>
		/// Alarm Primary Alarm Area Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor PrimaryAlarmArea
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.PrimaryAlarmArea, new XmlQualifiedName("PrimaryAlarmArea", DefaultNamespace)); }
		}

		/// <summary>
		/// Alarm/Event Condition Logic Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ConditionLogic
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.ConditionLogic, new XmlQualifiedName("ConditionLogic", DefaultNamespace)); }
		}

		/// <summary>
		/// Limit Exceeded Property. This field is read only.
		/// </summary>
		/// <remarks>
		/// The item value is outside the limits defined for this parameter
		/// </remarks>
		[NotNull]
		public static DAPropertyDescriptor LimitExceeded
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.LimitExceeded, new XmlQualifiedName("LimitExceeded", DefaultNamespace)); }
		}

		/// <summary>
		/// Deadband Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Deadband
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Deadband, new XmlQualifiedName("Deadband", DefaultNamespace)); }
		}

		/// <summary>
		/// HiHi Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor HighHighLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.HighHighLimit, new XmlQualifiedName("HighHighLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// Hi Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor HighLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.HighLimit, new XmlQualifiedName("HighLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// Lo Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor LowLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.LowLimit, new XmlQualifiedName("LowLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// LoLo Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor LowLowLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.LowLowLimit, new XmlQualifiedName("LowLowLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// Rate of Change Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ChangeRateLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.ChangeRateLimit, new XmlQualifiedName("ChangeRateLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// Deviation Limit Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor DeviationLimit
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.DeviationLimit, new XmlQualifiedName("DeviationLimit", DefaultNamespace)); }
		}

		/// <summary>
		/// Sound File Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor SoundFile
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.SoundFile, new XmlQualifiedName("SoundFile", DefaultNamespace)); }
		}

		/// <summary>
		/// Type System Id Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor TypeSystemId
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.TypeSystemId, new XmlQualifiedName("TypeSystemId", DefaultNamespace)); }
		}

		/// <summary>
		/// Dictionary Id Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor DictionaryId
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.DictionaryId, new XmlQualifiedName("DictionaryId", DefaultNamespace)); }
		}

		/// <summary>
		/// Type Id Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor TypeId
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.TypeId, new XmlQualifiedName("TypeId", DefaultNamespace)); }
		}

		/// <summary>
		/// Dictionary Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor Dictionary
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.Dictionary, new XmlQualifiedName("Dictionary", DefaultNamespace)); }
		}

		/// <summary>
		/// Type Description Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor TypeDescription
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.TypeDescription, new XmlQualifiedName("TypeDescription", DefaultNamespace)); }
		}

		/// <summary>
		/// Consistency Window Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor ConsistencyWindow
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.ConsistencyWindow, new XmlQualifiedName("ConsistencyWindow", DefaultNamespace)); }
		}

		/// <summary>
		/// Write Behavior Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor WriteBehavior
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.WriteBehavior, new XmlQualifiedName("WriteBehavior", DefaultNamespace)); }
		}

		/// <summary>
		/// Unconverted Item Id Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor UnconvertedItemId
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.UnconvertedItemId, new XmlQualifiedName("UnconvertedItemId", DefaultNamespace)); }
		}

		/// <summary>
		/// Unfiltered Item Id Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor UnfilteredItemId
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.UnfilteredItemId, new XmlQualifiedName("UnfilteredItemId", DefaultNamespace)); }
		}

		/// <summary>
		/// Data Filter Value Property. This field is read only.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor DataFilterValue
		{
			get { return new DAPropertyDescriptor(DAPropertyIds.DataFilterValue, new XmlQualifiedName("DataFilterValue", DefaultNamespace)); }
		}

		/// <summary>
		/// Two values of this structure are equal if they specify equal property ids and qualified name.
		/// </summary>
		public static bool operator ==([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
		{
			// Two null references are equal; the checks below make a single null unequal without
			// calling Equals on it.
			if (ReferenceEquals(id1, id2))
				return true;

			if (ReferenceEquals(id1, null) || ReferenceEquals(id2, null))
				return false;

			return id1.Equals(id2);
		}

		/// <summary>
		/// Two values of this structure are NOT equal if they specify NOT equal property ids and qualified name.
		/// </summary>
		public static bool operator !=([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
		{
			// Defined through == so that the two operators can never disagree.
			return !(id1 == id2);
		}

		/// <summary>
		/// Converts <see cref="DAPropertyIds"/> enumeration to a newly allocated <b>DAPropertyDescriptor</b> instance.
		/// </summary>
		/// <param name="propertyIds"><see cref="DAPropertyIds"/> value to convert.</param>
		/// <returns>Newly created string representation of the specified <paramref name="propertyIds"/> value.</returns>
		[NotNull]
		public static implicit operator DAPropertyDescriptor(DAPropertyIds propertyIds)
		{
			// The conversion gives a descriptor with an empty qualified name, so a converted
			// DAPropertyIds.DataType does not compare equal to the DataType member, which also
			// carries the name "DataType" in DefaultNamespace.
			return FromDAPropertyIds(propertyIds);
		}

		/// <summary>
		/// Converts 64-bit integer to a newly allocated <b>DAPropertyDescriptor</b> instance.
		/// </summary>
		/// <param name="value">Value to convert.</param>
		/// <returns>Newly created string representation of the specified <paramref name="value"/>.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		public static implicit operator DAPropertyDescriptor(long value)
		{
			return FromInt64(value);
		}

		/// <summary>
		/// Creates a new <b>DAPropertyDescriptor</b> instance from <see cref="DAPropertyIds"/> enumeration.
		/// </summary>
		/// <param name="propertyIds"><see cref="DAPropertyIds"/> value to convert.</param>
		/// <returns>Newly created <b>DAPropertyDescriptor</b> instance representing the specified <paramref name="propertyIds"/> value.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static DAPropertyDescriptor FromDAPropertyIds(DAPropertyIds propertyIds)
		{
			// Goes through the DAPropertyId conversion of the enumeration; the qualified name is
			// left empty.
			return new DAPropertyDescriptor(new DAPropertyId(propertyIds), DefaultQualifiedName);
		}

		/// <summary>
		/// Creates a new <b>DAPropertyDescriptor</b> instance from a 64-bit integer.
		/// </summary>
		/// <param name="value">Value to convert.</param>
		/// <returns>Newly created <b>DAPropertyDescriptor</b> instance representing the specified <paramref name="value"/>.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static DAPropertyDescriptor FromInt64(long value)
		{
			// Whatever range DAPropertyId accepts for the number applies here; the qualified name
			// is left empty.
			return new DAPropertyDescriptor(new DAPropertyId(value), DefaultQualifiedName);
		}

		/// <summary>
		/// Parses a qualified name from its string form.
		/// </summary>
		/// <param name="s">The string to parse.</param>
		/// <returns>The qualified name represented by the string.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
		public static XmlQualifiedName ParseQualifiedName([NotNull] string s)
		{
			// Validate arguments
			if (s == null)
				throw new ArgumentNullException("s");

			// The string format is the one OpcQualifiedName defines; QualifiedNameString formats
			// with the matching method on the same type.
			return BriviNex.OpcUtils.OpcQualifiedName.QualifiedNameStringToQualifiedName(s);
		}


		/// <summary>
		/// Determines whether the property descriptor is null, i.e. specifies neither property ID.
		/// </summary>
		[DefaultValue(true)]
		[Description("Determines whether the property descriptor is null, i.e. specifies neither property ID.")]
		[XmlIgnore]
		public bool IsNull
		{
			// True only when the id equals None and the qualified name is empty; a descriptor that
			// has only a qualified name is not null.
			get { return (this._propertyId == DAPropertyIds.None) && (this._qualifiedName.IsEmpty); }
		}

		/// <summary>
		/// The Property ID of the OPC property.
		/// </summary>
		[DataMember]
		[DefaultValue(typeof(DAPropertyId), DefaultAsString)]
		[Description("The Property ID of the OPC property.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues(typeof(DAPropertyId))]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[PropertyBehavior(true)]
		public DAPropertyId PropertyId
		{
			get { return this._propertyId; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				System.Diagnostics.Contracts.Contract.Ensures(this._propertyId != null);

				this._propertyId = value;
				OnPropertyChanged("PropertyId");
			}
		}

		/// <summary>
		/// The qualified name for this property (used with OPC XML-DA).
		/// </summary>
		[DataMember]
		[Description("The qualified name for this property (used with OPC XML-DA).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public XmlQualifiedName QualifiedName
		{
			get
			{
				// Validate the components invariant
				System.Diagnostics.Contracts.Contract.Ensures(this._qualifiedName != null);

				return this._qualifiedName;
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Validate arguments
				if (value == null)
					// ReSharper disable once NotResolvedInText
					throw new ArgumentNullException("value");

				// Validate the components invariant
				System.Diagnostics.Contracts.Contract.Ensures(this._qualifiedName != null);

				this._qualifiedName = value;
				OnPropertyChanged("QualifiedName");
			}
		}

		/// <summary>
		/// The string form of the qualified name for this property (used with OPC XML-DA).
		/// </summary>
		[DefaultValue(DefaultAsString)]
		[Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
		[PropertyBehavior(false)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[XmlIgnore]
		public string QualifiedNameString
		{
			// An empty qualified name gives DefaultAsString; any other name is formatted by
			// OpcQualifiedName.
			get
			{
				// Validate the result
				System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<string>() != null);
				// ReSharper disable once ConditionIsAlwaysTrueOrFalse
				// ReSharper disable once HeuristicUnreachableCode
				return ((this._qualifiedName == null) || this._qualifiedName.IsEmpty ? DefaultAsString : BriviNex.OpcUtils.OpcQualifiedName.QualifiedNameToQualifiedNameString(this._qualifiedName));
			}
			// The parsed name goes through the QualifiedName setter, so a null parse result is
			// rejected there.
			set
			{
				// Validate arguments
				if (value == null)
					// ReSharper disable once NotResolvedInText
					throw new ArgumentNullException("value");
				// ReSharper disable once HeuristicUnreachableCode

				// ReSharper disable once ConstantConditionalAccessQualifier
				QualifiedName = BriviNex.OpcUtils.OpcQualifiedName.QualifiedNameStringToQualifiedName(value);
			}
		}

		[ContractVerification(false)]
		private bool HasPropertyId()
		{
			return this._propertyId != null;
		}

		#region 'GetHashCode', 'Equals', 'MakeArgumentString', 'ToString'

		/// <summary>
		/// Two values of this type are equal if all their properties are equal.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[ContractVerification(false)]
		public bool Equals([CanBeNull] DAPropertyDescriptor other)
		{
			// A descriptor matches only when both the property id and the qualified name match, so
			// an id-only descriptor and the same id with a qualified name are unequal.
			// XmlQualifiedName equality compares Name and Namespace by value, so separately built
			// names with the same parts are equal.
			if (ReferenceEquals(other, null))
				return false;
			bool result =
				(other.PropertyId == this.PropertyId) &&
				(other.QualifiedName == this.QualifiedName);
			return result;
		}

		/// <summary>
		/// Returns a System.Boolean indicating whether this instance is equal to a specified object.
		/// </summary>
		/// <param name="obj">The specified object to compare with.</param>
		/// <returns>Returns true if this instance is equal to a specified object, otherwise false.</returns>
		public override bool Equals([CanBeNull] object obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			// Exact type comparison; an object of any other type is never equal.
			if (GetType() != obj.GetType())
				return false;
			return this.Equals((DAPropertyDescriptor)obj);
		}

		/// <summary>
		/// Returns the hash code to be used for hashing algorithms.
		/// </summary>
		/// <returns>The hash code for the object</returns>
		public override int GetHashCode()
		{
			// The hash uses the same two members that Equals compares, so equal descriptors hash
			// alike; keep the two in step if either changes.
			return this.PropertyId.GetHashCode() ^ this.QualifiedName.GetHashCode() ^ 0;
		}

		/// <summary>
		/// Formats argument string.
		/// </summary>
		/// <param name="informativeOnly">Determines whether to include only informative members in the formatted string; <b>true</b> means the formatted string is for informative purposes only); otherwise, <b>false</b>.</param>
		/// <returns>The string containing the formatted argument.</returns>
		[NotNull]
		public string MakeArgumentString(bool informativeOnly)
		{
			// Validate the result
			System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<string>() != null);

			// Both the qualified name and the property id are passed on; informativeOnly is
			// forwarded unchanged.
			return string.Format("{0}", BriviNex.EasyOpc.OpcArgumentUtils.MakeQualifiedNameString(informativeOnly, this.QualifiedName, this.PropertyId));
		}

		/// <summary>
		/// Returns The string representation of the value of this instance.
		/// </summary>
		// ReSharper disable HeuristicUnreachableCode
		// ReSharper disable ConditionIsAlwaysTrueOrFalse
		[NotNull]
		public override string ToString()
		{
			// Validate the result
			System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<string>() != null);

			// When the id is None, the qualified name is shown, or an empty string if that is
			// empty too. Otherwise only the property code is shown, in parentheses, and the
			// qualified name is left out.
			return (this.PropertyId.Id == DAPropertyIds.None ? (this.QualifiedName.IsEmpty ? DefaultAsString : BriviNex.OpcUtils.OpcQualifiedName.MakeQualifiedNameString(this.QualifiedName.Name, this.QualifiedName.Namespace)) :
				"(" + this.PropertyId.ToPropertyCode() + ")");
		}

		#endregion

		#region Methods implementing ICloneable

		/// <summary>
		/// Creates a new object that is a copy of the current instance. Implements <see cref="System.ICloneable"/>.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			// The clone shares no member instance with this one; see DeepClone.
			return this.DeepClone();
		}

		#endregion

		#region Methods implementing INotifyPropertyChanged

		/// <summary>
		/// Fires when any property value changes.
		/// </summary>
		[field: NonSerialized]
		[Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Methods implementing ISerializable

		/// <summary>
		/// Populates a <b><see cref="T:System.Runtime.Serialization.SerializationInfo"/></b> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <b><see cref="T:System.Runtime.Serialization.SerializationInfo"/></b> to populate with data.</param>
		/// <param name="context">The destination (see <b><see cref="T:System.Runtime.Serialization.StreamingContext"/></b>) for this serialization.</param>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Validate arguments
			BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

			// The base data is written before the members. The key names "PropertyId" and
			// "QualifiedName" are part of the binary form written here.
			base.GetObjectData(info, context);
			
			info.AddValue("PropertyId", this.PropertyId);
			info.AddValue("QualifiedName", this.QualifiedName);
		}

		#endregion

		#region Internal utilities - (de)serialization methods

		/// <summary>
		/// Writes object to string list.
		/// </summary>
		/// <param name="stringList">The string list to write to. Cannot be null.</param>
		/// <param name="isLast">A value indicating whether object s serialized at the end of the string representation.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void WriteStringList(IList<string> stringList, bool isLast)
		{
			// If only a qualified name is specified, and it uses a colon (=has the form namespace:name), and it's not a property code,
			// then write out the qualified name - it cannot be written out using the standard writing method, since property descriptor
			// would then be mistaken for a property code.
			// ReSharper disable once PossibleNullReferenceException
			if (this.PropertyId.IsNull && this.QualifiedNameString.Contains(":"))
			{
				// ReSharper disable once ImpureMethodCallOnReadonlyValueField
				// ReSharper disable once PossibleNullReferenceException
				stringList.Add(this.QualifiedNameString);
				// Exactly one entry is written for this case and the property id is not written.
				// In the other cases, a descriptor whose id is Null writes nothing when it is
				// last, so a trailing default leaves the list unchanged.
				return;
			}

			// In all other cases, use the default approach.
			if (!isLast || this.PropertyId != DAPropertyIds.Null)
				this.PropertyId.WriteStringList(stringList, isLast);
		}

		#endregion

		#region Methods implementing _DAPropertyDescriptor

		// COM clients get the same text as ToString.
		string _DAPropertyDescriptor.DisplayString
		{
			get { return ToString(); }
		}

		string _DAPropertyDescriptor.QualifiedNameString
		{
			get { return this.QualifiedNameString; } // ReSharper disable once ConstantConditionalAccessQualifier
			// A null from a COM client becomes an empty string here, instead of the
			// ArgumentNullException the public setter throws.
			set { this.QualifiedNameString = value ?? ""; }
		}

		/// <summary>
		/// Gets the <b>Type</b> object which exactly corresponds to the type of this instance of the Property Descriptor.
		/// </summary>
		/// <returns>The exact type of this instance.</returns>
		Type _DAPropertyDescriptor.GetType()
		{
			// Returns the runtime type; the explicit implementation exposes GetType through the
			// COM interface.
			return base.GetType();
		}

		#endregion

		#region Xml Serialization/Deserialization

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		/// <summary>
		/// When overridden in a derived class, this method allows further reading of the XML stream by the derived type.
		/// </summary>
		/// <param name="reader">XmlReader instance to read the XML representation of the state of this object from.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Validate arguments
			BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(reader, "reader");

			// The base element is read first and the members after it, in the same order
			// WriteXmlElement writes them; keep the two methods in the same order.
			base.ReadXmlElement(reader);
			// Each default here must equal the one passed to SerializeWithDefault in
			// WriteXmlElement, or a round trip can change the value.
			this.PropertyId = reader.DeserializeWithDefault("PropertyId", XmlNs, (DAPropertyId)DAPropertyIds.Null);
			this.QualifiedName = reader.DeserializeWithDefault("QualifiedName", XmlNs, DefaultQualifiedName);
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		/// <summary>
		/// When overridden in a derived class, this method allows further writing of the XML stream by the derived type.
		/// </summary>
		/// <param name="writer">XmlWriter instance to write the XML representation of the state of this object to.</param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// Validate arguments
			BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(writer, "writer");

			// Written in the same order ReadXmlElement reads: base data first, then PropertyId,
			// then QualifiedName.
			base.WriteXmlElement(writer);
			writer.SerializeWithDefault("PropertyId", XmlNs, this.PropertyId, (DAPropertyId)DAPropertyIds.Null);
			writer.SerializeWithDefault("QualifiedName", XmlNs, this.QualifiedName, DefaultQualifiedName);
		}

		// ReSharper disable UnusedMember.Local

		[NotNull]
		private string XmlNs
		{
			// Reading and writing both use this namespace for the member elements, so the two stay
			// consistent.
			get
			{
				// Validate the result
				System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<string>() != null);

				// ReSharper disable once RedundantNameQualifier
				System.Diagnostics.Contracts.Contract.Assume(this.GetType().Namespace != null);
				// ReSharper disable once RedundantNameQualifier
				System.Diagnostics.Contracts.Contract.Assume(this.GetType().Name != null);
				// ReSharper disable once ConditionIsAlwaysTrueOrFalse
				return BriviNex.BaseLib.Xml.XmlNs.Combine(BriviNex.BaseLib.Xml.XmlNs.EngineeringNamespace, BriviNex.BaseLib.Xml.XmlNs.BaseNs);
			}
		}

		// ReSharper restore UnusedMember.Local

		#endregion

		[NotNull]
		private DAPropertyDescriptor DeepClone()
		{
			// Validate the result
			System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<DAPropertyDescriptor>() != null);

			// The copy constructor builds a new DAPropertyId and a new XmlQualifiedName from this
			// instance's parts.
			return new DAPropertyDescriptor(this);
		}

		private void _propertyId_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Validate arguments
			if (sender == null)
				throw new ArgumentNullException("sender");
			if (propertyChangedEventArgs == null)
				throw new ArgumentNullException("propertyChangedEventArgs");
		}

		private void OnPropertyChanged([NotNull] string propertyName)
		{
			// Validate arguments
			// ReSharper disable once JoinNullCheckWithUsage
			if (propertyName == null)
				throw new ArgumentNullException("propertyName");

			// Do not raise event when in design mode
			if (this.IsInDesignMode)
				return;

			// ReSharper disable once PossibleNullReferenceException
			if (this.PropertyChanged != null)
				// ReSharper disable once PossibleNullReferenceException
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		// Called by name by the ComponentModel designer to reset QualifiedName to an empty name.
		private void ResetQualifiedName()
		{
			QualifiedName = DefaultQualifiedName;
		}

		private bool ShouldSerializeQualifiedName()
		{
			// Called by name by the ComponentModel designer. Because XmlQualifiedName compares by
			// value, any name with a non-empty Name or Namespace is serialized.
			return QualifiedName != DefaultQualifiedName;
		}
	}
}
