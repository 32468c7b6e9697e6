using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// Marks a method that checks an invariant of its class or object, under a named category.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
[ComVisible(false)]
public sealed class InvariantAttribute : Attribute
{
    /// <summary>
    /// The category name of a method that checks an invariant of the class (its static state).
    /// </summary>
    public const string ClassInvariantCategoryName = "ClassInvariant";

    /// <summary>
    /// The category name of a method that checks an invariant of an object (its instance state).
    /// </summary>
    public const string ObjectInvariantCategoryName = "ObjectInvariant";

    /// <summary>
    /// Creates the attribute with the given category name.
    /// </summary>
    public InvariantAttribute([NotNull] string categoryName)
    {
        Assert.RequiresNotNull(categoryName);

        CategoryName = categoryName;
    }

    /// <summary>
    /// The category name of the invariant.
    /// </summary>
    [NotNull]
    public string CategoryName { get; }
}
}
