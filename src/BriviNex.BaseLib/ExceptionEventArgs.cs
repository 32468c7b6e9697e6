using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{

/// <summary>
/// Encapsulates Exception argument of an event related an exception.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ExceptionEventArgs: EventArgs
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="ExceptionEventArgs"/> class.
/// </summary>
public ExceptionEventArgs([CanBeNull] Exception exception)
{
    // Stored once. The property is get-only, so the value never changes after construction.
    Exception = exception;
}

/// <summary>
/// Initializes a new instance of the <see cref="ExceptionEventArgs"/> class with the values of another instance.
/// </summary>
public ExceptionEventArgs([NotNull] ExceptionEventArgs exceptionEventArgs)
    : this(Diagnostics.Always.PassThroughNonNull(exceptionEventArgs, nameof(exceptionEventArgs)).Exception)
{
}

/// <summary>
/// A new instance with no exception.
/// </summary>
[NotNull]
public new static ExceptionEventArgs Empty => new ExceptionEventArgs((Exception)null);

#endregion

#region Public Properties

/// <summary>
/// Gets Exception, which can be null.
/// </summary>
[CanBeNull]
[DefaultValue(null)]
[Description("Contains the Exception carried by the event arguments.")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public Exception Exception { get; }

#endregion

#region Framework Members

/// <summary>
/// Returns a string representation of the object. Used mostly for debugging and tracing.
/// </summary>
public override string ToString()
{
    // A null exception is allowed here, so a placeholder text keeps ToString from throwing.
    return
        Exception != null
            ? Exception.ToString()
            : "(no exception)";
}

/// <summary>
/// Determines whether the specified object has the same type and exception as this one.
/// </summary>
public override bool Equals(object obj) =>
    (obj is ExceptionEventArgs other) && (other.GetType() == GetType()) && Equals(Exception, other.Exception);

/// <summary>
/// Returns a hash code for the current object.
/// </summary>
public override int GetHashCode() => Exception?.GetHashCode() ?? 0;

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
[NotNull]
public virtual object Clone() => new ExceptionEventArgs(this);

#endregion

}

}
