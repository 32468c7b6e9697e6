using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{

/// <summary>
/// Encapsulates Exception arguments of an event related to the failure.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class FailureEventArgs: ExceptionEventArgs
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="FailureEventArgs"/> class.
/// </summary>
public FailureEventArgs([NotNull] Exception exception)
    : base(exception)
{
    // Narrows the base contract: here the exception may never be null.
    ContractUtils.RequiresNotNull(exception, nameof(exception));
}

/// <summary>
/// Initializes a new instance of the <see cref="FailureEventArgs"/> class that is a copy of another instance.
/// </summary>
/// <param name="failureEventArgs">The instance to copy.</param>
public FailureEventArgs([NotNull] FailureEventArgs failureEventArgs)
    : base(Diagnostics.Always.PassThroughNonNull(failureEventArgs, nameof(failureEventArgs)).Exception)
{
}

#endregion

#region Public Properties

/// <summary>
/// Gets Exception, which is never null.
/// </summary>
[NotNull]
[DefaultValue(null)]
[Description("Contains the Exception carried by the event arguments.")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public new Exception Exception
{
    get
    {
        ContractUtils.EnsuresNotNullResult<Exception>();
        // Non-null by the constructor check, since the base property is get-only.
        return (base.Exception);
    }
}

#endregion

#region Framework Members

/// <summary>
/// Returns a string representation of the object. Used mostly for debugging and tracing.
/// </summary>
public override string ToString()
{
    // No null fallback is needed, unlike the base ToString.
    return (Exception.ToString());
}

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
[NotNull]
public virtual object Clone()
{
    return new FailureEventArgs(this);
}

/// <summary>
/// Determines whether the other object is of the same type and carries the same exception.
/// </summary>
public override bool Equals(object obj)
{
    if ((obj == null) || (obj.GetType() != GetType()))
        return false;
    return Equals((FailureEventArgs)obj);
}

/// <inheritdoc />
public override int GetHashCode()
{
    return Exception.GetHashCode();
}

/// <summary>
/// Determines whether the other instance carries the same exception.
/// </summary>
protected bool Equals([NotNull] FailureEventArgs other)
{
    ContractUtils.RequiresNotNull(other, nameof(other));
    return Equals(Exception, other.Exception);
}

#endregion

}

}
