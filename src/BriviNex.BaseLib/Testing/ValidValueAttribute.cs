using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a valid property values for a property.
/// </summary>
/// <remarks>
/// <para>If the valid value is a string, a string with a prefix that specifies the type of the value is expected.</para>
/// <para>The following prefixes can be used: "_Null", "_DBNull", "_Empty", "_DateTime:", "_Char:", "_Byte:", "_Int16:", "_Int32:", "_Int64:",
/// "_Single:", "_Double:", "_Bool:", "_DBNumber:" </para>
/// <para>If the valid value is a string without a prefix, it is assumed to be char[], if the string has exactly one character, otherwise it is assumed to be string type.</para>
/// </remarks>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter,
    AllowMultiple = true)]
[ComVisible(false)]
public class
    ValidValueAttribute : ValueBaseAttribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute([NotNull] Type type, [NotNull] string value)
        : base(Assert.PassThroughNonNull(type), Assert.PassThroughNonNull(value))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(char value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(byte value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(short value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(int value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(long value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(float value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(double value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute(bool value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute([CanBeNull] string value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidValueAttribute([CanBeNull] object value)
        : base(value)
    {
    }
}
}
