using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a set of valid property values for a property,
/// using a class that implements the IValidValues interface.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter,
    AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    ValidValuesAttribute : FactoryTypeAttribute
{
    /// <summary>
    /// The type name is stored as given and is not checked for existence.
    /// </summary>
    public ValidValuesAttribute([NotNull] string typeName)
        : base(Assert.PassThroughNonNull(typeName))
    {
    }


    /// <summary>
    /// Stores the assembly-qualified name, or an empty string when the type has none.
    /// </summary>
    public ValidValuesAttribute([NotNull] Type type)
        : base(Assert.PassThroughNonNull(type))
    {
    }
}
}
