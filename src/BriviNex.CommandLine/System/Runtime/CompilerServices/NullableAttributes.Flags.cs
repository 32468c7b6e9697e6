namespace System.Runtime.CompilerServices;

// The flag fields of the polyfilled nullable attributes; their constructors set them.

internal sealed partial class NullableAttribute
{
    /// <summary>
    /// Nullability flags.
    /// </summary>
    public readonly byte[] NullableFlags;
}

internal sealed partial class NullableContextAttribute
{
    /// <summary>
    /// Nullability flag.
    /// </summary>
    public readonly byte Flag;
}
