using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a set of invalid property values for a property,
/// using a class that implements the IInvalidValues interface.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter,
    AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    InvalidValuesAttribute : FactoryTypeAttribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public InvalidValuesAttribute([NotNull] string typeName, [NotNull] string exceptionTypeName)
        : base(Assert.PassThroughNonNull(typeName))
    {
        // Only null is rejected. The Type overloads can pass an empty type name when
        // AssemblyQualifiedName is null.
        Assert.RequiresNotNull(exceptionTypeName);

        ExceptionTypeName = exceptionTypeName;
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    public InvalidValuesAttribute([NotNull] string typeName, [NotNull] Type exceptionType)
        : this(Assert.PassThroughNonNull(typeName),
            GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    public InvalidValuesAttribute([NotNull] Type type, [NotNull] string exceptionTypeName)
        : this(Assert.PassThroughNonNull(type).AssemblyQualifiedName ?? "",
            Assert.PassThroughNonNull(exceptionTypeName))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    public InvalidValuesAttribute([NotNull] Type type, [NotNull] Type exceptionType)
        : this(Assert.PassThroughNonNull(type).AssemblyQualifiedName ?? "",
            GetFullName(Assert.PassThroughNonNull(exceptionType)))
    {
    }

    /// <summary>
    /// Has the same body as InvalidValueAttribute.GetFullName, which is private. Keep the two in
    /// step so both attributes store exception names in the same form.
    /// </summary>
    [NotNull]
    private static string GetFullName([NotNull] Type exceptionType)
    {
        return StringUtilities.ToNonNull(exceptionType.FullName);
    }


    /// <summary>
    /// A string that contains the full name of an exception type that shall be thrown in case the constraint is violated.
    /// </summary>
    [NotNull]
    public string ExceptionTypeName { get; }
}
}
