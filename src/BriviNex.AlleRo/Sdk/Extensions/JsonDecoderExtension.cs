using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Methods that extend the <see cref="JsonDecoder"/> types, prevalently to access non-PUBLIC parts of the type.
    /// </summary>
    internal static class JsonDecoderExtension
    {
        /// <summary>
        /// Define a field info representing the value of the private/protected JsonDecoder.m_stack member.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo StackFieldInfo =
            typeof(JsonDecoder).GetRequiredField("m_stack", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Define a field info representing the value of the private/protected JsonDecoder.m_nestingLevel member.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo NestingLevelFieldInfo =
            typeof(JsonDecoder).GetRequiredField("m_nestingLevel", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Define a field info representing the value of the private/protected JsonDecoder.m_root member.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo RootFieldInfo =
            typeof(JsonDecoder).GetRequiredField("m_root", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Define a method info representing the value of the private/protected JsonDecoder.ReadObject method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadObjectMethodInfo =
            typeof(JsonDecoder).GetRequiredMethod("ReadObject", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Define a method info representing the value of the private/protected JsonDecoder.ReadVariantArrayBody method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadVariantArrayBodyMethodInfo =
            typeof(JsonDecoder).GetRequiredMethod("ReadVariantArrayBody", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Define a method info representing the value of the private/protected JsonDecoder.ReadVariantBody method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadVariantBodyMethodInfo =
            typeof(JsonDecoder).GetRequiredMethod("ReadVariantBody", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Gets the m_stack member.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        [NotNull, ElementsNotNull]
        public static Stack<object> GetStack([NotNull] this JsonDecoder jsonDecoder)
        {
            // The field is looked up once in a static initializer, so a base decoder without
            // m_stack fails when this type is first used, not at this call.
            return (Stack<object>) StackFieldInfo.GetValue(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)))!;
        }

        /// <summary>
        /// Accesses the protected/private JsonDecoder.ReadVariantArrayBody of the .NET SDK.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        /// <param name="fieldName">Name of the field to read.</param>
        /// <param name="builtInType">Built-in type.</param>
        public static Variant ReadVariantArrayBody([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string? fieldName,
            BuiltInType builtInType)
        {
            // The non-public method is invoked through the FoldedInvoke helper; the result is
            // unboxed as a Variant value.
            return (Variant) ReadVariantArrayBodyMethodInfo.FoldedInvoke(jsonDecoder, fieldName, builtInType)!;
        }

        /// <summary>
        /// Accesses the protected/private JsonDecoder.ReadVariantBody of the .NET SDK.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        /// <param name="fieldName">Name of the field to read.</param>
        /// <param name="builtInType">Built-in type.</param>
        public static Variant ReadVariantBody([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string? fieldName,
            BuiltInType builtInType)
        {
            // Same path as the array form, for one scalar body.
            return (Variant) ReadVariantBodyMethodInfo.FoldedInvoke(jsonDecoder, fieldName, builtInType)!;
        }

        /// <summary>
        /// Resets the nesting level, reads a new root object, and resets the stack to contain the root.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        public static void Reset([NotNull] this JsonDecoder jsonDecoder)
        {
            // Nesting goes back to zero first so the next ReadObject starts with a fresh depth
            // count.
            SetNestingLevel(jsonDecoder, 0);
            // Reads the next object from the decoder's current reader position and makes it the
            // root; stops early if reading throws.
            SetRoot(jsonDecoder, ReadObject(jsonDecoder));
            // A new stack replaces the old one, so earlier references from GetStack or the Stack
            // property no longer see decoder state.
            SetStack(jsonDecoder, new Stack<object>());
            // Root is read back after being set, so the stack's only entry is the same dictionary
            // stored in m_root.
            GetStack(jsonDecoder).Push(jsonDecoder.GetRoot());
        }

        /// <summary>
        /// Gets the root value.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        [NotNull, ElementsCanBeNull]
        private static Dictionary<string, object?> GetRoot([NotNull] this JsonDecoder jsonDecoder)
        {
            // Assumes m_root holds a dictionary; if it is null or another type, the cast fails
            // here.
            return (Dictionary<string, object?>) RootFieldInfo.GetValue(jsonDecoder)!;
        }

        /// <summary>
        /// Accesses the protected/private JsonDecoder.ReadObject of the .NET SDK.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        [NotNull, ElementsCanBeNull]
        private static Dictionary<string, object?> ReadObject([NotNull] this JsonDecoder jsonDecoder)
        {
            return (Dictionary<string, object?>) ReadObjectMethodInfo.FoldedInvoke(jsonDecoder)!;
        }

        /// <summary>
        /// Sets value of the nesting level.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        /// <param name="value">Value.</param>
        private static void SetNestingLevel([NotNull] this JsonDecoder jsonDecoder, uint value)
        {
            // The value is boxed as uint; reflection rejects it if the field has another type.
            NestingLevelFieldInfo.SetValue(jsonDecoder, value);
        }

        /// <summary>
        /// Sets the root value.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        /// <param name="value">Value.</param>
        private static void SetRoot([NotNull] this JsonDecoder jsonDecoder, [NotNull, ElementsCanBeNull] Dictionary<string, object?> value)
        {
            // Writes the field directly; no other decoder state is updated, so callers must set
            // the stack to match, as Reset does.
            RootFieldInfo.SetValue(jsonDecoder, value);
        }

        /// <summary>
        /// Sets the m_stack member.
        /// </summary>
        /// <param name="jsonDecoder">JSON decoder.</param>
        /// <param name="value">Value.</param>
        private static void SetStack([NotNull] this JsonDecoder jsonDecoder, [NotNull, ElementsNotNull] Stack<object> value)
        {
            // Replaces the stack wholesale; the old instance is no longer used by the decoder.
            StackFieldInfo.SetValue(jsonDecoder, value);
        }
    }
}
