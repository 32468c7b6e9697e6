using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
///   Contains parameters that ameliorate some of the non-uniformness of OPC server
///   behaviour. Some methods of the EasyAE class have <see cref="EasyAEAdaptableParameters">EasyAEAdaptableParameters</see>
///   overloads that expose these parameters.
/// </summary>
/// <seealso cref="EasyAE">
///   EasyAE (class)
/// </seealso>
/// <seealso cref="EasyAESharedParameters">
///   EasyAESharedParameters (object)
/// </seealso>
////////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
// Testers:
[Instances(typeof(EasyAEAdaptableParameters))]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyAEAdaptableParameters
{
    #region Construction and destruction
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Default constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    public EasyAEAdaptableParameters()
    {
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="adaptableParameters">
    /// The <see cref="EasyAEAdaptableParameters"/> object with parameters that should be copied to this object.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////

    public EasyAEAdaptableParameters([NotNull] EasyAEAdaptableParameters adaptableParameters)
    {
        // This class has no members to copy, so the argument is only checked for null.
        ContractUtils.RequiresNotNull(adaptableParameters, "adaptableParameters");
    }
    #endregion


    #region Public Static Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The default initial values of the parameters.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public static EasyAEAdaptableParameters Default
    {
        // Compared with == in ToString; instances equal to it print as "(Default)".
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
            return new EasyAEAdaptableParameters();
        }
    }
    #endregion


    #region Operator methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="left">
    /// First value to compare.
    /// </param>
    /// <param name="right">
    /// Second value to compare.
    /// </param>
    /// <returns>
    /// true if the specified values are equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator ==([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
    {
        // object.Equals handles null on either side and then calls the virtual Equals.
        return object.Equals(left, right);
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are not equal.
    /// </summary>
    /// <param name="left">
    /// First value to compare.
    /// </param>
    /// <param name="right">
    /// Second value to compare.
    /// </param>
    /// <returns>
    /// true if the specified values are not equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator !=([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
    {
        // Mirrors operator == exactly, so the two operators never disagree.
        return !object.Equals(left, right);
    }
    #endregion


    #region Public Overrides
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// true if the specified object is equal to the current object, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public override bool Equals([CanBeNull] object obj)
    {
        // Any instance is never equal to null.
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Exact runtime type match; derived types never equal the base type.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        // The cast is safe because the runtime types were found equal above.
        return MembersEqual((EasyAEAdaptableParameters)obj);
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode()
    {
        // A constant hash stays consistent with any Equals result, because equal objects always
        // share it.
        return 0;
    }
    #endregion


    #region Public Methods
    #region Reset
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sets the values of the parameters back to default values.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public void Reset()
    {
    }
    #endregion
    #endregion


    #region Public Overrides
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public override string ToString()
    {
        // Uses operator ==, which compares values through Equals, not references.
        if (this == Default)
        {
            return "(Default)";
        }
        else
        {
            return base.ToString();
        }
    }
    #endregion


    #region Protected Methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Internal comparison of equality for two <see cref="EasyAEAdaptableParameters"/> objects.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    protected bool MembersEqual([NotNull] EasyAEAdaptableParameters other)
    {
        // Override point for value comparison; Equals calls it only after the type check has
        // passed.
        ContractUtils.RequiresNotNull(other, "other");
        return true;
    }
    #endregion


    #region Invariant
    /// <summary>
    /// Invariant.
    /// </summary>

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
