namespace BriviNex.EasyOpc.DataAccess
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;
    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Identification;
    using BriviNex.BaseLib.Text;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.DataAccess.Internal;
    using BriviNex.EasyOpc.DataAccess.ComTypes;

    #endregion


    /// <summary>
    ///     A number assigned to a DA property.</summary>
    /// <remarks>
    ///     <altinline language="CSharp">
    ///         Its C# alias is <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyId"/>.
    ///     </altinline>
    ///     <altinline language="VB6">
    ///         Its VB6 alias is <b>DAPropertyId</b> (but in another context, there is a <b>DAPropertyIds</b>
    ///         enumeration that it wraps).
    ///     </altinline>
    ///     <para>
    ///         The class is a wrapper for a pre-defined DA property identification numbers (<see cref="DAPropertyIds"/>).</para>
    ///     <para>
    ///         Implicit conversions are provided between <see cref="DAPropertyId"/> and <see cref="DAPropertyIds"/>,
    ///         and between <see cref="DAPropertyId"/> and <see cref="Int64"/> (representing the value of the property id).
    ///         Conversions to <see cref="DAPropertyId"/> are not marked explicit, because it would make the types
    ///         less compatible with the VB6 (using the <c>DAPropertyIds</c> type as a VB6 <c>enum</c>).
    ///         Additional conversion functions are provided for use from within VB6, since VB6 does not support
    ///         operator overloading.</para>
    /// </remarks>
    [Guid("558D42E1-1548-4E77-B81C-D5D1B3B8E290")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAPropertyId))]
    [ComVisible(true)]
    [Description("The identifying number assigned by the OPC server to the property.")]
    [Instances(typeof(DAPropertyId))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(DAPropertyIdConverter))]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAPropertyIdEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class DAPropertyId : Info, _DAPropertyId, INotifyPropertyChanged, IStandardNamed, IStringListSerializable
    {
        #region Public Constants

        /// <summary>
        /// Default value for the <see cref="StandardName"/> property.</summary>
        /// <seealso cref="StandardName"/>
        public const string DefaultAsString =
            "";

        /// <summary>
        /// Default value for the <see cref="InternalValue"/> property.</summary>
        /// <seealso cref="InternalValue"/>
        public const DAPropertyIds DefaultInternalValue =
            DAPropertyIds.Null;

        /// <summary>
        /// Default value for the <see cref="IsNull"/> property.</summary>
        /// <seealso cref="IsNull"/>
        public const bool DefaultIsNull =
            true;

        /// <summary>
        /// Default value for the <see cref="NumericalValue"/> property.</summary>
        /// <seealso cref="NumericalValue"/>
        public const long DefaultNumericalValue =
            -1L;

        #endregion

        #region Private Class Technical Properties

        #region StandardNamedValues

        // The name table is built from the DAPropertyIds enum on first use and then shared by name
        // lookup in both directions. Lazy<T> in its default mode builds it only once, even when
        // several threads race on first access.
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(() =>
            new EnumNamedValues(typeof(DAPropertyIds)));

        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();

                return LazyStandardNamedValues.Value;
            }
        }

        #endregion
        #endregion

        #region Private Instance Fields

        // Hidden from the debugger so that the value appears once, through InternalValue.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyIds _internalValue;

        #endregion

        #region Constructors

        #region DAPropertyId() Constructors
        /// <summary>
        ///     Default constructor.</summary>
        /// <remarks>
        ///     <para>
        ///         This constructor initializes the <see cref="InternalValue"/> property
        ///         to the default value defined by its property attribute.</para>
        /// </remarks>
        public DAPropertyId() : this(DAPropertyIds.Null)
        {
        }

        /// <summary>
        ///     Copy constructor.</summary>
        /// <param name="propertyId">
        ///     Source object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAPropertyId([NotNull] DAPropertyId propertyId)
            : this(propertyId.InternalValue)
        {
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
        }

        /// <summary>
        ///     Initializes the object with the specified <see cref="InternalValue"/>.</summary>
        /// <param name="internalValue">
        ///     Value for the <b>InternalValue</b> property.</param>
        public DAPropertyId(DAPropertyIds internalValue)
        {
            // Sets the field directly, so construction raises no PropertyChanged.
            this._internalValue = internalValue;
        }

        /// <summary>
        ///     Initializes the object from an integer (<see cref="Int64"/>) value.</summary>
        /// <param name="numericalValue">
        ///     Value specifying the internal value of the new instance. It must be a <see cref="DAPropertyIds"/>
        ///     enumerated value.</param>
        /// <remarks>
        ///     <para>
        ///         <paramref name="numericalValue"/> has to represent a
        ///         <see href="http://msdn.microsoft.com/en-us/library/30979449.aspx">predefined</see> DA property number.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public DAPropertyId(long numericalValue)
            : this((DAPropertyIds)numericalValue)
        {
        }

        /// <summary>
        ///     Constructor used for deserialization.</summary>
        /// <param name="info">
        ///     Serialization information.</param>
        /// <param name="context">
        ///     Streaming context (source or destination).</param>
        private DAPropertyId([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            NumericalValue = info.GetInt64("NumericalValue");
        }

        #endregion

        #endregion

        #region Public Class Properties

        /// <summary>
        /// Default instance.</summary>
        /// <remarks>
        /// This is primarily meant for initialization of properties of other types.
        /// The value represents the same condition as <see cref="DAPropertyIds.Null"/> value.</remarks>
        [NotNull]
        public static DAPropertyId Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();

                // A new instance is created on every call, so a caller that changes the returned
                // default affects no other user of Default.
                return new DAPropertyId();
            }
        }

        #endregion

        #region Public Class Overloaded Operators and Conversions

        /// <summary>
        ///     Determines whether two specified instances of the <see cref="DAPropertyId"/> type
        ///     are equal, comparing their <see cref="InternalValue"/> property values.</summary>
        /// <param name="propertyId1">
        ///     The first instance, can be null.</param>
        /// <param name="propertyId2">
        ///     The second instance, can be null.</param>
        /// <returns>
        ///     <b>true</b> if the <see cref="InternalValue"/> property values of
        ///     <paramref name="propertyId1"/> and <paramref name="propertyId2"/> are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // This also covers both arguments being null; two nulls count as equal.
            if (ReferenceEquals(propertyId1, propertyId2))
                return true;
            // The casts to object keep these tests from calling this operator again, which would
            // recurse without end.
            if (((object)propertyId1 == null) || ((object)propertyId2 == null))
                return false;
            return propertyId1.Equals(propertyId2);
        }

        /// <summary>
        ///     Determines whether two specified instances of the <see cref="DAPropertyId"/> type
        ///     are not equal, comparing their <see cref="InternalValue"/> property values.</summary>
        /// <param name="propertyId1">
        ///     The first instance, can be null.</param>
        /// <param name="propertyId2">
        ///     The second instance, can be null.</param>
        /// <returns>
        ///     <b>true</b> if the value of <paramref name="propertyId1"/> is different from
        ///     <paramref name="propertyId2"/>; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // Defined through ==, so null handling stays identical for both operators.
            return !(propertyId1 == propertyId2);
        }

        /// <summary>
        ///     Implicitly converts the specified <see cref="DAPropertyId"/> instance to its
        ///     integer property value.</summary>
        /// <param name="propertyId">
        ///     <see cref="DAPropertyId"/> instance to be converted, can be null.</param>
        /// <returns>
        ///     Return value is the property value of the <paramref name="propertyId"/> parameter.
        ///     If <paramref name="propertyId"/> is null, the value of <see cref="DAPropertyIds.Null"/> is returned.</returns>
        public static implicit operator Int64([CanBeNull] DAPropertyId propertyId)
            => ToInt64(propertyId);

        /// <summary>
        ///     Implicitly converts the specified integer (<see cref="Int64"/>) value to a
        ///     <see cref="DAPropertyId"/> instance.</summary>
        /// <param name="numericalValue">
        ///     <c>Int64</c> (C#) or <c>Long</c> (VB.NET) value to be converted.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyId"/> instance corresponding to the
        ///     value specified by the <paramref name="numericalValue"/> parameter.</returns>
        [NotNull, SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public static implicit operator DAPropertyId(long numericalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();

            // The enum cast checks nothing; the result becomes an instance through the implicit
            // conversion from DAPropertyIds below.
            return (DAPropertyIds) numericalValue;
        }
        /// <summary>
        ///     Implicitly converts a <see cref="DAPropertyIds"/> instance to a
        ///     <see cref="DAPropertyId"/> instance.</summary>
        /// <param name="internalValue">
        ///     <see cref="DAPropertyIds"/> instance to be converted.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyId"/> instance corresponding to the
        ///     value specified by the <paramref name="internalValue"/> parameter.</returns>
        /// <remarks>
        ///     <para>
        ///         This function allows implicit conversions from <see cref="DAPropertyIds"/>,
        ///         which is particularly useful to initialize properties of this type using the
        ///         enumeration values.</para>
        /// </remarks>
        [NotNull]
        public static implicit operator DAPropertyId(DAPropertyIds internalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();

            // Each conversion allocates a new instance. Instances are mutable, so sharing one
            // would let one holder change another holder's value.
            return new DAPropertyId(internalValue);
        }

        /// <summary>
        ///     Implicitly converts the specified instance of the <see cref="DAPropertyId"/> type
        ///     to a <see cref="DAPropertyIds"/> enumeration value.</summary>
        /// <param name="propertyId">
        ///     <see cref="DAPropertyId"/> instance to be converted, can be null.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyIds"/> enumeration instance that contains the value
        ///     from the <paramref name="propertyId"/> parameter. 
        ///     If <paramref name="propertyId"/> is null, <see cref="DAPropertyIds.Null"/> is returned.</returns>
        public static implicit operator DAPropertyIds([CanBeNull] DAPropertyId propertyId)
            => DAPropertyId.ToDAPropertyIds(propertyId);

        #endregion

        #region Public Class Methods

        #region FromXSystem() 32-Bit and 64-Bit Methods

        #region FromDAPropertyIds() Methods

        /// <summary>
        ///     Converts a <see cref="DAPropertyIds"/> enumeration instance to a <see cref="DAPropertyId"/>instance.</summary>
        /// <param name="internalValue">
        ///     <see cref="DAPropertyIds"/> enumeration value to be converted.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyId"/> instance that contains value from
        ///     <paramref name="internalValue"/>.</returns>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample1.FromDAPropertyIds" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample1.FromDAPropertyIds" lang="vbnet" />
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAPropertyId FromDAPropertyIds(DAPropertyIds internalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();

            return new DAPropertyId(internalValue);
        }
        #endregion

        #region FromInt64() Methods
        /// <summary>
        ///     Converts an integer (<see cref="Int64"/>) value to a <see cref="DAPropertyId"/> instance.</summary>
        /// <param name="value">
        ///     Value to be converted.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyId"/> instance that conains the value of
        ///     the <paramref name="value"/> parameter.</returns>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample1.FromInt64" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample1.FromInt64" lang="vbnet" />
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAPropertyId FromInt64(long value)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();

            // Converted by the implicit long operator, so the same unchecked enum cast applies and
            // any number is accepted.
            return value;
        }

        #endregion
        #endregion

        #region GetPropertyType() 32-Bit and 64-Bit Methods

        #region GetPropertyType(propertyId) Methods

        /// <summary>
        ///     Gets the type of the property value for the specified property Id.</summary>
        /// <param name="propertyId">
        ///     DA property Id.</param>
        /// <returns>
        ///     Return value is a type that describes the value of the specified property.
        ///     <para>
        ///         A type is returned based on the knowledge of OPC specifications.</para>
        /// </returns>
        /// <remarks>
        ///     The result is <see cref="System.Object"/> for properties without known type.
        /// </remarks>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample2.GetPropertyType" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample2.GetPropertyType" lang="vbnet" />
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static Type GetPropertyType(DAPropertyIds propertyId)
        {
            ContractUtils.EnsuresNotNullResult<Type>();

            // Guid.Empty is passed when no particular server is given.
            return GetPropertyType(propertyId, Guid.Empty);
        }

        #endregion

        #region GetPropertyType(propertyId, serverClsid) Methods

        /// <summary>
        ///     Gets the type of property values for the specified property Id, possibly
        ///     in the context of the specified OPC server.</summary>
        /// <param name="propertyId">
        ///     DA property Id.</param>
        /// <param name="serverClsid">
        ///     Class Id (CLSID) under which the server is registered in the Windows registry.</param>
        /// <returns>
        ///     Return value is a type that describes the value of the specified property.</returns>
        /// <remarks>
        ///     The result is <see cref="System.Object"/> for properties without known type.
        /// </remarks>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample2.GetPropertyType" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample2.GetPropertyType" lang="vbnet" />
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static Type GetPropertyType(DAPropertyIds propertyId, Guid serverClsid)
        {
            ContractUtils.EnsuresNotNullResult<Type>();

            PropertyInfoDictionary.TryGetValue(propertyId, out var daPropertyInfo);

            // A miss leaves the out variable null and yields object. Entries added without a Type
            // also yield object, so callers never get null for any id.
            return (daPropertyInfo?.Type) ?? typeof(object);
        }
        #endregion
        #endregion

        #region GetName() Methods

        /// <summary>
        ///     Gets the property name associated with the specified property Id.</summary>
        /// <param name="propertyId">
        ///     Property Id identification number.</param>
        /// <returns>
        ///     Return value is the identification name of the specified property.</returns>
        /// <physicalName>
        ///     OPCITEMPROPERTIES::szDescription (when adjusted/converted).</physicalName>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample2.IdentifyProperty" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample2.IdentifyProperty" lang="vbnet" />
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static string GetName(DAPropertyIds propertyId)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Guid.Empty is passed when no particular server is given.
            return GetName(propertyId, Guid.Empty);
        }

        /// <summary>
        ///     Gets the property name associated with the specified property Id, possibly
        ///     in the context of the specified OPC server.</summary>
        /// <param name="propertyId">
        ///     Property Id identification number.</param>
        /// <param name="serverClsid">
        ///     Class Id (CLSID) under which the server is registered in the Windows registry.</param>
        /// <returns>
        ///     Return value is the identification name of the specified property.</returns>
        /// <physicalName>
        ///     OPCITEMPROPERTIES::szDescription (when adjusted/converted).</physicalName>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static string GetName(DAPropertyIds propertyId, Guid serverClsid)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // A null from the lookup becomes an empty string, so the result is never null and a
            // number without a standard name reads as "".
            return StandardNamedValues.UncheckedGetName((long) propertyId) ?? "";
        }

        #endregion

        #region ToDAPropertyIds() Method

        /// <summary>
        ///     Converts the specified instance of the <see cref="DAPropertyId"/> type
        ///     to a <see cref="DAPropertyIds"/> enumeration value.</summary>
        /// <param name="propertyId">
        ///     <see cref="DAPropertyId"/> instance to be converted, can be null.</param>
        /// <returns>
        ///     Return value is a <see cref="DAPropertyIds"/> enumeration instance that contains the (internal)
        ///     value from the <paramref name="propertyId"/> parameter. 
        ///     If <paramref name="propertyId"/> is null, <see cref="DAPropertyIds.Null"/> is returned.</returns>
        /// <example>
        ///     C#:
        ///     <code language="CSharp" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.cs" region="BrowseServerPropertiesExample0.ToDAPropertyIds" lang="cs" />
        ///     VB.NET:
        ///     <code language="VBNET" source="..\Examples\Classic\DataAccess\Browser\PropertiesExamples.vb" region="BrowseServerPropertiesExample0.ToDAPropertyIds" lang="vbnet" />
        /// </example>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAPropertyIds ToDAPropertyIds([CanBeNull] DAPropertyId propertyId) =>
            (propertyId != null) ? propertyId.InternalValue : DAPropertyIds.Null;

        #endregion

        #region ToInt64() Method
        /// <summary>
        ///     Converts the specified instance of the <see cref="DAPropertyId"/> type
        ///     into an integer (<see cref="Int64"/>) value.</summary>
        /// <param name="propertyId">
        ///     <see cref="DAPropertyId"/> instance to be converted, can be null.</param>
        /// <returns>
        ///     Return value is a property value of <paramref name="propertyId"/>. If
        ///     <paramref name="propertyId"/> is null, the value of <see cref="DAPropertyIds.Null"/> is returned.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static long ToInt64([CanBeNull] DAPropertyId propertyId) =>
            (long)ToDAPropertyIds(propertyId);

        #endregion

        #endregion
        #region Private Class Methods

        #region FindStandardPropertyId() Method

        /// <summary>
        ///     Finds a standard (pre-defined) <see cref="DAPropertyId"/> value
        ///     corresponding to the specified value of the <see cref="DAPropertyId.StandardName"/> property.</summary>
        /// <param name="name">
        ///     The symbolic name of the <see cref="DAPropertyId"/>.</param>
        /// <param name="propertyId">
        ///     On return, contains the value of the <see cref="DAPropertyId.InternalValue"/>
        ///     property corresponding to the specified value of the <see cref="DAPropertyId.StandardName"/>
        ///     property, if the standard Id with such name
        ///     exists.</param>
        /// <returns>
        ///     <b>True</b> if a standard (pre-defined) <see cref="DAPropertyId"/> value
        ///     corresponding to the specified value of the <see cref="DAPropertyId.StandardName"/> property exists;
        ///     otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardPropertyId([NotNull] string name, out DAPropertyIds propertyId)
        {
            ContractUtils.RequiresNotNull(name, "name");

            // The out value is meaningful only when this returns true.
            return StandardNamedValues.TryGetValue(name, out propertyId);
        }

        #endregion
        #endregion

        #region Private Instance Properties

        /// <summary>
        ///     XML namespace used when serializing.</summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return BriviNexData.XmlNs;
            }
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        ///     Internal (enumerated) value of the DA Property Id.</summary>
        /// <remarks>
        ///     <altinline language="CSharp">
        ///         Its C# alias is <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyIds"/>.
        ///     </altinline>
        ///     <altinline language="VB6">
        ///         Its VB6 alias is <b>DAPropertyIds</b> (an enumeration type).
        ///     </altinline>
        /// </remarks>
        [Description("The internal (enumerated) value of the property Id.")]
        [DefaultValue(DAPropertyIds.Null)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        public DAPropertyIds InternalValue
        {
            get { return this._internalValue; }
            set
            {
                this._internalValue = value;
                // The event is raised on every assignment, even when the value does not change.
                // The StandardName setter filters out the same-name case before it reaches this
                // setter.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InternalValue"));
            }
        }

        /// <summary>
        ///     <b>True</b> if the Id is null; otherwise, <b>false</b>.</summary>
        [Description("Determines whether the property Id is null.")]
        [DefaultValue(true)]
        [Category("Classification")]
        public bool IsNull
        {
            // True only for DAPropertyIds.Null; any other number, including one outside the enum,
            // counts as not null.
            get { return (this._internalValue == DAPropertyIds.Null); }
        }

        /// <summary>
        ///     Property Id as an integer value.</summary>
        [Description("The numerical (integer) value of the property Id.")]
        [DefaultValue(-1L)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public long NumericalValue
        {
            // This is a plain conversion of the enum's underlying value with no lookup, so numbers
            // outside the enum come back unchanged.
            get { return (long)this._internalValue; }
            set
            {
                // The long passes through both implicit operators, which creates a throwaway
                // instance, and ends up as a plain enum cast. No range check is made, so any long
                // is stored unchanged, including numbers that name no standard property.
                this._internalValue = (DAPropertyIds) (DAPropertyId) value;
                // Only "NumericalValue" is named in the event. A listener that watches
                // InternalValue or StandardName by name gets no event of its own here and has to
                // refresh on this name as well.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NumericalValue"));
            }
        }
        #endregion

        #region Public Instance Methods

        #region Overrides of Object

        /// <summary>
        ///     Determines whether this instance is equal to a specified object.</summary>
        /// <param name="obj">
        ///     Object to make the comparison with, can be null.</param>
        /// <returns>
        ///     <b>true</b> if this instance is equal to the <paramref name="obj"/> parameter;
        ///     otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            // Because the class is sealed, this exact type test only rejects objects of other
            // types. A boxed DAPropertyIds or a long is never equal to an instance, even when the
            // numbers match.
            if (obj == null) return false;
            if (GetType() != obj.GetType()) return false;
            var other = (DAPropertyId) obj;
            // This call resolves to the private overload that takes a DAPropertyId, not back to
            // this override, so it does not recurse.
            return Equals(other);
        }
        

        /// <summary>
        ///     Returns the hash code for this instance.</summary>
        /// <returns>
        ///     The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // This hashes the same field that Equals compares, so equal instances hash alike. The
            // value is mutable, so an instance used as a dictionary or set key must not be changed
            // while it is stored.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        ///     Returns the name of the property id. If the property id is not a standard DA property, the name
        ///     is an empty string.</summary>
        /// <returns>
        ///     Property id name, or an empty string if the property is not a standard DA property.</returns>
        [NotNull]
        public string GetName()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Guid.Empty is passed when no particular server is given.
            return GetName(Guid.Empty);
        }

        /// <summary>
        ///     Returns the name of the property id. If the property id is not a standard DA property, the name
        ///     is an empty string.</summary>
        /// <param name="serverClsid">
        ///     Class Id (CLSID) under which the server is registered in the Windows registry.</param>
        /// <returns>
        ///     Property id name, or an empty string if the property is not a standard DA property.</returns>
        [NotNull]
        public string GetName(Guid serverClsid)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return GetName(this._internalValue, serverClsid);
        }

        /// <summary>
        ///     Gets the type of the associated property value.</summary>
        /// <returns>
        ///     Return value is a <see cref="Type"/> that represents the value type of the property.</returns>
        [NotNull]
        public Type GetPropertyType()
        {
            ContractUtils.EnsuresNotNullResult<Type>();

            // Guid.Empty is passed when no particular server is given.
            return GetPropertyType(Guid.Empty);
        }

        /// <summary>
        ///     Gets the type of the associated property value, possibly on the specified server.</summary>
        /// <param name="serverClsid">
        ///     Class Id (CLSID) under which the server is registered in the Windows registry.</param>
        /// <returns>
        ///     Return value is a <see cref="Type"/> that represents the value type of the property.</returns>
        [NotNull]
        public Type GetPropertyType(Guid serverClsid)
        {
            ContractUtils.EnsuresNotNullResult<Type>();

            return GetPropertyType(this._internalValue, serverClsid);
        }

        #region ToString() Method
        /// <summary>
        ///     Returns a string representation of the value.</summary>
        /// <returns>
        ///     Property Id name.</returns>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // A non-standard id gives an empty string here, not its number.
            return GetName();
        }

        #endregion
        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new <see cref="DAPropertyId"/> that is a copy of the current instance.</summary>
        /// <returns>
        /// A new <see cref="DAPropertyId"/> that is a copy of this instance.</returns>
        public override object Clone()
        {
            // This returns a separate instance, so changing the clone's value never affects this
            // one.
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged event firing
        /// <summary>
        /// Occurs when the value of a property changes.</summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region GetObjectData() Method (ISerializable Method)

        /// <summary>
        ///     Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.</summary>
        /// <param name="info">
        ///     Serialization info.</param>
        /// <param name="context">
        ///     Streaming context (source or destination).</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <para>
        ///         The <paramref name="info"/> parameter is null.</para>
        /// </exception>
        [SecurityCritical, SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0"), SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data goes in first. The value is then stored as a long under the key
            // "NumericalValue", and a reader of this data must ask for that key and type.
            base.GetObjectData(info, context);
            info.AddValue("NumericalValue", NumericalValue);
        }

        #endregion

        #region Implementation of IStandardNamed

        /// <summary>
        ///     A symbolic name of the current <see cref="DAPropertyId"/> if it has a standard name.
        ///     Empty otherwise.</summary>
        /// <remarks>
        /// Setting this property to a null reference or to an empty string has no effect.</remarks>
        [Description("A symbolic name of the current DAPropertyId if it has a standard name. Empty otherwise.")]
        [DefaultValue("Null")]
        [Category("(Cataloguing)")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [InvalidValue((string)null, typeof (ArgumentNullException))]
        [InvalidValue("unk", typeof (ArgumentException))]
        [ValidValue("")]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyId")]
        [IgnoreDataMember]
        public string StandardName
        {
            // For a number outside the standard set this is an empty string. Reading the name and
            // assigning it back therefore leaves the value unchanged, because the setter ignores
            // an empty string.
            get { return GetName(); }
            set
            {
                // We want to gracefully handle attempts to set the value of the StandardName property
                // to empty string; this scenario can occur when setting from VB6, where assigning
                // such an empty string to the StandardName property.

                if (String.IsNullOrEmpty(value))
                    return;

                // And another trivial case...
                if (value == StandardName)
                    return;

                // Now search for the specified name is the predefined list.
                if (!FindStandardPropertyId(value, out var propertyId))
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "The string \"{0}\" is not a name of any standard DAPropertyId.", value), "value");

                // When parsing succeeds, set the result to this object.
                InternalValue = propertyId;
            }
        }
        #endregion

        #region Implementation of IStringListSerializable

        /// <summary>
        /// Writes string lists.</summary>
        /// <param name="stringList">
        /// String list to write to.</param>
        /// <param name="isLast">
        /// <b>true</b> if this is last sub-instance within a structure; <b>false</b> otherwise.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // A Null value is dropped only when it is the last item. Trailing defaults are thus
            // omitted, while a Null in an earlier position still takes its slot and keeps the
            // items after it in their positions.
            if (isLast && (InternalValue == DAPropertyIds.Null))
                return;
            // Enum ToString gives the member name, or the plain number for a value that names no
            // member. A null list throws NullReferenceException here.
            stringList.Add(InternalValue.ToString());
        }
        #endregion

        #region Explicit members of _DAPropertyId

        // This gives the same text as ToString, so a non-standard id displays as an empty string.
        string _DAPropertyId.DisplayString => this.ToString();

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [ValidValue("")]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        string _DAPropertyId.StandardName
        {
            get { return StandardName; }
            // A null from a COM client is passed on as an empty string, which the setter ignores.
            set { StandardName = value ?? ""; }
        }
        // A null string selects the overload without a server. Any other string must parse as a
        // GUID, so an empty or malformed string makes Guid.Parse throw FormatException.
        string _DAPropertyId.GetName(string serverClsidString) =>
            serverClsidString != null ? GetName(Guid.Parse(serverClsidString)) : GetName();
        // Same rule as GetName above: null means no server, and anything else must be a parseable
        // GUID.
        Type _DAPropertyId.GetPropertyType(string serverClsidString) =>
            serverClsidString != null ? GetPropertyType(Guid.Parse(serverClsidString)) : GetPropertyType();

        int _DAPropertyId.NumericalValue
        {
            // Under the default unchecked context this keeps only the low 32 bits, so a stored
            // number above 2147483647 reaches COM clients as a negative int; for example,
            // 2147483648 is returned as -2147483648.
            get { return (int)NumericalValue; }
            // The int from a COM client is reinterpreted as unsigned before widening to long, so a
            // value read through the getter and written back keeps its bits: 2147483648 is read as
            // -2147483648 and stored again as 2147483648.
            set { NumericalValue = (uint)value; }
        }
        #endregion
        #endregion

        #region Protected Instance Methods

        #region ReadXmlElement() Method (IXmlSerializable Method)

        /// <summary>
        ///     Generates an object from its XML representation.</summary>
        /// <param name="reader">
        ///     <see cref="XmlReader"/> instance (stream) for deserialization. This method
        ///     modifies the state of the reader so it represents the object.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para>
        ///         <paramref name="reader"/> is null.</para>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base elements are read before NumericalValue, in the same order WriteXmlElement
            // writes them. XmlReader moves forward only, so changing the order on one side alone
            // breaks reading.
            base.ReadXmlElement(reader);
            // Assigning through NumericalValue raises PropertyChanged. The element name, namespace
            // and default here must stay equal to those passed in WriteXmlElement.
            NumericalValue = reader.ReadElementContentAsLongWithDefault(
                "NumericalValue", this.XmlNs, DefaultNumericalValue);
        }
        #endregion

        #region WriteXmlElement() Method (IXmlSerializable Method)

        /// <summary>
        ///     Converts an object into its XML representation.</summary>
        /// <param name="writer">
        ///     <see cref="XmlWriter"/> instance (stream) for serialization. This method
        ///     serializes the object to the stream.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para>
        ///         <paramref name="writer"/> is null.</para>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // The element name, namespace and default must stay identical to those used in
            // ReadXmlElement, or a written value will not read back the same.
            writer.WriteElementStringAsLongWithDefault(
                "NumericalValue", this.XmlNs,
                NumericalValue, DefaultNumericalValue);
        }

        #endregion

        #endregion

        #region Private Instance Methods

        #region PrivateDeepClone() Method

        /// <summary>
        ///     Performs a deep (memberwise)  cloning of the object.</summary>
        /// <returns>
        ///     A copy of this instance.</returns>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private DAPropertyId DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();

            // The copy starts from the default Null value, which CopyPropertiesTo then overwrites.
            var result = new DAPropertyId();
            this.CopyPropertiesTo(result);
            return result;
        }

        #endregion

        #region Equals() Method

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">
        ///     An object to compare with this object.</param>
        /// <returns>
        ///     <b>true</b> if the current object is equal to the <paramref name="other"/> parameter;
        ///     otherwise, <b>false</b>.</returns>
        private bool Equals([NotNull] DAPropertyId other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return (this._internalValue == other._internalValue);
        }
        #endregion

        #region ObjectInvariant() Method

        /// <summary>
        /// Defines the conditions that always hold for an object, so we can set appropriate assertions.</summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
        #endregion
        #region Private Class Definitions

        private class DAPropertyInfo
        {
            [InvalidValue((string)null, typeof(ArgumentNullException))]
            [NotNull] public Type Type;
            [CanBeNull] public string Name;

            public DAPropertyInfo()
            {
                // Entries created without an explicit Type report object, which keeps the
                // invariant below true and lets GetPropertyType return Type without a null check.
                this.Type = typeof (object);
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Type != null);
            }
        }

        #endregion

        #region Private Class Properties

        #region PropertyInfoDictionary

        // Only the static constructor fills this dictionary, and all later code only reads it.
        // Concurrent lookups therefore need no lock, as long as nothing adds entries after
        // construction.
        [NotNull]
        private static readonly Dictionary<DAPropertyIds, DAPropertyInfo> PropertyInfoDictionary;

        #endregion
        #endregion

        #region Private Static Class Constructor

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static DAPropertyId()
        {
            // Add throws on a duplicate key, and an exception here fails the static constructor.
            // Every later use of the type would then throw TypeInitializationException, so each
            // enum member may appear at most once below.
            PropertyInfoDictionary = new Dictionary<DAPropertyIds, DAPropertyInfo>();
            PropertyInfoDictionary.Add(DAPropertyIds.DataType, new DAPropertyInfo { Type = typeof(short), Name = "DataType" });
            PropertyInfoDictionary.Add(DAPropertyIds.Value, new DAPropertyInfo { Type = typeof(object), Name = "Value" });
            PropertyInfoDictionary.Add(DAPropertyIds.Quality, new DAPropertyInfo { Type = typeof(short), Name = "Quality" });
            PropertyInfoDictionary.Add(DAPropertyIds.Timestamp, new DAPropertyInfo { Type = typeof(System.DateTime), Name = "Timestamp" });
            PropertyInfoDictionary.Add(DAPropertyIds.AccessRights, new DAPropertyInfo { Type = typeof(int), Name = "AccessRights" });
            PropertyInfoDictionary.Add(DAPropertyIds.ScanRate, new DAPropertyInfo { Type = typeof(float), Name = "ScanRate" });
            PropertyInfoDictionary.Add(DAPropertyIds.EUType, new DAPropertyInfo { Type = typeof(int), Name = "EUType" });
            PropertyInfoDictionary.Add(DAPropertyIds.EUInfo, new DAPropertyInfo { Type = typeof(string[]), Name = "EUInfo" });
            PropertyInfoDictionary.Add(DAPropertyIds.EUUnits, new DAPropertyInfo { Type = typeof(string), Name = "EUUnits" });
            PropertyInfoDictionary.Add(DAPropertyIds.Description, new DAPropertyInfo { Type = typeof(string), Name = "Description" });
            PropertyInfoDictionary.Add(DAPropertyIds.HighEU, new DAPropertyInfo { Type = typeof(double), Name = "HighEU" });
            PropertyInfoDictionary.Add(DAPropertyIds.LowEU, new DAPropertyInfo { Type = typeof(double), Name = "LowEU" });
            PropertyInfoDictionary.Add(DAPropertyIds.HighIR, new DAPropertyInfo { Type = typeof(double), Name = "HighIR" });
            PropertyInfoDictionary.Add(DAPropertyIds.LowIR, new DAPropertyInfo { Type = typeof(double), Name = "LowIR" });
            PropertyInfoDictionary.Add(DAPropertyIds.CloseLabel, new DAPropertyInfo { Type = typeof(string), Name = "CloseLabel" });
            PropertyInfoDictionary.Add(DAPropertyIds.OpenLabel, new DAPropertyInfo { Type = typeof(string), Name = "OpenLabel" });
            PropertyInfoDictionary.Add(DAPropertyIds.TimeZone, new DAPropertyInfo { Type = typeof(int), Name = "TimeZone" });
            PropertyInfoDictionary.Add(DAPropertyIds.ConditionStatus, new DAPropertyInfo { Type = typeof(string), Name = "ConditionStatus" });
            PropertyInfoDictionary.Add(DAPropertyIds.AlarmQuickHelp, new DAPropertyInfo { Type = typeof(string), Name = "AlarmQuickHelp" });
            PropertyInfoDictionary.Add(DAPropertyIds.AlarmAreaList, new DAPropertyInfo { Type = typeof(string[]), Name = "AlarmAreaList" });
            PropertyInfoDictionary.Add(DAPropertyIds.PrimaryAlarmArea, new DAPropertyInfo { Type = typeof(string), Name = "PrimaryAlarmArea" });
            PropertyInfoDictionary.Add(DAPropertyIds.ConditionLogic, new DAPropertyInfo { Type = typeof(string), Name = "ConditionLogic" });
            PropertyInfoDictionary.Add(DAPropertyIds.LimitExceeded, new DAPropertyInfo { Type = typeof(string), Name = "LimitExceeded" });
            PropertyInfoDictionary.Add(DAPropertyIds.Deadband, new DAPropertyInfo { Type = typeof(double), Name = "Deadband" });
            PropertyInfoDictionary.Add(DAPropertyIds.HighHighLimit, new DAPropertyInfo { Type = typeof(double), Name = "HighHighLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.HighLimit, new DAPropertyInfo { Type = typeof(double), Name = "HighLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.LowLimit, new DAPropertyInfo { Type = typeof(double), Name = "LowLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.LowLowLimit, new DAPropertyInfo { Type = typeof(double), Name = "LowLowLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.ChangeRateLimit, new DAPropertyInfo { Type = typeof(double), Name = "ChangeRateLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.DeviationLimit, new DAPropertyInfo { Type = typeof(double), Name = "DeviationLimit" });
            PropertyInfoDictionary.Add(DAPropertyIds.SoundFile, new DAPropertyInfo { Type = typeof(string), Name = "SoundFile"});
            // From here on, entries set no Type, so GetPropertyType reports object for them
            // through the DAPropertyInfo constructor default.
            PropertyInfoDictionary.Add(DAPropertyIds.TypeSystemId, new DAPropertyInfo { Name = "TypeSystemId" });
            PropertyInfoDictionary.Add(DAPropertyIds.DictionaryId, new DAPropertyInfo { Name = "DictionaryId" });
            PropertyInfoDictionary.Add(DAPropertyIds.TypeId, new DAPropertyInfo { Name = "TypeId" });
            PropertyInfoDictionary.Add(DAPropertyIds.Dictionary, new DAPropertyInfo { Name = "Dictionary" });
            PropertyInfoDictionary.Add(DAPropertyIds.TypeDescription, new DAPropertyInfo { Name = "TypeDescription" });
            PropertyInfoDictionary.Add(DAPropertyIds.ConsistencyWindow, new DAPropertyInfo { Name = "ConsistencyWindow" });
            PropertyInfoDictionary.Add(DAPropertyIds.WriteBehavior, new DAPropertyInfo { Name = "WriteBehavior" });
            PropertyInfoDictionary.Add(DAPropertyIds.UnconvertedItemId, new DAPropertyInfo { Name = "UnconvertedItemId" });
            PropertyInfoDictionary.Add(DAPropertyIds.UnfilteredItemId, new DAPropertyInfo { Name = "UnfilteredItemId" });
            PropertyInfoDictionary.Add(DAPropertyIds.DataFilterValue, new DAPropertyInfo { Name = "DataFilterValue" });
        }

        #endregion

        #region Explicit Definitions of _DAPropertyId

        // The COM interface declares its own GetType, so it is implemented explicitly and forwards
        // to the inherited method, which returns the runtime type.
        Type _DAPropertyId.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
