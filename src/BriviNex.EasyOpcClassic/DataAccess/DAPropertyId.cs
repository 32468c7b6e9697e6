using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
#region Class DAPropertyId
    /// <summary>
    /// <para>
    /// OPC-DA Property Id.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// The .NET-wrapped Property Id provides a robust, encapsulated, enhanced-type representation of the OPC-DA Property Id.
    /// </para>
    /// <para>
    /// The empty Property Id is not permitted, but a <see langword="null"/> Property Id is permitted.
    /// In the OPC standard, empty Property Ids have never been defined.
    /// However, in the usual source code errors, this situation may occur relatively easily,
    /// leading to results that are not obviously related to the cause.
    /// Therefore, <see cref="DAPropertyId"/> does not permit empty values.
    /// </para>
    /// </remarks>
#region Class Attributes
    [Serializable]
    [Description("The identifying number assigned by the OPC server to the property.")]
    [Designable]
    [DisplayName("OPC-DA Property ID")]
    [Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DAPropertyIdEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(DAPropertyId))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Guid("558D42E1-1548-4E77-B81C-D5D1B3B8E290")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_DAPropertyId))]
    [TypeConverter(typeof(DAPropertyIdConverter))]
#endregion
    public sealed class DAPropertyId : Info, _DAPropertyId, INotifyPropertyChanged, IStandardNamed, IStringListSerializable
    {
#region Supporting Types
        // This is the per-id entry of PropertyInfoDictionary. Type may not be null and starts as
        // object. Name may be null, and GetName turns that into "".
        private class DAPropertyInfo
        {
            /// <summary>
            /// The object default means an entry that omits Type still answers GetPropertyType with
            /// a usable type.
            /// </summary>
            [InvalidValue(null, typeof(ArgumentNullException))]
            [NotNull]
            public Type Type = typeof(object);
            /// <summary>
            /// A null name here is reported as an empty string by GetName.
            /// </summary>
            [CanBeNull]
            public string Name;

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
#endregion

#region Public Constants

        /// <summary>
        /// A default string value.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// A default internal value.
        /// </summary>
        public const DAPropertyIds DefaultInternalValue = DAPropertyIds.Null;

        /// <summary>
        /// A default value of the <see cref="IsNull"/> property.
        /// </summary>
        public const bool DefaultIsNull = true;

        /// <summary>
        /// A default numerical value. Equals to -1.
        /// </summary>
        public const long DefaultNumericalValue = -1;

#endregion

#region Private Class Static Variables

        // The named-value table is set once in the static constructor and read only through
        // StandardNamedValues.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once NotNullMemberIsNotInitialized
        private static readonly Initialize<INamedValues> InitializeStandardNamedValues;

        // This is filled once in the static constructor and never changed afterwards, so lookups
        // need no locking.
        [NotNull]
        [ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once NotNullMemberIsNotInitialized
        private static readonly Dictionary<DAPropertyIds, DAPropertyInfo> PropertyInfoDictionary;

#endregion

#region Constructors

        /// <summary>
        /// Class static constructor.
        /// </summary>
        [ThrowsNothing]
        static DAPropertyId()
        {
            // The enum-based name table sits behind Initialize and is reached only through
            // StandardNamedValues.Value. It drives StandardName, not GetName, so the two name
            // sources are kept separately.
            InitializeStandardNamedValues = new Initialize<INamedValues>(() =>
              {
                  return new EnumNamedValues(typeof(DAPropertyIds));
              });
            // This map is the single source for GetName and GetPropertyType. Entries from
            // TypeSystemId onward set only Name, so their value type reports as object. Adding an
            // id here makes it show a name in ToString as well.
            PropertyInfoDictionary = new Dictionary<DAPropertyIds, DAPropertyInfo>
            {
                {DAPropertyIds.DataType, new DAPropertyInfo {Type = typeof(short), Name = "DataType"}},
                {DAPropertyIds.Value, new DAPropertyInfo {Type = typeof(object), Name = "Value"}},
                {DAPropertyIds.Quality, new DAPropertyInfo {Type = typeof(short), Name = "Quality"}},
                {DAPropertyIds.Timestamp, new DAPropertyInfo {Type = typeof(DateTime), Name = "Timestamp"}},
                {DAPropertyIds.AccessRights, new DAPropertyInfo {Type = typeof(int), Name = "AccessRights"}},
                {DAPropertyIds.ScanRate, new DAPropertyInfo {Type = typeof(float), Name = "ScanRate"}},
                {DAPropertyIds.EUType, new DAPropertyInfo {Type = typeof(int), Name = "EUType"}},
                {DAPropertyIds.EUInfo, new DAPropertyInfo {Type = typeof(string[]), Name = "EUInfo"}},
                {DAPropertyIds.EUUnits, new DAPropertyInfo {Type = typeof(string), Name = "EUUnits"}},
                {DAPropertyIds.Description, new DAPropertyInfo {Type = typeof(string), Name = "Description"}},
                {DAPropertyIds.HighEU, new DAPropertyInfo {Type = typeof(double), Name = "HighEU"}},
                {DAPropertyIds.LowEU, new DAPropertyInfo {Type = typeof(double), Name = "LowEU"}},
                {DAPropertyIds.HighIR, new DAPropertyInfo {Type = typeof(double), Name = "HighIR"}},
                {DAPropertyIds.LowIR, new DAPropertyInfo {Type = typeof(double), Name = "LowIR"}},
                {DAPropertyIds.CloseLabel, new DAPropertyInfo {Type = typeof(string), Name = "CloseLabel"}},
                {DAPropertyIds.OpenLabel, new DAPropertyInfo {Type = typeof(string), Name = "OpenLabel"}},
                {DAPropertyIds.TimeZone, new DAPropertyInfo {Type = typeof(int), Name = "TimeZone"}},
                {DAPropertyIds.ConditionStatus, new DAPropertyInfo {Type = typeof(string), Name = "ConditionStatus"}},
                {DAPropertyIds.AlarmQuickHelp, new DAPropertyInfo {Type = typeof(string), Name = "AlarmQuickHelp"}},
                {DAPropertyIds.AlarmAreaList, new DAPropertyInfo {Type = typeof(string[]), Name = "AlarmAreaList"}},
                {
                    DAPropertyIds.PrimaryAlarmArea,
                    new DAPropertyInfo {Type = typeof(string), Name = "PrimaryAlarmArea"}
                },
                {DAPropertyIds.ConditionLogic, new DAPropertyInfo {Type = typeof(string), Name = "ConditionLogic"}},
                {DAPropertyIds.LimitExceeded, new DAPropertyInfo {Type = typeof(string), Name = "LimitExceeded"}},
                {DAPropertyIds.Deadband, new DAPropertyInfo {Type = typeof(double), Name = "Deadband"}},
                {DAPropertyIds.HighHighLimit, new DAPropertyInfo {Type = typeof(double), Name = "HighHighLimit"}},
                {DAPropertyIds.HighLimit, new DAPropertyInfo {Type = typeof(double), Name = "HighLimit"}},
                {DAPropertyIds.LowLimit, new DAPropertyInfo {Type = typeof(double), Name = "LowLimit"}},
                {DAPropertyIds.LowLowLimit, new DAPropertyInfo {Type = typeof(double), Name = "LowLowLimit"}},
                {DAPropertyIds.ChangeRateLimit, new DAPropertyInfo {Type = typeof(double), Name = "ChangeRateLimit"}},
                {DAPropertyIds.DeviationLimit, new DAPropertyInfo {Type = typeof(double), Name = "DeviationLimit"}},
                {DAPropertyIds.SoundFile, new DAPropertyInfo {Type = typeof(string), Name = "SoundFile"}},
                {DAPropertyIds.TypeSystemId, new DAPropertyInfo {Name = "TypeSystemId"}},
                {DAPropertyIds.DictionaryId, new DAPropertyInfo {Name = "DictionaryId"}},
                {DAPropertyIds.TypeId, new DAPropertyInfo {Name = "TypeId"}},
                {DAPropertyIds.Dictionary, new DAPropertyInfo {Name = "Dictionary"}},
                {DAPropertyIds.TypeDescription, new DAPropertyInfo {Name = "TypeDescription"}},
                {DAPropertyIds.ConsistencyWindow, new DAPropertyInfo {Name = "ConsistencyWindow"}},
                {DAPropertyIds.WriteBehavior, new DAPropertyInfo {Name = "WriteBehavior"}},
                {DAPropertyIds.UnconvertedItemId, new DAPropertyInfo {Name = "UnconvertedItemId"}},
                {DAPropertyIds.UnfilteredItemId, new DAPropertyInfo {Name = "UnfilteredItemId"}},
                {DAPropertyIds.DataFilterValue, new DAPropertyInfo {Name = "DataFilterValue"}},
            };
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// This constructor assigns the <see cref="DefaultInternalValue"/> value
        /// to the <see cref="InternalValue"/> property.
        /// </remarks>
        [ThrowsNothing]
        public DAPropertyId()
            : this(DAPropertyIds.Null)
        {
        }

        /// <summary>
        /// Constructor which takes an instance of this class as a parameter.
        /// </summary>
        /// <param name="propertyId">The instance of this class to initialize this instance with.</param>
        /// <remarks>
        /// This constructor assigns the <paramref name="propertyId"/>'s <see cref="InternalValue"/> property
        /// to the <see cref="InternalValue"/> property of this instance.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="propertyId"/> is <see langword="null"/>.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public DAPropertyId([NotNull] DAPropertyId propertyId)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)).InternalValue)
        {
        }

        /// <summary>
        /// Constructor which takes the appropriate internal structure as a parameter.
        /// </summary>
        /// <param name="internalValue">The appropriate internal structure.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="internalValue"/> is not one of the valid values.</para>
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAPropertyId([ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)] DAPropertyIds internalValue)
        {
            // The field is written directly here, so construction raises no PropertyChanged event.
            _internalValue = internalValue;
        }

        /// <summary>
        /// Constructor which takes the appropriate internal structure given as a value of a numeric type as a parameter.
        /// </summary>
        /// <param name="numericalValue">The appropriate internal structure.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="numericalValue"/> is not one of the valid values.</para>
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAPropertyId([ValueLimits((long) DAPropertyIds.None, (long) 0xFFFFFFFF)] long numericalValue)
            : this((DAPropertyIds) numericalValue)
        {
        }

        /// <summary>
        /// Deserialize constructor.
        /// </summary>
        /// <param name="info"> </param>
        /// <param name="context"> </param>
        /// <exception cref="ArgumentNullException">
        /// <para>
        /// <paramref name="info"/> is <see langword="null"/>.
        /// </para>
        /// </exception>
        /// <exception cref="SerializationException">
        /// <para>Deserialization encountered an error.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private DAPropertyId([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key "NumericalValue" must match the one written in GetObjectData. The value goes
            // through the NumericalValue setter, so deserializing also raises PropertyChanged,
            // which has no subscribers yet at this point.
            NumericalValue = info.GetInt64("NumericalValue");
        }

#endregion

#region Public Class Properties

        /// <summary>
        /// Gets an instance of this class in its default state.
        /// </summary>
        /// <value>
        /// Instance of this class in its default state.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAPropertyId Default
        {
            // Each read returns a fresh instance, so a caller mutating it cannot affect other
            // users of Default.
            [ThrowsNothing]
            get { return new DAPropertyId(); }
        }

#endregion

#region Public Class Operators
        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // Two references to the same instance, including two nulls, are equal. A single null
            // is never equal to a non-null id.
            if (ReferenceEquals(propertyId1, propertyId2)) return true;
            if (ReferenceEquals(propertyId1, null) || ReferenceEquals(propertyId2, null)) return false;
            // This calls the private typed Equals, which compares only _internalValue.
            return propertyId1.Equals(propertyId2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // Defined through == so that null handling stays identical for both operators.
            return !(propertyId1 == propertyId2);
        }

        /// <summary>
        /// Implicit conversion to <see cref="long" />.
        /// </summary>
        [ThrowsNothing]
        public static implicit operator long([CanBeNull] DAPropertyId propertyId)
        {
            // A null reference converts to the number of DAPropertyIds.Null instead of throwing.
            return ToInt64(propertyId);
        }

        /// <summary>
        /// Implicit conversion from <see cref="long" />.
        /// </summary>
        [NotNull]
        public static implicit operator DAPropertyId(long numericalValue)
        {
            // A new instance is created on every conversion. No cached instances are shared.
            return FromInt64(numericalValue);
        }

        /// <summary>
        /// Implicit conversion from <see cref="DAPropertyIds"/>.
        /// </summary>
        [NotNull]
        public static implicit operator DAPropertyId(DAPropertyIds internalValue)
        {
            // Like the long conversion, this always allocates a new instance.
            return FromDAPropertyIds(internalValue);
        }

        /// <summary>
        /// Implicit conversion to <see cref="DAPropertyIds"/>.
        /// </summary>
        [ThrowsNothing]
        public static implicit operator DAPropertyIds([CanBeNull] DAPropertyId propertyId)
        {
            // A null reference converts to DAPropertyIds.Null, which keeps the conversion free of
            // exceptions.
            return ToDAPropertyIds(propertyId);
        }
#endregion

#region Public Class Methods

        /// <summary>
        /// Creates an instance from an existing <see cref="DAPropertyIds"/> structure.
        /// </summary>
        /// <param name="internalValue">The internal <see cref="DAPropertyIds"/> structure to use to create the instance.</param>
        /// <returns>
        /// Instance of the <see cref="DAPropertyId"/> class.
        /// </returns>
        [NotNull]
        public static DAPropertyId FromDAPropertyIds(DAPropertyIds internalValue)
        {
            // Every call returns a distinct, independently mutable instance.
            return new DAPropertyId(internalValue);
        }

        /// <summary>
        /// Creates an instance from its numerical representation in a 64-bit signed integer.
        /// </summary>
        /// <param name="value">The numeric representation to use to create the instance.</param>
        /// <returns>
        /// Instance of the <see cref="DAPropertyId"/> class.
        /// </returns>
        [NotNull]
        public static DAPropertyId FromInt64(long value)
        {
            // The long goes through the long constructor, which casts it to the enum.
            return new DAPropertyId(value);
        }

        /// <summary>
        /// Gets the type of the value of the specific Property ID.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to read the type for.</param>
        /// <returns>
        /// Type of the value of the property ID; <see cref="object"/> when not as expected.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="propertyId"/> does not denote a valid value.
        /// </para>
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static Type GetPropertyType([ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)] DAPropertyIds propertyId)
        {
            // Guid.Empty means no specific server. This is the same path COM takes for a null
            // CLSID string.
            return GetPropertyType(propertyId, Guid.Empty);
        }

        /// <summary>
        /// Gets the type of the value of the specific Property ID and server.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to read the type for.</param>
        /// <param name="serverClsid">CLSID of the server from which the Property ID originates.</param>
        /// <returns>
        /// Type of the value of the property ID; <see cref="object"/> when not as expected.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="propertyId"/> does not denote a valid value.
        /// </para>
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static Type GetPropertyType([ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)] DAPropertyIds propertyId, Guid serverClsid)
        {
            DAPropertyInfo info;
            // Ids outside the map, and entries created without an explicit Type, both yield
            // typeof(object). The DAPropertyInfo initializer already defaults Type to object.
            if (PropertyInfoDictionary.TryGetValue(propertyId, out info))
                return info.Type;
            return typeof(object);
        }

        /// <summary>
        /// Gets the name of a specific Property ID.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to obtain the name for.</param>
        /// <returns>
        /// Name of the specific Property ID.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="propertyId"/> does not denote a valid value.
        /// </para>
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static string GetName([ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)] DAPropertyIds propertyId)
        {
            // Guid.Empty stands for no specific server. This matches the parameterless GetName.
            return GetName(propertyId, Guid.Empty);
        }

        /// <summary>
        /// Gets the name of a specific Property ID and server.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to obtain the name for.</param>
        /// <param name="serverClsid">CLSID of the server from which the Property ID originates.</param>
        /// <returns>
        /// Name of the specific Property ID.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="propertyId"/> does not denote a valid value.
        /// </para>
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static string GetName([ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)] DAPropertyIds propertyId, Guid serverClsid)
        {
            // Null gets an empty name, so ToString and other display code show nothing for a null
            // id.
            if (propertyId == DAPropertyIds.Null)
                return "";
            // Zero has no entry in the map. Its name is fixed here as "None".
            if (propertyId == 0)
                return "None";
            DAPropertyInfo info;
            if (PropertyInfoDictionary.TryGetValue(propertyId, out info))
                return info.Name ?? "";
            // Ids outside the map get an empty name rather than an exception. ToString then shows
            // only the number.
            return "";
        }

        /// <summary>
        /// Gets the internal <see cref="DAPropertyIds"/> structure equivalent to a <see cref="DAPropertyId"/> instance.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to extract the value of.</param>
        /// <returns>
        /// <see cref="DAPropertyIds"/> structure representing the value of <paramref name="propertyId"/>.
        /// </returns>
        [ThrowsNothing]
        public static DAPropertyIds ToDAPropertyIds([CanBeNull] DAPropertyId propertyId)
        {
            // Null and an instance holding Null produce the same result, so callers cannot tell
            // them apart through this value.
            return propertyId != null ? propertyId.InternalValue : DAPropertyIds.Null;
        }

        /// <summary>
        /// Gets the numerical value equivalent to a <see cref="DAPropertyId"/> instance.
        /// </summary>
        /// <param name="propertyId">The instance of the <see cref="DAPropertyId"/> structure to extract the value of.</param>
        /// <returns>
        /// 64-bit signed integer representing the value of <paramref name="propertyId"/>.
        /// </returns>
        [ThrowsNothing]
        public static long ToInt64([CanBeNull] DAPropertyId propertyId)
        {
            // This inherits the null mapping of ToDAPropertyIds, so a null reference yields the
            // numerical value of Null.
            return (long) ToDAPropertyIds(propertyId);
        }

