namespace System.Runtime.CompilerServices;

/// <summary>
/// (This is target for polyfilling. This polyfilled implementation only declares the attribute, and doesn't do anything else.)
/// Sets the default nullability context for public API elements inside a boundary defined by the attribute.
/// </summary>
// ReSharper disable once RedundantNameQualifier
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate,
    AllowMultiple = false,
    Inherited = false)]
// ReSharper disable once UnusedType.Global
#pragma warning disable CS9113 // Parameter is unread.
#pragma warning disable CA1019 // Define accessors for attribute arguments
internal sealed partial class NullableContextAttribute: Attribute
{
    /// <summary>
    /// Initializes a NullableContextAttribute instance with a flag.
    /// </summary>
    /// <param name="a">Nullability flag.</param>
    public NullableContextAttribute(byte a)
    {
        // The flag is stored as given; this constructor does no checking of its value.
        Flag = a;
    }
}
