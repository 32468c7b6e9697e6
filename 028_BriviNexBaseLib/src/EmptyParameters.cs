using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.BaseLib
{

/// <summary>
/// An empty implementation of the <see cref="Parameters"/> class.
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[CLSCompliant(true)]
[Testing.TestOption("UnequalTest", false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Instances(typeof(EmptyParameters))]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
public sealed class EmptyParameters : Parameters
{
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyParameters"/> class.
    /// </summary>
    public EmptyParameters()
    {
    }

    /// <summary>
    /// Initializes a cloned instance of the <see cref="EmptyParameters"/> class.
    /// </summary>
    /// <param name="emptyParameters">
    /// An instance of the <see cref="EmptyParameters"/> class, from which this instance is initialized.
    /// </param>
    public EmptyParameters([NotNull] EmptyParameters emptyParameters)
    {
        ContractUtils.RequiresNotNull(emptyParameters, nameof(emptyParameters));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyParameters"/>
    /// class with serialized data.
    /// </summary>
    /// <remarks>
    /// The constructor is called during deserialization to reconstitute the object transmitted over a stream. 
    /// </remarks>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> that contains contextual information about the source or
    /// destination.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    private EmptyParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        NoContract.RequiresNotNull(info, nameof(info));
    }
    #endregion

    #region Singleton Instance

    /// <summary>
    /// The singleton content-free parameters object of the <see cref="BriviNex.BaseLib.EmptyParameters"/> class.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    public static readonly EmptyParameters Instance = new EmptyParameters();

    #endregion

    #region Operators

    /// <summary>
    /// Compares two instances of the <see cref="EmptyParameters"/> class to determine whether they are equal.
    /// </summary>
    /// <overloads>
    /// Compares two instances of the <see cref="EmptyParameters"/> class to determine whether they are equal.
    /// </overloads>
    /// <param name="left">
    /// An instance of the <see cref="EmptyParameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <param name="right">
    /// An instance of the <see cref="EmptyParameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the instances are equal, <see langword="false"/> otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] EmptyParameters? left, [CanBeNull] EmptyParameters? right)
    {
        // Method is necessary because we are overriding the Equals method.
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two instances of the <see cref="EmptyParameters"/> class to determine
    /// whether they are not equal.
    /// </summary>
    /// <overloads>
    /// Compares two instances of the <see cref="EmptyParameters"/> class to determine
    /// whether they are not equal.
    /// </overloads>
    /// <param name="left">An instance of the <see cref="EmptyParameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <param name="right">An instance of the <see cref="EmptyParameters"/>
    /// class to be compared. This can be <see langword="null" />.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the instances are not equal, <see langword="false"/> otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] EmptyParameters? left, [CanBeNull] EmptyParameters? right)
    {
        // Method is necessary because we are overriding the Equals method.
        return !Equals(left, right);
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
    /// <see langword="true"/> if <paramref name="obj"/> is an instance of type <see cref="EmptyParameters"/>
    /// and is equivalent to this instance, <see langword="false"/> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(obj, null))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        return (obj is EmptyParameters) && Equals((EmptyParameters)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer that is the hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        return base.GetHashCode();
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

    [NotNull]
    private EmptyParameters DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EmptyParameters>();
        return new EmptyParameters(this);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private bool Equals([NotNull] EmptyParameters other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));
        return true;
    }
}

}