#endregion

#region Private Class Properties

        // Every standard-name lookup goes through this one accessor to the named-value table.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static INamedValues StandardNamedValues
        {
            [ThrowsNothing]
            get { return InitializeStandardNamedValues.Value; }
        }

#endregion

#region Private Class Methods
        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [ThrowsNothing]
        private static bool FindStandardName(DAPropertyIds propertyId, [CanBeNull] out string standardName)
        {
            // This looks up the enum's own member names, not the names in PropertyInfoDictionary.
            return StandardNamedValues.FindName(propertyId, out standardName);
        }

        [ThrowsNothing]
        private static bool FindStandardPropertyId([NotNull] string name, out DAPropertyIds propertyId)
        {
            object value;
            if (!StandardNamedValues.FindValue(name, out value))
            {
                // On failure, None is reported, but callers must check the return value before
                // using it.
                propertyId = DAPropertyIds.None;
                return false;
            }

            // This cast assumes the name table was built from DAPropertyIds, which the static
            // constructor guarantees.
            propertyId = (DAPropertyIds) value;
            return true;
        }
#endregion

#region Public Instance Properties

        /// <summary>
        /// <para>
        /// Gets or sets the internal value of the <see cref="DAPropertyId"/> structure instance.
        /// </para>
        /// </summary>
        /// <value>
        /// Reference to an internal <see cref="DAPropertyIds"/> structure.
        /// </value>
        /// <remarks>
        /// The internal structure <see cref="DAPropertyIds"/> is defined by BriviNex. It is an enumeration derived from
        /// the types prescribed by the OPC Foundation.
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// The value being assigned does not denote one of the valid values.
        /// </para>
        /// </exception>
        /// <seealso cref="StandardName"/>
        [DefaultValue(DefaultInternalValue)]
        [Description("The internal (enumerated) value of the property Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Internal Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [ValueLimits(DAPropertyIds.None, (DAPropertyIds) 0xFFFFFFFF)]
        public DAPropertyIds InternalValue
        {
            [ThrowsNothing]
            get { return _internalValue; }

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                _internalValue = value;
                // The event fires on every assignment, even when the value does not change, and
                // names only InternalValue. RefreshProperties.All makes designers re-read the
                // related properties.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
            }
        }

        /// <summary>
        /// Gets whether the Property Id is null.
        /// </summary>
        /// <value>
        /// Whether the Property Id is null.
        /// </value>
        [ThrowsNothing]
        [Category("Classification")]
        [DefaultValue(DefaultIsNull)]
        [Description("Determines whether the property Id is null.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // Only DAPropertyIds.Null counts as null. None, the zero value, is a real id.
            get { return _internalValue == DAPropertyIds.Null; }
        }

        /// <summary>
        /// Gets or sets the numerical value of the <see cref="DAPropertyId"/> instance.
        /// </summary>
        /// <value>
        /// Numerical value of the property ID.
        /// </value>
        [DefaultValue(DefaultNumericalValue)]
        [Description("The numerical (integer) value of the property Id.")]
        [DisplayName("Numerical Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValueLimits(0L, 0xFFFFFFFFL)]
        public long NumericalValue
        {
            [ThrowsNothing]
            get { return (long) _internalValue; }

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Every path that changes the value, including COM, XML and binary
                // deserialization, funnels through this setter or the InternalValue setter.
                _internalValue = (DAPropertyIds) value;
                // The event names only NumericalValue. The cast stores any long into the enum
                // without a range check in this code.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
            }
        }

#endregion

#region Public Instance Methods

        /// <summary>
        /// Compares this instance to the specified object.
        /// </summary>
        /// <param name="obj"> </param>
        /// <returns>
        /// Whether the current instance of this class denotes the same value as the given
        /// other instance of this class.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // The exact-type test rejects any other type, including the enum and numbers, even
            // though implicit conversions to them exist.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (DAPropertyId) obj;
            return Equals(other);
        }

        /// <summary>
        /// Calculates the hash code for the object.
        /// </summary>
        /// <returns></returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash uses the same single field as Equals, which keeps equal ids in the same
            // hash bucket.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Gets the name of the Property ID.
        /// </summary>
        /// <returns>
        /// Name of the Property ID.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public string GetName()
        {
            // The overload without a server passes only the current value.
            return GetName(_internalValue);
        }

        /// <summary>
        /// Gets the name of the Property ID.
        /// </summary>
        /// <param name="serverClsid">CLSID of the server from which the Property ID originates.</param>
        /// <returns>
        /// Name of the Property ID.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public string GetName(Guid serverClsid)
        {
            // This forwards the current value together with the caller's CLSID.
            return GetName(_internalValue, serverClsid);
        }

        /// <summary>
        /// Gets the type of the value of the Property ID.
        /// </summary>
        /// <returns>
        /// Type of the value of the Property ID.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public Type GetPropertyType()
        {
            // This forwards the current value without a server.
            return GetPropertyType(_internalValue);
        }

        /// <summary>
        /// Gets the type of the value of the Property ID (and server).
        /// </summary>
        /// <param name="serverClsid">CLSID of the server from which the Property ID originates.</param>
        /// <returns>
        /// Type of the value of the Property ID.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public Type GetPropertyType(Guid serverClsid)
        {
            // This forwards the current value with the caller's CLSID.
            return GetPropertyType(_internalValue, serverClsid);
        }

        /// <summary>
        /// Default string representation of the object.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // A null id prints as an empty string, matching the empty string that string-list
            // deserialization maps back to null.
            if (IsNull)
                return "";
            // Both the number and the format use the current culture, so the text is for display,
            // not for parsing back. For a numerical value n whose name is "Value", the result is
            // "n(Value)".
            string numericalString = NumericalValue.ToString(CultureInfo.CurrentCulture);
            string name = GetName();
            // Ids without a known name print as the bare number, with no empty parentheses.
            if (!name.IsEmpty())
                return string.Format(CultureInfo.CurrentCulture, "{0}({1})", numericalString, name);
            return numericalString;
        }

        /// <summary>
        /// Creates a clone of the item.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // This returns a separate instance, so later changes to the source do not show in the
            // clone.
            return DeepClone();
        }
