using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// A class that specifies a type for testing through a factory.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true)]
[ComVisible(false)]
public abstract class
    FactoryTypeAttribute : Attribute
{
    /// <summary>
    /// Starts as an empty array, so ExceptMemberNames never returns null even when the property is
    /// never set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    private string[] _exceptMemberNames = Array.Empty<string>();


    /// <summary>
    /// Constructor that takes a class name (as a string).
    /// </summary>
    /// <remarks>
    /// If the class name is specified in this way, it is not validated for existence.
    /// </remarks>
    /// <param name="typeName">An object containing the name of the class.</param>
    protected FactoryTypeAttribute([NotNull] string typeName)
    {
        // Only null is rejected. An empty name passes, and that is what the Type overload sends
        // when a type has no assembly-qualified name.
        Assert.RequiresNotNull(typeName);

        ClassName = typeName;
    }

    /// <summary>
    /// Constructor that takes a class as a method of specifying the class name.
    /// </summary>
    /// <param name="type">An object containing the type.</param>
    protected FactoryTypeAttribute([NotNull] Type type)
        : this(
            Assert.PassThroughNonNull(type)
                    .AssemblyQualifiedName ?? "")
    {
    }


    /// <summary>
    /// The name of the type being tested.
    /// </summary>
    [NotNull]
    public string ClassName { get; }


    /// <summary>
    /// List of names of familiarity usage template members that will not be tested by this instance.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string[] ExceptMemberNames
    {
        get { return _exceptMemberNames; }
        // Rejects a null array and null elements, which keeps the getter's non-null promise.
        set { _exceptMemberNames = Assert.PassThroughAllNonNull(value); }
    }

    /// <summary>
    /// Marked UsedImplicitly because nothing in code calls it. The body is empty, so no extra
    /// invariant is checked.
    /// </summary>
    [UsedImplicitly]
    [ContractAnnotation("halt <= this: null")]
    private void
        ObjectInvariant()
    {
    }
}
}
