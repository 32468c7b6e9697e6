namespace BriviNex.EasyOpc.DataAccess;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;

/// <summary>
/// Represents a definition for selecting an <see cref="EasyDAClient" /> instance from several available instances.
/// </summary>
[Serializable]
[InstancesAttribute(
    "BriviNex.EasyOpcFactory.DataAccess.EasyDAClientSelectorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, " +
    "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InstancesAttribute(typeof(EasyDAClientSelector))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[KnownType(typeof(EasyDAInstanceParameters))]
[KnownType(typeof(EasyDAAdaptableParameters))]
public sealed class EasyDAClientSelector : FlyweightSelector<EasyDAInstanceParameters, EasyDAAdaptableParameters>
{
    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyDAClientSelector()
        : this(string.Empty, false)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="selector">Source object.</param>
    /// <exception cref="ArgumentNullException"><paramref name="selector" /> is <see langword="null" />.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAClientSelector([NotNull] EasyDAClientSelector selector)
        : base(new EasyDAInstanceParameters(selector.InstanceParameters), selector.Isolated, selector.Differentiator, new EasyDAAdaptableParameters(selector.IsolatedParameters))
    {
        // The base initializer builds new EasyDAInstanceParameters and EasyDAAdaptableParameters
        // from the source. The copy therefore shares no parameter objects with the source, and
        // changing one does not affect the other.
        ContractUtils.RequiresNotNull(selector, nameof(selector));
        Contract.Requires(selector.InstanceParameters != null);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="differentiator">The differentiator string.</param>
    /// <exception cref="ArgumentNullException"><paramref name="differentiator" /> is <see langword="null" />.</exception>
    public EasyDAClientSelector([NotNull] string differentiator)
        : this(differentiator, false)
    {
        // A null differentiator is rejected; an empty one is allowed and is what the parameterless
        // constructor passes.
        ContractUtils.RequiresNotNull(differentiator, nameof(differentiator));
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="differentiator">The differentiator string.</param>
    /// <param name="isolated">Determines whether the value will be isolated within the application domain or per current user.</param>
    /// <exception cref="ArgumentNullException"><paramref name="differentiator" /> is <see langword="null" />.</exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAClientSelector([NotNull] string differentiator, bool isolated)
        : base(EasyDAInstanceParameters.Default, isolated, differentiator, EasyDAAdaptableParameters.Default)
    {
        // A new selector starts from the default instance and adaptable parameters. The
        // parameterless constructor passes an empty differentiator and non-isolated.
        ContractUtils.RequiresNotNull(differentiator, nameof(differentiator));
    }

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info" /> is <see langword="null" />.</exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private EasyDAClientSelector([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The binary formatter calls this constructor. The base restores all state from info, and
        // this class adds no fields of its own.
        ContractUtils.RequiresNotNull(info, nameof(info));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The standard default value of the selector.
    /// </summary>
    [NotNull]
    public static EasyDAClientSelector Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientSelector>();
            return new EasyDAClientSelector();
        }
    }
    #endregion

    #region Public Operators

    /// <summary>
    /// Determines equality of two <see cref="EasyDAClientSelector" /> object references.
    /// </summary>
    /// <param name="left">An object on the left hand side of the equality operator.</param>
    /// <param name="right">An object on the right hand side of the equality operator.</param>
    /// <returns><see langword="true" /> if the references correspond to equal objects.</returns>
    public static bool operator ==([CanBeNull] EasyDAClientSelector left, [CanBeNull] EasyDAClientSelector right) =>
    Equals(left, right);

    /// <summary>
    /// Determines inequality of two <see cref="EasyDAClientSelector" /> object references.
    /// </summary>
    /// <param name="left">An object on the left hand side of the inequality operator.</param>
    /// <param name="right">An object on the right hand side of the inequality operator.</param>
    /// <returns><see langword="true" /> if the references do not correspond to equal objects.</returns>
    public static bool operator !=([CanBeNull] EasyDAClientSelector left, [CanBeNull] EasyDAClientSelector right) =>
    !Equals(left, right);

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="EasyDAClientSelector" /> is equal to the current one.
    /// </summary>
    /// <param name="other">The <see cref="EasyDAClientSelector" /> to compare with the current object.</param>
    /// <returns><see langword="true" /> if the specified object is equivalent the current value; otherwise, false.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    public bool Equals([CanBeNull] EasyDAClientSelector other)
    {
        // A null selector is never equal; all other comparisons are left to the base's state.
        if (other is null)
            return false;
        return base.Equals(other);
    }

    /// <summary>
    /// Determines if supplied object value is equivalent to the current value.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><see langword="true" /> if the specified object is equivalent the current value; otherwise, false.</returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Only the exact type counts as equal. This keeps Equals symmetric with any other
        // FlyweightSelector type that has the same base state.
        if (obj.GetType() != typeof(EasyDAClientSelector))
            return false;
        return Equals((EasyDAClientSelector) obj);
    }

    /// <summary>
    /// Calculates the hash code of the value.
    /// </summary>
    /// <returns>The hash code of the value.</returns>
    public override int GetHashCode()
    {
        // The hash code comes from the base, which matches Equals, which also compares only base
        // state. Both must change together.
        return base.GetHashCode();
    }

    /// <summary>
    /// Gets a <see cref="string" /> value representing the underlying object.
    /// </summary>
    /// <returns>A <see cref="string" /> that represents the value of this object instance.</returns>
    public override string ToString()
    {
        var standardName = StandardName;
        // With StandardName "Main" this gives "^ OPC DA Client (Main)"; when it is empty, only "^
        // OPC DA Client".
        return "^ OPC DA Client" + (standardName.IsEmpty() ? "" : " (" + standardName + ")");
    }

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

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // A null info is rejected before the base writes the selector's state, and nothing beyond
        // the base's data is added.
        NoContract.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
    }
    #endregion

    #region Private Methods

    [NotNull]
    private EasyDAClientSelector DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyDAClientSelector>();
        return new EasyDAClientSelector(this);
    }
    #endregion
}