#endregion

#region Public Instance Events
        /// <summary>
        /// Occurs after a change to a property value has been made.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;
#endregion

#region IInfo implementation
        /// <summary>
        /// Gets the data from the instance that need to be serialized and stored in the supplied
        /// <see cref="SerializationInfo"/> for the serialization process.
        /// </summary>
        /// <param name="info"> </param>
        /// <param name="context"> </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="SerializationException">
        /// <para>Serialization encountered an error.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This runs before the base call so a null info fails here with ArgumentNullException.
            // The key added below is the one the deserialization constructor reads.
            Always.RequiresNotNull(info, nameof(info));

            // Call base
            base.GetObjectData(info, context);

            // Store our own properties
            info.AddValue("NumericalValue", NumericalValue);
        }
#endregion

#region IStandardNamed implementation
        /// <summary>
        /// Gets or sets a symbolic name of the current value if it is one of the predefined values.
        /// </summary>
        /// <value>
        /// Symbolic name of the current value if it is one of the predefined values. An empty string
        /// if the <see cref="InternalValue"/> property is not assigned to one of the predefined values.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="value"/> is <see langword="null"/> and the setter is called.
        /// </exception>
        /// <remarks>
        /// When setting the value, this property is case-insensitive.
        /// </remarks>
        [Category("(Cataloguing)")]
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        [DefaultValue("Null")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Standard Name")]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        [XmlIgnore]
        public string StandardName
        {
            [ThrowsNothing]
            get
            {
                string result;
                // This passes this through the implicit conversion to DAPropertyIds. If no
                // standard name exists, the property reads as an empty string rather than null.
                if (FindStandardName(this, out result))
                    return result;
                return string.Empty;
            }

            [Throws(typeof(ArgumentException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here. The COM-facing StandardName setter turns null into ""
                // first, so from COM a null becomes the no-op below.
                Always.RequiresNotNull(value, nameof(value));

                // Special case of  "" -> No operation. The property stores the current standard name.
                if (string.IsNullOrEmpty(value))
                    return;

                // Get the current standard name
                string currentStandardName = StandardName;
                // Special case of the same value -> No operation
                if (value == currentStandardName)
                    return;

                DAPropertyIds propertyId;
                // An unknown name throws and leaves InternalValue unchanged. The propertyId set by
                // FindStandardPropertyId on failure is never assigned.
                if (!FindStandardPropertyId(value, out propertyId))
                    throw new ArgumentException(
                        String.Format(CultureInfo.CurrentCulture,
                            "The string \"{0}\" is not a name of any standard DAPropertyId.", value), nameof(value)).
                        SetErrorId("BriviNex.{DB79B1CC}");
                // This goes through the InternalValue setter, so the change notification carries
                // "InternalValue", not "StandardName".
                InternalValue = propertyId;
            }
        }
#endregion

#region IStringListSerialization implementation
        /// <summary>
        /// Initializes this instance of the class from the given list of strings.
        /// </summary>
        /// <param name="stringList">
        /// The list of strings. The method consumes all strings that it needs for initializing
        /// this instance: they are removed from the list when the method returns.
        /// </param>
        /// <remarks>
        /// <para>
        /// <see langword="null"/> is deserialized from empty string.
        /// </para>
        /// </remarks>
        [ComVisible(false)]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(SerializationException))]
        public void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));
            // If value is null (empty list), quit and keep it as (default) set
            if (stringList.Count == 0)
                return;
            // This reads the next string from the list. Per the method contract, consumed strings
            // are no longer in the list afterwards.
            string element = stringList.DeserializeNotNull("PropertyId");
            // An empty element also leaves the current value untouched. This is the documented way
            // a null id is read back.
            if (string.IsNullOrEmpty(element))
                return;
            object enumValue;
            try
            {
                // The raw parse errors are caught below and rewrapped as SerializationException
                // carrying the offending text. Callers of string-list deserialization only need to
                // handle that one type for bad data.
                enumValue = EnumUtilities.Parse<DAPropertyIds>(element, true, true);
            }
            catch (ArgumentException e)
            {
                throw new SerializationException("PropertyId (\"" + element + "\") is invalid.", e).
                    SetErrorId("BriviNex.{7F3095F2}");
            }
            catch (OverflowException e)
            {
                throw new SerializationException("PropertyId (\"" + element + "\") is outside the range.", e).
                    SetErrorId("BriviNex.{84E70E53}");
            }
            var value = (DAPropertyIds) enumValue;
            // This assignment goes through the property, so subscribers get PropertyChanged for
            // InternalValue.
            InternalValue = value;
        }

        /// <summary>
        /// Serializes this instance of the class to the given list of strings.
        /// </summary>
        /// <param name="stringList">The list of strings to add the serialized data to.</param>
        /// <param name="isLast">
        /// Whether the instance of the class is the last parameter to be added to the string list.
        /// If yes, default values can be omitted. Possibility has been created specifically for cases
        /// where string list parameters are only supported at the end of a sequence of parameters.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="stringList"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="SerializationException">
        /// Serialization encountered an error.
        /// </exception>
        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // We suppress the case when it is null, but last in the list; that means that empty value == null value
            if (isLast && InternalValue == DAPropertyIds.Null)
                return;
            // The enum's ToString gives the member name, or the plain number for values without a
            // name. ReadStringList parses both forms back through EnumUtilities.Parse.
            stringList.Add(InternalValue.ToString());
        }
