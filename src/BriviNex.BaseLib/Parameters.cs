using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.BaseLib
{

/// <summary>
/// Base class for parameter objects, providing functionality such as standard names.
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_Parameters))]
[ComVisible(true)]
[Description("Base class for parameter objects, providing functionality such as standard names.")]
[Annotations.Designable]
[Guid("960F47F1-015D-46A1-A692-A532523B926E")]
[Testing.Instances("BriviNex.BaseLibFactory.ParametersInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TestOption("UnequalTest", false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof (ExpandableObjectConverter))]
public partial class Parameters : Info, _Parameters, IStandardNamed
{
    /// <summary>
    /// The default value of the <see cref="StandardName"/> property.
    /// </summary>
    public const string DefaultDefaultStandardName = "Default";

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="Parameters"/> class.
    /// </summary>
    public Parameters()
    {
    }

    /// <summary>
    /// Initializes a cloned instance of the <see cref="Parameters"/> class.
    /// </summary>
    /// <param name="parameters">An instance of the <see cref="Parameters"/> class, from which this instance is initialized.</param>
    public Parameters([NotNull] Parameters parameters)
        : base(parameters)
    {
        ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        _standardName = parameters._standardName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Parameters"/> class with serialized data.
    /// </summary>
    /// <remarks>
    /// The constructor is called during deserialization to reconstitute the object transmitted over a stream. 
    /// </remarks>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info"/> parameter is <see langword="null"/>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected Parameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        _standardName = info.GetString("StandardName");
    }
    #endregion

    #region StandardName

    /// <summary>
    /// A symbolic name of the current value if it has a standard name. Empty otherwise.
    /// </summary>
    /// <remarks>
    /// Until it is set, the value comes from <see cref="GetDefaultStandardName"/>.
    /// </remarks>
    [NotNull]
    [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _standardName ?? GetDefaultStandardName();
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _standardName = value;
        }
    }

    /// <summary>
    /// The standard name that has been set, or <see langword="null"/> if none has been set yet.
    /// </summary>
    [CanBeNull]
    private string? _standardName;

    #endregion

    #region Default

    /// <summary>
    /// Default instance of this class or its descendant.
    /// </summary>
    [NotNull]
    public static Parameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Parameters>();
            return LazyDefault.Value;
        }
    }

    [NotNull]
    private static readonly Lazy<Parameters> LazyDefault = new Lazy<Parameters>(() =>
    {
        return new Parameters();
    });
    #endregion

    #region Operators

    /// <summary>
    /// Compares two objects for equivalence.
    /// </summary>
    /// <param name="first">An instance of the (or descendant of the) <see cref="Parameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <param name="second">An instance of the (or descendant of the) <see cref="Parameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the objects are equivalent, <see langword="false"/> otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] Parameters? first, [CanBeNull] Parameters? second)
    {
        if ((object?)first == (object?)second)
            return true;
        if (((object?)first == null) || ((object?)second == null))
            return false;
// ReSharper disable once PossibleNullReferenceException
        return first.Equals(second);
    }

    /// <summary>
    /// Compares two objects for non-equivalence.
    /// </summary>
    /// <param name="first">An instance of the (or descendant of the) <see cref="Parameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <param name="second">An instance of the (or descendant of the) <see cref="Parameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the objects are not equivalent, <see langword="false"/> otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] Parameters? first, [CanBeNull] Parameters? second)
    {
        return !(first == second);
    }

    #endregion

#if CONTRACTS_FULL
    /// <summary>
    /// Invariant on class level.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        Contract.Invariant(LazyDefault != null);
    }
#endif

    /// <overloads>
    /// Determines whether this instance and another specified object have the same value.
    /// </overloads>
    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>
    /// <see langword="true"/> if <paramref name="obj"/> is an instance of type <see cref="Parameters"/>
    /// and is equivalent to this instance, <see langword="false"/> otherwise.
    /// </returns>
    public override bool Equals(object? obj)
    {
        Parameters? otherParameters = obj as Parameters;
        if (otherParameters == null)
            return false;
        return Equals(otherParameters);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer that is the hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        string standardName = StandardName;
        if (!standardName.IsEmpty())
            return "(" + standardName + ")";
        return base.ToString();
    }

    #region Implementation of ICloneable

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    /// <summary>
    /// Sets the <see cref="SerializationInfo "/> with information about the object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info"/> parameter is <see langword="null" />.</exception>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("StandardName", _standardName);
    }

    #region Parameters Members

    #region DisplayString Property
    string _Parameters.DisplayString
    {
        get { return ToString(); }
    }
    #endregion

    #region StandardName Property
    string? _Parameters.StandardName
    {
        get { return StandardName; }
        set { StandardName = value ?? ""; }
    }
    #endregion

    Type _Parameters.GetType()
    {
        return GetType();
    }

    #endregion

    /// <summary>
    /// Performs a deep copy to this instance.
    /// </summary>
    /// <param name="parameters">
    /// An instance of (or a descendant of) the <see cref="Parameters"/> class from which
    /// to copy.
    /// </param>
    protected virtual void CopyFrom([NotNull] Parameters parameters)
    {
        ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        _standardName = parameters._standardName;
    }

    /// <overloads>
    /// Determines whether this instance and another instance of the (or descendant of) the
    /// <see cref="Parameters"/> class have the same values.
    /// </overloads>
    /// <summary>
    /// Determines whether this instance and another instance of the <see cref="Parameters"/> class
    /// or its descendant have the same values.
    /// </summary>
    /// <param name="other">The object to compare to this instance.</param>
    /// <returns>
    /// <see langword="true"/> if <paramref name="other"/> is equivalent to this instance,
    /// <see langword="false"/> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] Parameters other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));
        return StandardName == other.StandardName;
    }

    /// <summary>
    /// Returns a default value for the <see cref="StandardName"/> property.
    /// </summary>
    /// <returns>
    /// A default value which should be used as value of the <see cref="StandardName"/> property.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    protected virtual string GetDefaultStandardName()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return DefaultDefaultStandardName;
    }

    [NotNull]
    private Parameters DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<Parameters>();

        Parameters result = (Parameters)MemberwiseClone();
        result.CopyFrom(this);
        return result;
    }

    private void ResetStandardName()
    {
        StandardName = GetDefaultStandardName();
    }
}

}
