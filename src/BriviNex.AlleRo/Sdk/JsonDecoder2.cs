/*
 * Subclasses the SDK JSON decoder to expose its internal stack and variant body readers through
 * the IJsonDecoder2 interface, each member forwarding to reflection-based extension methods.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk
{
    /// <summary>
    /// Implements the JSON decoder interface to read objects from a JSON stream.
    /// </summary>
    internal class JsonDecoder2 : JsonDecoder, IJsonDecoder2
    {
        public JsonDecoder2([NotNull] string json, [NotNull] IServiceMessageContext context) : base(Check.PassThroughNonNull(json, nameof(json)), Check.PassThroughNonNull(context, nameof(context)))
        {
        }

        public JsonDecoder2([CanBeNull] Type systemType, [NotNull] JsonTextReader reader, [NotNull] IServiceMessageContext context) : base(systemType, Check.PassThroughNonNull(reader, nameof(reader)), Check.PassThroughNonNull(context, nameof(context)))
        {
        }

        public Stack<object> Stack
        {
            // Returns the decoder's own stack object rather than a copy, so any change to it
            // alters the decoder's internal state.
            get { return this.GetStack(); }
        }

        public Variant ReadVariantArrayBody(string? fieldName, BuiltInType builtInType)
        {
            // Calls the extension class by name, because written as this.ReadVariantArrayBody the
            // call would bind to this instance method and recurse.
            return JsonDecoderExtension.ReadVariantArrayBody(this, fieldName, builtInType);
        }

        public Variant ReadVariantBody(string? fieldName, BuiltInType builtInType)
        {
            return JsonDecoderExtension.ReadVariantBody(this, fieldName, builtInType);
        }
    }
}