#endregion

#region Public Instance Methods with XmlNs Pseudo-Parameter
        /// <summary>
        /// Reads the object data from the XML reader.
        /// </summary>
        /// <param name="reader">The XML reader to read the data from.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="reader"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>
        /// The data are not expected.
        /// </para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>The data are not valid to initialize the object with.</para>
        /// </exception>
        /// <exception cref="XmlException">
        /// <para>The XML is not valid.</para>
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Call base
            base.ReadXmlElement(reader);
            // Read numerical value if present. In data contracts 1.0, it can be omitted by not being there; in later versions, it is present.
            NumericalValue = reader.ReadElementContentAsLongWithDefault("NumericalValue", XmlNs, DefaultNumericalValue);
        }

        /// <summary>
        /// Writes the object data to the XML writer.
        /// </summary>
        /// <param name="writer">The XML writer to write the data to.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="writer"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>
        /// The data are not expected.
        /// </para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Call base
            base.WriteXmlElement(writer);
            // Write the numerical value only if there is something non-default to write.
            writer.WriteElementStringAsLongWithDefault("NumericalValue", XmlNs, NumericalValue,
                DefaultNumericalValue);
        }

        #region Property XmlNs
        // Both ReadXmlElement and WriteXmlElement use this namespace for the NumericalValue
        // element, so reading and writing always agree on it. The writer omits the element when
        // the value equals DefaultNumericalValue (-1), and the reader substitutes that same
        // constant when the element is absent. DefaultNumericalValue and DefaultInternalValue must
        // therefore keep denoting the same id, or a default instance will not round-trip through
        // XML.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace is derived from the data contract of DAPropertyId, not from the
            // runtime type of a caller.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<DAPropertyId>(this); }
        }
        #endregion
