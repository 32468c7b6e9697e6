using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a test option that can affect behavior of testers.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    TestOptionAttribute : Attribute
{
    /// <summary>
    /// A name alone stores a boxed true as the option value.
    /// </summary>
    public TestOptionAttribute([NotNull] string name)
        : this(Assert.PassThroughNonNull(name), true)
    {
    }

    public TestOptionAttribute([NotNull] string name, bool value)
    {
        Assert.RequiresNotNull(name);

        Name = name;
        Value = value;
    }

    /// <summary>
    /// Value holds either a boxed bool or a string (possibly null), so readers must check its
    /// runtime type.
    /// </summary>
    public TestOptionAttribute([NotNull] string name, [CanBeNull] string value)
    {
        Assert.RequiresNotNull(name);

        Name = name;
        Value = value;
    }


    /// <summary>
    /// Option value.
    /// </summary>
    [CanBeNull]
    public object Value { get; }

    /// <summary>
    /// Option name.
    /// </summary>
    [NotNull]
    public string Name { get; }
}
}
