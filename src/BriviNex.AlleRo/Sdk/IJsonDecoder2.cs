using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// Provides methods for reading various types from a JSON stream.
/// </summary>
internal interface IJsonDecoder2 : IJsonDecoder
{
    /// <summary>
    /// Gets the JSON decoder stack.
    /// </summary>
    [NotNull][ElementsNotNull]
    Stack<object> Stack { get; }

    /// <summary>
    /// Reads an array of built-in typed objects from the stream.
    /// </summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="builtInType">The type of the built in.</param>
    /// <returns>An instance of the <see cref="Variant"/> structure that contains the unmarshalled array.</returns>
    Variant ReadVariantArrayBody([CanBeNull] string fieldName, BuiltInType builtInType);

    /// <summary>
    /// Reads a <see cref="Variant"/> body from the stream.
    /// </summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="builtInType">The type of the built in.</param>
    /// <returns>An instance of the <see cref="Variant"/> structure that contains the unmarshalled value.</returns>
    Variant ReadVariantBody([CanBeNull] string fieldName, BuiltInType builtInType);
}
