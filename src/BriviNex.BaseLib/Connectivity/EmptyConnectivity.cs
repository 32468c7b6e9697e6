using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
// ReSharper disable ConvertToUsingDeclaration
// ReSharper disable EventExceptionNotDocumented
// ReSharper disable GrammarMistakeInComment
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantArgumentName
// ReSharper disable XmlIncludeTagError
// ReSharper disable XmlReferenceResolveWarning
// ReSharper disable XmlUnknownXmlTag
// ReSharper disable XmlWarningComment
#pragma warning disable 1574
#pragma warning disable 1584
#pragma warning disable 1587
#pragma warning disable 1658

namespace BriviNex.BaseLib.Connectivity
{

/// <summary>
/// Represents an empty connectivity.
/// </summary>
/// <remarks>
/// This type embodies data type <b>Empty Connectivity Data Type</b>, described in its
///  <a href="`rootSDKUri`DataTypes/BaseLibDataTypes.chm::/html/5dacc477-20a4-8638-d830-760f21795677.htm">Scripting-friendly Data Types helpfile</a>.
/// </remarks>
[Serializable]
[Category("Connectivities")]
[Description("An empty connectivity.")]
[Designable]
[DisplayName("Empty Connectivity")]
[Instances("BriviNex.BaseLibFactory.Connectivity.EmptyConnectivityInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
[ToolboxItem(false)]
[ComVisible(false)]
[CLSCompliant(true), UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
public sealed class EmptyConnectivity
: ConnectivityBase,
    IValueEquatable
{
    #region ValueEquals

    /// <summary>
    /// Indicates whether the values of two objects are equal, byte-by-byte.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if values of both operands (objects passed as arguments) are the same;
    /// otherwise, false.
    /// </returns>
    /// <threadsafety static="false" instance="true"/>
    [ThrowsNothing]
    public bool ValueEquals([CanBeNull] EmptyConnectivity other)
    {
        // A null argument is never equal, which matches the object overload.
        if (other == null)
            return false;
        // Identity alone proves equality, so the base comparison can be skipped.
        if (ReferenceEquals(this, other))
            return true;

        // EmptyConnectivity has no fields of its own, so the base comparison is the whole test.
        if (!base.ValueEquals(other))
            return false;

        // Nothing more is compared because no further state exists; a new field added to this
        // class must be compared here.
        return true;
    }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyConnectivity"/> class.
    /// </summary>
    /// <threadsafety static="false" instance="false"/>
    public EmptyConnectivity()
    {
        // No additional code is needed here.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyConnectivity"/> class based on another instance.
    /// </summary>
    /// <param name="emptyConnectivity">An instance of this class to use as a source of data.</param>
    /// <threadsafety static="false" instance="true"/>
    public EmptyConnectivity([NotNull] EmptyConnectivity emptyConnectivity)
        : base(Diagnostics.Always.PassThroughNonNull(emptyConnectivity))
    {
        // No additional code is needed here.
    }

    /// <summary>
    /// Initializes a new instance from serialized data.
    /// </summary>
    /// <param name="info">Serialized data, in a form of a serialization information object.</param>
    /// <param name="context">Contextual information about the source or destination.</param>
    private EmptyConnectivity([NotNull] SerializationInfo info, StreamingContext context)
        : base(Diagnostics.Check.PassThroughNonNull(info), context)
    {
        // All but trivial cases should go to Construct because
        // it will be necessary to assure the construction of the derived types.
    }

    #endregion

    #region Public and Internal methods

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current object.
    /// </summary>
    /// <returns>A <see cref="string"/> that represents the current object.</returns>
    /// <threadsafety static="false" instance="false"/>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Every instance has the same fixed text, because this type carries no data that could
        // tell two instances apart.
        return "Empty";
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // This override returns an EmptyConnectivity; without it, the base Clone would return a
        // plain ConnectivityBase.
        return DeepClone();
    }

    /// <summary>
    /// Indicates whether the values of two objects are equal, byte-by-byte.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if values of both operands (objects passed as arguments) are the same;
    /// otherwise, false.
    /// </returns>
    /// <threadsafety static="false" instance="true"/>
    public bool ValueEquals([CanBeNull] object other)
    {
        // This overload repeats the base checks so that exact-type matching is done against
        // EmptyConnectivity.
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // An exact runtime type match is required; the class is sealed, so only another
        // EmptyConnectivity can pass.
        if (other.GetType() != this.GetType())
            return false;
        // The cast is safe after the type check above and leads to the typed overload.
        return ValueEquals((EmptyConnectivity) other);
    }

    #endregion // Public and Internal methods

    #region Private Methods

    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    /// <returns>A new instance with values copied from this instance.</returns>
    /// <threadsafety static="false" instance="true"/>
    [NotNull]
    private EmptyConnectivity DeepClone()
    {
        // The clone is made through the copy constructor, so the base data is copied as well.
        return new EmptyConnectivity(this);
    }

    #endregion // Private Methods
}
} // namespace BriviNex.BaseLib.Connectivity
