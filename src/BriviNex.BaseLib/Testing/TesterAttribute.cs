using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies the type that can be used for testing a type.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
[ComVisible(false)]
public sealed class
    TesterAttribute : Attribute
{
    /// <summary>
    /// Passes an empty parameter string, so Parameters is never null.
    /// </summary>
    public TesterAttribute([NotNull] string tester)
        : this(Assert.PassThroughNonNull(tester), "")
    {
    }


    /// <summary>
    /// All other overloads end here. Both arguments must be non-null, but empty strings are
    /// allowed.
    /// </summary>
    public TesterAttribute([NotNull] string typeName, [NotNull] string parameters)
    {
        Assert.RequiresNotNull(typeName);
        Assert.RequiresNotNull(parameters);

        TesterTypeName = typeName;
        Parameters = parameters;
    }


    /// <summary>
    /// Stores the assembly-qualified name, which carries the assembly along with the type name. A
    /// type without one gives an empty name.
    /// </summary>
    public TesterAttribute([NotNull] Type type)
        : this(
            Assert.PassThroughNonNull(type)
                .AssemblyQualifiedName ?? "", "")
    {
    }


    public TesterAttribute([NotNull] Type type, [NotNull] string parameters)
        : this(
            Assert.PassThroughNonNull(type)
                .AssemblyQualifiedName ?? "", Assert.PassThroughNonNull(parameters))

    {
    }


    /// <summary>
    /// An assembly-qualified class name of the type of the class that will be used for testing instances of the given type.
    /// </summary>
    [NotNull]
    public string TesterTypeName { get; }

    /// <summary>
    /// Parameter string that will be passed to the tester constructor.
    /// </summary>
    [NotNull]
    public string Parameters { get; }
}
}
