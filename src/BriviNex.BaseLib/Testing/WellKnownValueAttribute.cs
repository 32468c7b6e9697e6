using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies a well-known value of a property, e.g. one offered for choice in the user interface.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = true)]
[ComVisible(false)]
public sealed class WellKnownValueAttribute : ValueBaseAttribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public WellKnownValueAttribute(int value)
        : base(value)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public WellKnownValueAttribute([CanBeNull] object value)
        : base(value)
    {
    }

    /// <summary>
    /// Gets the well-known values of a property, in the order of declaration.
    /// </summary>
    /// <typeparam name="T">The type to which the values are cast.</typeparam>
    /// <param name="type">The type that declares the property.</param>
    /// <param name="propertyName">The name of the property.</param>
    /// <returns>The values; empty if the property has no well-known values.</returns>
    /// <exception cref="ArgumentException">The type has no public property of the given name.</exception>
    [NotNull]
    public static T[] GetValuesForProperty<T>([NotNull] Type type, [NotNull] string propertyName)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(propertyName, nameof(propertyName));

        var propertyInfo = type.GetProperty(propertyName);
        if (propertyInfo == null)
            throw new ArgumentException($"Type \"{type}\" has no public property \"{propertyName}\".", nameof(propertyName));
        return propertyInfo.GetCustomAttributes(typeof(WellKnownValueAttribute), true)
            .Cast<WellKnownValueAttribute>()
            .Select(attribute => (T) attribute.Value)
            .ToArray();
    }
}
}
