/*
 * Resets the string properties of an object to the values given in their DefaultValueAttribute,
 * but only for properties that are marked with ResetPropertyUsingDefaultValueAttribute and have
 * its Reset flag set. The static method reads both attributes by reflection and writes the value
 * with SetValue. The attribute class holds that flag and provides Yes, No and Default instances.
 * Equality between attributes compares only the flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// Provides extension methods for C#.
/// </summary>
/// <threadsafety static="true" instance="true"/>
internal static class CSharpUtilsExtensionMethods
{
    /// <summary>
    /// Loops over the properties returned by GetProperties(), which are the public ones. It returns
    /// how many properties were set. When initInheritedProperties is false, properties declared on
    /// a base type are skipped. Example: if A has [ResetPropertyUsingDefaultValue(true)] and
    /// [DefaultValue("x")], B has the attribute with false, and C has neither attribute, the call
    /// sets A to "x" and returns 1. An exception thrown partway through the loop leaves any
    /// properties already written in their reset state.
    /// </summary>
    public static int ResetPropertiesUsingDefaultAttributes([NotNull] object o, bool initInheritedProperties)
    {
        ContractUtils.RequiresNotNull(o, nameof(o));

        var resetCount = 0;

        foreach (var propertyInfo in o.GetType().GetProperties())
        {
            // The DeclaringType check keeps only properties declared on the runtime type itself,
            // not ones declared on its base types.
            if (!initInheritedProperties && propertyInfo.DeclaringType != o.GetType())
                continue;

            // Only properties whose attribute has the Reset flag set are reset.
            // [ResetPropertyUsingDefaultValue(false)] leaves the property untouched.
            var attributes = (ResetPropertyUsingDefaultValueAttribute[])
                propertyInfo.GetCustomAttributes(typeof(ResetPropertyUsingDefaultValueAttribute), false);
            if (attributes.Length == 0 || !attributes[0].Reset)
                continue;

            // The type check comes after the attribute filter, so only marked properties have to
            // be strings. Unmarked properties of any type are skipped.
            if (propertyInfo.PropertyType != typeof(string))
            {
                throw new NotSupportedException(
                    $"Only string properties are supported by attribute-based default value mechanism. " +
                    $"property='{propertyInfo.Name}'");
            }

            // The lookup passes inherit false, so the DefaultValueAttribute must sit on this
            // property declaration itself. If there are none, or more than one, an exception is
            // thrown before anything is written.
            var parameters = (DefaultValueAttribute[]) propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);
            if (parameters.Length != 1)
            {
                throw new InvalidOperationException(
                        $"Property must have exactly one DefaultValueAttribute. property='{propertyInfo.Name}'");
            }

            propertyInfo.SetValue(o, parameters[0].Value, null);

            resetCount++;
        }

        return resetCount;
    }
}

/// <summary>
/// Marks a property as one that ResetPropertiesUsingDefaultAttributes may reset. The AttributeUsage
/// does not set AllowMultiple, so a property carries at most one instance and the reader only needs
/// to check the first.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
public sealed class ResetPropertyUsingDefaultValueAttribute : Attribute
{
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    public static readonly ResetPropertyUsingDefaultValueAttribute Yes = new ResetPropertyUsingDefaultValueAttribute(true);

    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    public static readonly ResetPropertyUsingDefaultValueAttribute No = new ResetPropertyUsingDefaultValueAttribute(false);

    /// <summary>
    /// Default is the same instance as Yes, so an unset or default attribute means the property is
    /// reset.
    /// </summary>
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    public static readonly ResetPropertyUsingDefaultValueAttribute Default = ResetPropertyUsingDefaultValueAttribute.Yes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool _reset;

    public ResetPropertyUsingDefaultValueAttribute(bool reset)
    {
        _reset = reset;
    }

    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
    }

    public bool Reset => _reset;

    /// <summary>
    /// Two attributes are equal when their Reset flags match. A null argument, or an object of
    /// another type, makes the 'as' cast yield null, so the method returns false.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == this)
            return true;

        var attribute = obj as ResetPropertyUsingDefaultValueAttribute;
        return (attribute != null) && attribute.Reset == _reset;
    }

    /// <summary>
    /// The hash code comes from the flag alone, which keeps it consistent with Equals.
    /// </summary>
    public override int GetHashCode() => _reset.GetHashCode();

    /// <summary>
    /// Returns true exactly when Reset is true, because Default equals Yes.
    /// </summary>
    public override bool IsDefaultAttribute() => Equals(Default);
}
}
