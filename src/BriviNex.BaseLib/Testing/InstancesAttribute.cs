using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a number of instances of a type to be tested.
/// </summary>
/// <remarks>
/// <para>In each instance, accessible non-readonly properties (read from its get accessor and write to its set accessor) are tested.</para>
/// <para>Each instance is created by calling its parameterless public constructor.</para>
/// <para>Each test, each property is set, read from and again compared to the value written.</para>
/// </remarks>
/// <example>
/// What looks like one line here in fact is wrapped into two, because it is too long. Split the line yourself whenever using it.
/// <code>
/// [Instances(typeof(CopyParameters), 2),
/// ValidValues(typeof(CopyParameters), "Property1", typeof(object), "value1", "value2")]
/// </code>
/// </example>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    InstancesAttribute : FactoryTypeAttribute
{
    /// <summary>
    /// The name is not checked for existence. A misspelled name only shows up when the tests try to
    /// resolve it.
    /// </summary>
    public InstancesAttribute([NotNull] string typeName)
        : base(Assert.PassThroughNonNull(typeName))
    {
    }


    /// <summary>
    /// Uses the assembly-qualified name. A type without one gives an empty ClassName rather than an
    /// error.
    /// </summary>
    public InstancesAttribute([NotNull] Type type)
        : base(Assert.PassThroughNonNull(type))
    {
    }
}
}
