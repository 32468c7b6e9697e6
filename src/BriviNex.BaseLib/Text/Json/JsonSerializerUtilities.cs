using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Text.Json
{
    // ncrunch: rdi off

    /// <summary>
    /// Easy-to-use JSON serializer and deserializer (extension methods for <see cref="JsonSerializer"/>).
    /// </summary>
    /// <design>
    /// This is a static class for purely design reasons - simpler look of the library navigation tree in Visual Studio 
    /// (and the way we would like users to access JSON serialization features).
    /// </design>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class JsonSerializerUtilities
    {
        /// <summary>
        /// Deserializes the specified JSON string to an object of the specified type, and returns an exception that occurred, if any.
        /// </summary>
        /// <param name="json">
        /// JSON string to deserialize; not <b>null</b>.
        /// </param>
        /// <param name="options">
        /// Options (or <b>null</b>).
        /// </param>
        /// <param name="result">
        /// On return, object resulting from the deserialization if successful; otherwise <b>null</b>.
        /// </param>
        /// <typeparam name="TValue">
        /// Type of object resulting from the deserialization.
        /// </typeparam>
        /// <returns>
        /// <see cref="Exception"/> on failure; otherwise <b>null</b>.
        /// </returns>
        [CanBeNull]
        public static Exception TryDeserialize<TValue>([NotNull] string json, [CanBeNull] JsonSerializerOptions options, [CanBeNull] out TValue result)
        {
            // Only a null json throws, as ArgumentNullException. Every failure inside the
            // deserializer is returned instead.
            Always.RequiresNotNull(json, nameof(json));
            // Result is set before the try block, so it holds the default value whenever an
            // exception is returned.
            result = default(TValue);
            try
            {
                // A JSON "null" literal deserializes successfully to null or default. A null
                // result with a null return therefore still means success.
                result = JsonSerializer.Deserialize<TValue>(json, options);
            }
            catch (Exception e)
            {
                // Every exception type is caught and returned, including ones unrelated to the
                // JSON content.
                return e;
            }
            return null;
        }

        /// <summary>
        /// Deserializes the specified JSON stream that is encoded in UTF-8 to an object of the specified type, and returns an exception that occurred, if any.
        /// </summary>
        /// <param name="utf8JsonStream">
        /// JSON stream in UTF-8 encoding to deserialize; not <b>null</b>.
        /// </param>
        /// <param name="result">
        /// On return, object resulting from the deserialization if successful; otherwise <b>null</b>.
        /// </param>
        /// <typeparam name="TValue">
        /// Type of object resulting from the deserialization.
        /// </typeparam>
        /// <returns>
        /// <see cref="Exception"/> on failure; otherwise <b>null</b>.
        /// </returns>
        [CanBeNull]
        public static Exception TryDeserialize<TValue>([NotNull] this Stream utf8JsonStream, [CanBeNull] out TValue result)
        {
            // The stream overload takes no options, so the serializer defaults are used. The
            // stream is read but not closed.
            Always.RequiresNotNull(utf8JsonStream, nameof(utf8JsonStream));
            result = default(TValue);
            try
            {
                // The stream position moves during reading. After a failure, the stream is left
                // partly consumed.
                result = JsonSerializer.Deserialize<TValue>(utf8JsonStream);
            }
            catch (Exception e)
            {
                return e;
            }
            return null;
        }

        /// <summary>
        /// Deserializes the specified JSON string to an object of the specified type, and returns an exception that occurred, if any.
        /// </summary>
        /// <param name="json">
        /// JSON string to deserialize; not <b>null</b>.
        /// </param>
        /// <param name="result">
        /// On return, object resulting from the deserialization if successful; otherwise <b>null</b>.
        /// </param>
        /// <typeparam name="TValue">
        /// Type of object resulting from the deserialization.
        /// </typeparam>
        /// <returns>
        /// <see cref="Exception"/> on failure; otherwise <b>null</b>.
        /// </returns>
        [CanBeNull]
        public static Exception TryDeserialize<TValue>([NotNull] string json, [CanBeNull] out TValue result)
        {
            Always.RequiresNotNull(json, nameof(json));
            // Passing null options means the serializer defaults are used.
            return TryDeserialize(json, null, out result);
        }

        /// <summary>
        /// Serializes the provided object into a stream encoded in UTF-8, and returns an exception that occurred, if any.
        /// </summary>
        /// <param name="utf8JsonStream">
        /// Stream to which to serialize; not <b>null</b>.
        /// </param>
        /// <param name="value">
        /// Object to serialize.
        /// </param>
        /// <param name="options">
        /// Options (or <b>null</b>).
        /// </param>
        /// <returns>
        /// <see cref="Exception"/> on failure; otherwise <b>null</b>.
        /// </returns>
        [CanBeNull]
        public static Exception TrySerialize<TValue>([NotNull] this Stream utf8JsonStream, [CanBeNull] TValue value, [CanBeNull] JsonSerializerOptions options)
        {
            // The stream is written but not closed or flushed here. A failure may leave partial
            // output in it.
            Always.RequiresNotNull(utf8JsonStream, nameof(utf8JsonStream));
            try
            {
                // A null value is serialized as the JSON literal null and does not count as a
                // failure.
                JsonSerializer.Serialize(utf8JsonStream, value, options);
            }
            catch (Exception e)
            {
                return e;
            }
            return null;
        }
    }

    // ncrunch: rdi default
}
