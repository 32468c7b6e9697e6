namespace System.Runtime.CompilerServices;

/// <summary>
/// (This is target for polyfilling. This polyfilled implementation only declares the attribute, and doesn't do anything else.)
/// Specifies nullability information for a type reference.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter
              | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false)]
// ReSharper disable once RedundantNameQualifier
// ReSharper disable once UnusedType.Global
#pragma warning disable CS9113 // Parameter is unread.
#pragma warning disable CA1019 // Define accessors for attribute arguments
internal sealed partial class NullableAttribute: Attribute
{
    /// <summary>
    /// Initializes a NullableAttribute instance with one flag.
    /// </summary>
    /// <param name="a">Nullability flag.</param>
    public NullableAttribute(byte a)
    {
        // A single flag is stored as a one-element array, so both constructors leave the same
        // array shape.
        NullableFlags = [a];
    }

    /// <summary>
    /// Initializes a NullableAttribute instance with an array of flags.
    /// </summary>
    /// <param name="a">Nullability flags.</param>
    public NullableAttribute(byte[] a)
    {
        // The caller's array is stored as given, not copied.
        NullableFlags = a;
    }
}
