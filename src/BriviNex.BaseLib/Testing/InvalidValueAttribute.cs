using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a set of invalid property values for a property.
/// </summary>
/// <remarks>
/// <para>If the invalid value is a string, a string with a prefix that specifies the type of the value is expected.
/// The following prefixes can be used: "_Null", "_DBNull", "_DateTime:", "_Char:", "_Byte:", "_Int16:", "_Int32:", "_Int64:",
/// "_Single:", "_Double:", "_Bool:", "_DBNumber:" </para>
/// <para>If the invalid value is a string and no prefix is specified, it is assumed to be char[], if it the string has exactly one character, otherwise it is assumed to be string type.</para>
/// </remarks>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter,
    AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    InvalidValueAttribute : ValueBaseAttribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute([NotNull] Type type, [NotNull] string value, [NotNull] string exceptionTypeName)
        : base(Assert.PassThroughNonNull(type), Assert.PassThroughNonNull(value))
    {
        // Only null is rejected here, and an empty name is accepted.
        Assert.RequiresNotNull(exceptionTypeName);

        // The overloads that take a Type store the exception's FullName. They do not store the
        // assembly-qualified name used for the tested type.
        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public
        InvalidValueAttribute([NotNull] Type type, [NotNull] string value, [NotNull] Type exceptionType)
        : this(Assert.PassThroughNonNull(type), Assert.PassThroughNonNull(value),
            GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(char value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        // Each typed-value overload repeats this check because it chains to the base constructor,
        // not to another overload.
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(char value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(byte value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        // Same check as in the other typed-value overloads, since the base constructor does not
        // see this argument.
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(byte value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(short value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(short value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(int value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(int value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(long value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(long value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(float value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(float value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(double value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(double value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute(bool value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public
        InvalidValueAttribute(bool value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
        Assert.RequiresNotNull(exceptionType);
        // Only this overload also requires an assembly-qualified name. What gets stored is still
        // FullName.
        Assert.RequiresNotNull(exceptionType.AssemblyQualifiedName);
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute([CanBeNull] string value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        // The value itself may be null here, unlike the overload that takes a Type and a string
        // value.
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute([CanBeNull] string value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute([CanBeNull] object value, [NotNull] string exceptionTypeName)
        : base(value)
    {
        // Used for values that none of the typed overloads match. A null value is accepted.
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValueAttribute([CanBeNull] object value, [NotNull] Type exceptionType)
        : this(value, GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }


    /// <summary>
    /// Takes FullName rather than AssemblyQualifiedName, so the stored name has no assembly part.
    /// FullName can be null, for example for a generic type parameter, and that is why ToNonNull is
    /// applied.
    /// </summary>
    [NotNull]
    private static string
        GetFullName([NotNull] Type exceptionType)
    {
        return StringUtilities.ToNonNull(exceptionType.FullName);
    }


    /// <summary>
    /// A string that contains the full name of an exception type that shall be thrown in case the constraint is violated.
    /// </summary>
    [NotNull]
    public string ExceptionTypeName { get; private set; }

    /// <summary>
    /// Marked UsedImplicitly because nothing in code calls it. The body is empty.
    /// </summary>
    [UsedImplicitly]
    private void
        ObjectInvariant()
    {
    }
}
}
