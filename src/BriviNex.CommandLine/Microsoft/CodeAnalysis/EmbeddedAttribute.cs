using System;

namespace Microsoft.CodeAnalysis;

/// <summary>
/// Used to mark a type as embedded.
/// (This is target for polyfilling. This polyfilled implementation only declares the attribute, and doesn't do anything else.)
/// </summary>
/// <remarks>
/// This attribute indicates that a type is embedded and not part of the regular surface API for a compiled assembly.
/// Compilers must generate this attribute on types they synthesize and embed in assemblies; hand-written types marked
/// with this attribute are not guaranteed to have any specific behavior by the compiler.
/// </remarks>
internal sealed class EmbeddedAttribute: Attribute
{
}