#endregion

#region Private Instance Methods

        [NotNull]
        [ThrowsNothing]
        private DAPropertyId DeepClone()
        {
            // The copy constructor transfers only the value. Event subscribers of the source are
            // not carried over to the clone.
            return new DAPropertyId(this);
        }

        [ThrowsNothing]
        private bool Equals([NotNull] DAPropertyId other)
        {
            // Only the enum value counts. The event subscribers do not take part in equality.
            return other._internalValue == _internalValue;
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
#endregion

#region Private Instance Fields
        // This is the only instance state. Equality, hashing, cloning and all serializers depend
        // on nothing else.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyIds _internalValue;
#endregion

#region _DAPropertyId implementation
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _DAPropertyId.NumericalValue
        {
            [ThrowsNothing]
            get { return (int) NumericalValue; }

            // COM carries the value as a 32-bit signed int. The (uint) cast maps negative ints
            // back into the unsigned range, so -1 is stored as 4294967295. The getter's (int) cast
            // reverses this, so 4294967295 reads back as -1.
            [ThrowsNothing]
            set { NumericalValue = (uint) value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAPropertyId.DisplayString
        {
            // COM display text is exactly ToString, so a null id shows as an empty string there as
            // well.
            get { return ToString(); }
        }

        [ThrowsNothing]
        string _DAPropertyId.GetName(string serverClsidString)
        {
            // A null CLSID string selects the overload without a server. Otherwise the string goes
            // through Guid.Parse.
            return serverClsidString != null ? GetName(Guid.Parse(serverClsidString)) : GetName();
        }

        [ThrowsNothing]
        Type _DAPropertyId.GetPropertyType(string serverClsidString)
        {
            // Same null handling as GetName: no string means no server CLSID.
            return serverClsidString != null ? GetPropertyType(Guid.Parse(serverClsidString)) : GetPropertyType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [ValidValue("")]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        string _DAPropertyId.StandardName
        {
            [ThrowsNothing]
            get { return StandardName; }

            [Throws(typeof(ArgumentException))]
            set { StandardName = value ?? ""; }
        }

        // This is an explicit implementation, so COM clients can ask for the runtime type through
        // the default interface.
        Type _DAPropertyId.GetType()
        {
            return GetType();
        }

        #endregion
    }

#endregion
}
