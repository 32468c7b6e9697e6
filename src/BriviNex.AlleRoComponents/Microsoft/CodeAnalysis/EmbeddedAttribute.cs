namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// <para>For internal use. Allows compilation of the feature, that utilises attribute compatible with .NET 2.0 while targeting earlier frameworks.</para>
    /// <para>Do not remove the attribute. Do not rename the attribute. The compiler looks for this exact name.</para>
    /// </summary>
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}
