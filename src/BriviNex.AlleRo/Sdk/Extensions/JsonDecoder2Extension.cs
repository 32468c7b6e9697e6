using System;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Newtonsoft.Json;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using Opc.Ua;
using Opc.Ua2;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Provides access to non-public members of the <see cref="JsonDecoder2"/> class.
    /// </summary>
    internal static class JsonDecoder2Extension
    {
        /// <summary>
        /// A field information for accessing the nesting level.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo NestingLevelFieldInfo =
            typeof(JsonDecoder2).GetRequiredField("m_nestingLevel", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A field information for accessing the reader field.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo ReaderFieldInfo =
            typeof(JsonDecoder2).GetRequiredField("m_reader", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A field information for accessing the root field.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo RootFieldInfo =
            typeof(JsonDecoder2).GetRequiredField("m_root", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A field information for accessing the stack field.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo StackFieldInfo =
            typeof(JsonDecoder2).GetRequiredField("m_stack", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A method information for accessing the <c>ReadArrayField</c> method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadArrayFieldMethodInfo =
            typeof(JsonDecoder2).GetRequiredMethod("ReadArrayField", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A method information for accessing the <c>ReadObject</c> method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadObjectMethodInfo =
            typeof(JsonDecoder2).GetRequiredMethod("ReadObject", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A method information for accessing the <c>ReadVariantArrayBody</c> method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadVariantArrayBodyMethodInfo =
            typeof(JsonDecoder2).GetRequiredMethod("ReadVariantArrayBody", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A method information for accessing the <c>ReadVariantBody</c> method.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo ReadVariantBodyMethodInfo =
            typeof(JsonDecoder2).GetRequiredMethod("ReadVariantBody", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Returns the reader.
        /// </summary>
        [NotNull]
        public static JsonTextReader GetReader([NotNull] this JsonDecoder2 jsonDecoder)
        {
            // The field is read on every call, so the returned reader is whatever the decoder
            // holds at that moment.
            return (JsonTextReader)ReaderFieldInfo.GetValue(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)))!;
        }

        /// <summary>
        /// Returns the stack.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        public static Stack<object?> GetStack([NotNull] this JsonDecoder2 jsonDecoder)
        {
            // The stack is replaced by Reset, so a reference obtained before Reset no longer
            // reflects the decoder's state.
            return (Stack<object?>)StackFieldInfo.GetValue(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)))!;
        }

        /// <summary>
        /// Reads an array field with the specified name.
        /// </summary>
        /// <returns> A value indicating whether an array has been read. </returns>
        public static bool ReadArrayField(
            [NotNull] this JsonDecoder2 jsonDecoder,
            [CanBeNull] string? fieldName,
            [CanBeNull] [ItemCanBeNull] out List<object?>? array)
        {
            // The second slot receives the out argument of the hidden method; reflection writes it
            // back into this array after the call, so it must be read from the array afterwards.
            object?[] parameters = { fieldName, null };
            // The cast assumes the hidden method returns a bool; a different signature fails here
            // at run time.
            bool result = (bool)ReadArrayFieldMethodInfo.FoldedInvoke(jsonDecoder, parameters)!;
            // This can be null when the method reports that no array was read.
            array = (List<object?>?)parameters[1];
            return result;
        }

        /// <summary>
        /// Reads a variant array body.
        /// </summary>
        public static Variant ReadVariantArrayBody([NotNull] this JsonDecoder2 jsonDecoder, [CanBeNull] string? fieldName, BuiltInType builtInType)
        {
            // Arguments are passed positionally and must match the hidden method's parameter order
            // of field name, then built-in type.
            return (Variant)ReadVariantArrayBodyMethodInfo.FoldedInvoke(jsonDecoder, new object?[] { fieldName, builtInType })!;
        }

        /// <summary>
        /// Reads a variant body.
        /// </summary>
        public static Variant ReadVariantBody([NotNull] this JsonDecoder2 jsonDecoder, [CanBeNull] string? fieldName, BuiltInType builtInType)
        {
            // Arguments follow the same positional order as for the array body: field name, then
            // built-in type.
            return (Variant)ReadVariantBodyMethodInfo.FoldedInvoke(jsonDecoder, new object?[] { fieldName, builtInType })!;
        }

        /// <summary>
        /// Resets the stream position to point to the specified JSON content.
        /// </summary>
        /// <remarks>
        /// This is needed in case the application performed some JSON navigation independently
        /// of what the <see cref="JsonDecoder2"/> performs internally.
        /// </remarks>
        public static void Reset([NotNull] this JsonDecoder2 jsonDecoder)
        {
            // The order matters: the nesting level is cleared first, then a new root object is
            // read from the reader's current position, and only then is a fresh stack created
            // holding that root, so later reads start at depth zero on the new content.
            jsonDecoder.SetNestingLevel(0);
            // ReadObject consumes tokens from the underlying reader, so the new root is whatever
            // JSON object the reader is positioned at now, not the one the decoder originally
            // started on.
            jsonDecoder.SetRoot(jsonDecoder.ReadObject());
            jsonDecoder.SetStack(new Stack<object?>());
            // The root is read back through the field rather than reused from the previous line,
            // so the stack holds exactly the object the decoder now stores as its root.
            jsonDecoder.GetStack().Push(jsonDecoder.GetRoot());
        }

        [ElementsCanBeNull]
        [NotNull]
        private static Dictionary<string, object?> GetRoot([NotNull] this JsonDecoder2 jsonDecoder)
        {
            return (Dictionary<string, object?>)RootFieldInfo.GetValue(jsonDecoder)!;
        }

        [ElementsCanBeNull]
        [NotNull]
        private static Dictionary<string, object?> ReadObject([NotNull] this JsonDecoder2 jsonDecoder)
        {
            // The hidden method takes no arguments, hence the empty argument array.
            return (Dictionary<string, object?>)ReadObjectMethodInfo.FoldedInvoke(jsonDecoder, Array.Empty<object?>())!;
        }

        private static void SetNestingLevel([NotNull] this JsonDecoder2 jsonDecoder, uint value)
        {
            // The value is boxed as uint, which must match the field's type or SetValue throws.
            NestingLevelFieldInfo.SetValue(jsonDecoder, value);
        }

        private static void SetRoot(
            [NotNull] this JsonDecoder2 jsonDecoder,
            [ElementsCanBeNull] [NotNull] Dictionary<string, object?> value)
        {
            RootFieldInfo.SetValue(jsonDecoder, value);
        }

        private static void SetStack(
            [NotNull] this JsonDecoder2 jsonDecoder,
            [ItemNotNull] [NotNull] Stack<object?> value)
        {
            StackFieldInfo.SetValue(jsonDecoder, value);
        }
    }
}
