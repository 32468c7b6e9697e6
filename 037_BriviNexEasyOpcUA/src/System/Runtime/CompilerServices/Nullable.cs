namespace System.Runtime.CompilerServices;

#pragma warning disable 419

/// <summary>Indicates that the compiler will validate the nullability of the filed it is applied to.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
internal sealed partial class NullableAttribute : Attribute
{
    /// <summary>
    /// A single flag is stored as a one-element array, so readers always get an array.
    /// </summary>
    public NullableAttribute(byte value)
    {
        NullableFlags = new byte[] { value };
    }
    /// <summary>
    /// Stores the caller's array as is, not a copy.
    /// </summary>
    public NullableAttribute(byte[] value)
    {
        NullableFlags = value;
    }
}

/// <summary>Indicates that the compiler will validate the nullability of the member it is applied to if not already specified by NullableAttribute.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
internal sealed partial class NullableContextAttribute : Attribute
{
    public NullableContextAttribute(byte value)
    {
        // This flag is the default nullability for members that have no NullableAttribute of their
        // own.
        Flag = value;
    }
}
