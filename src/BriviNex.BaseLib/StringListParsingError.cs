using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using ComponentModelDescriptionAttribute=System.ComponentModel.DescriptionAttribute;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{

/// <summary>
/// Represents an error in string list parsing.
/// </summary>
[CLSCompliant(true)]
[Guid("43E81E99-D986-4237-BE36-FA9C38E36DE1")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StringListParsingError))]
[ComVisible(true)]
[ComponentModelDescription("Represents an error in string list parsing.")]
[MembersFrom(typeof(ComTypes._GenericError))]
[SuppressMessage("Microsoft.Contracts", "CC1080")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class StringListParsingError: GenericError, _StringListParsingError, IStringListParsingError, ITextParsingError, IGenericError
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="StringListParsingError"/> class.
/// </summary>
public StringListParsingError()
    : this(code: NullEnum)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="StringListParsingError"/> class.
/// </summary>
public StringListParsingError([NotNull] Enum code)
    : this(code, MakeDefaultMessage(code))
{
    // The chained constructor has already built the message from code by the time this check runs,
    // so the check only restates the contract.
    ContractUtils.RequiresNotNull(code, nameof(code));
}

/// <summary>
/// Initializes a new instance of the <see cref="StringListParsingError"/> class.
/// </summary>
public StringListParsingError([NotNull] Enum code, [NotNull] string message)
    : this(code, message, innerException: null)
{
    // Repeated at each constructor level so every public entry point states its own non-null
    // contract.
    ContractUtils.RequiresNotNull(code, nameof(code));
    ContractUtils.RequiresNotNull(message, nameof(message));
}

/// <summary>
/// Initializes a new instance of the <see cref="StringListParsingError"/> class.
/// </summary>
public StringListParsingError([NotNull] Enum code, [NotNull] string message, [CanBeNull] Exception innerException)
    : base(code, message, innerException)
{
    ContractUtils.RequiresNotNull(code, nameof(code));
    ContractUtils.RequiresNotNull(message, nameof(message));
}

#endregion

#region Equality

/// <summary>
/// Determines whether two specified object instances are equal.
/// </summary>
public static bool operator ==([CanBeNull] StringListParsingError left, [CanBeNull] StringListParsingError right)
{
    return (Equals(left, right));
}

/// <summary>
/// Determines whether two specified object instances are not equal.
/// </summary>
public static bool operator !=([CanBeNull] StringListParsingError left, [CanBeNull] StringListParsingError right)
{
    return (!Equals(left, right));
}

/// <summary>
/// Determines whether the specified System.Object is equal to the current instance.
/// </summary>
public override bool Equals(object obj)
{
    // Null never equals an instance, which keeps == symmetric when either side is null.
    if (ReferenceEquals(obj, null))
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // Exact runtime types must match, so a derived error never equals a base error with the same
    // data, and Equals stays symmetric.
    if (obj.GetType() != GetType())
        return false;
    return (Equals((StringListParsingError) obj));
}

/// <summary>Returns a hash code for this instance.</summary>
/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
// ReSharper disable once BaseObjectGetHashCodeCallInGetHashCode
public override int GetHashCode()
{
    // Equality is decided by base.Equals, so the hash also comes from the base, keeping equal
    // instances hashed alike.
    return (base.GetHashCode());
}

#endregion

#region _StringListParsingError Members

/// <summary>
/// Implements <see cref="_StringListParsingError"/>.<see cref="_StringListParsingError.DisplayString"/>.
/// </summary>
string _StringListParsingError.DisplayString => ToString();

/// <summary>
/// Determines whether two instances are equal.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
protected bool Equals([NotNull] StringListParsingError other)
{
    // Reached only from Equals(object), after the null, reference and exact-type checks.
    ContractUtils.RequiresNotNull(other, nameof(other));
    return base.Equals(other);
}

/// <summary>
/// implements <see cref="_StringListParsingError"/>.<see cref="_StringListParsingError.GetType"/>.
/// </summary>
Type _StringListParsingError.GetType()
{
    return (GetType());
}

#endregion

}

}
