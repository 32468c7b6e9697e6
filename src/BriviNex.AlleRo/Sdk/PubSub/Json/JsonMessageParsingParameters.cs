using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Json;

// ReSharper disable InvalidValue
#pragma warning disable SA1204 // Static elements after instance elements

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Parameters of operations that parse JSON messages.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    [Serializable]
    [DesignableAttribute(false)]
    [DisplayName("JSON Message Parsing Parameters")]
    public class JsonMessageParsingParameters : Parameters
    {
        /// <summary>
        /// The default value of the <see cref="SpecificationLevel"/> property,
        /// which is <see cref="JsonMessageSpecificationLevel.Version_1_05_04"/>.
        /// </summary>
        public const JsonMessageSpecificationLevel DefaultSpecificationLevel = JsonMessageSpecificationLevel.Version_1_05_04;

        /// <summary>
        /// The default list holds 25 built-in types; each instance gets its own list through the
        /// field initializer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private List<BuiltInType> _recognizedNonReversibleBuiltInTypeList = new()
        {
            BuiltInType.Boolean,
            BuiltInType.DateTime,
            BuiltInType.Int32,
            BuiltInType.UInt32,
            BuiltInType.Int16,
            BuiltInType.UInt16,
            BuiltInType.SByte,
            BuiltInType.Byte,
            BuiltInType.Int64,
            BuiltInType.UInt64,
            BuiltInType.Double,
            BuiltInType.Float,
            BuiltInType.ByteString,
            BuiltInType.Guid,
            BuiltInType.XmlElement,
            BuiltInType.String,
            BuiltInType.DiagnosticInfo,
            BuiltInType.ExpandedNodeId,
            BuiltInType.NodeId,
            BuiltInType.LocalizedText,
            BuiltInType.QualifiedName,
            BuiltInType.StatusCode,
            BuiltInType.Variant,
            BuiltInType.DataValue,
            BuiltInType.ExtensionObject,
        };

        /// <summary>
        /// Holds the same 25 types as the non-reversible list, but it is a separate list so the two
        /// can be changed independently.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private List<BuiltInType> _recognizedReversibleOrOptimizedBuiltInTypeList = new()
        {
            BuiltInType.Boolean,
            BuiltInType.DateTime,
            BuiltInType.Int32,
            BuiltInType.UInt32,
            BuiltInType.Int16,
            BuiltInType.UInt16,
            BuiltInType.SByte,
            BuiltInType.Byte,
            BuiltInType.Int64,
            BuiltInType.UInt64,
            BuiltInType.Double,
            BuiltInType.Float,
            BuiltInType.ByteString,
            BuiltInType.Guid,
            BuiltInType.XmlElement,
            BuiltInType.String,
            BuiltInType.DiagnosticInfo,
            BuiltInType.ExpandedNodeId,
            BuiltInType.NodeId,
            BuiltInType.LocalizedText,
            BuiltInType.QualifiedName,
            BuiltInType.StatusCode,
            BuiltInType.Variant,
            BuiltInType.DataValue,
            BuiltInType.ExtensionObject,
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessageParsingParameters"/> class
        /// using default values.
        /// </summary>
        public JsonMessageParsingParameters()
        {
        }

        /// <summary>
        /// Both type lists are copied into new lists so the copy and the original never share a
        /// list; base class state is copied by the base constructor.
        /// </summary>
        public JsonMessageParsingParameters([NotNull] JsonMessageParsingParameters other)
            : base(other.PassThroughNonNull(nameof(other)))
        {
            // Copies every value declared in this class, and the key names match GetObjectData.
            other.RequiresNotNull(nameof(other));
            AutoRecognizeMessageFormat = other.AutoRecognizeMessageFormat;
            RecognizedNonReversibleBuiltInTypeList =
                new List<BuiltInType>(other.RecognizedNonReversibleBuiltInTypeList);
            RecognizedReversibleOrOptimizedBuiltInTypeList =
                new List<BuiltInType>(other.RecognizedReversibleOrOptimizedBuiltInTypeList);
            RequireDataSetMetadata = other.RequireDataSetMetadata;
            SpecificationLevel = other.SpecificationLevel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessageParsingParameters"/> class
        /// from the serialization information.
        /// </summary>
        /// <param name="info">The serialization information to initialize this instance from.</param>
        /// <param name="context">Context for the serialization.</param>
        protected JsonMessageParsingParameters(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The lists are deserialized as whole objects and must be present and non-null, or
            // deserialization fails.
            AutoRecognizeMessageFormat = info.GetBoolean("AutoRecognizeMessageFormat");
            RecognizedNonReversibleBuiltInTypeList =
                info.GetObjectNotNull<List<BuiltInType>>("RecognizedNonReversibleBuiltInTypeList");
            RecognizedReversibleOrOptimizedBuiltInTypeList =
                info.GetObjectNotNull<List<BuiltInType>>("RecognizedReversibleOrOptimizedBuiltInTypeList");
            RequireDataSetMetadata = info.GetBoolean("RequireDataSetMetadata");
            SpecificationLevel = info.GetObject<JsonMessageSpecificationLevel>("SpecificationLevel");
        }

        /// <summary>
        /// Gets the default parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static JsonMessageParsingParameters Default
        {
            // A new instance on every read, so the caller may change the result freely.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new();
        }

        /// <summary>
        /// Determines whether the specified instances are considered equal.
        /// (For classification of the operator, see https://learn.microsoft.com/en-us/dotnet/csharp/language-reference/operators/equality-operators.)
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// <b>true</b> if <c>left</c> is considered equal to <c>right</c>; <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] JsonMessageParsingParameters? left, [CanBeNull] JsonMessageParsingParameters? right)
        {
            // Two nulls compare equal and one null compares unequal; otherwise the call goes to
            // the Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instances are not considered equal.
        /// (For classification of the operator, see https://learn.microsoft.com/en-us/dotnet/csharp/language-reference/operators/equality-operators.)
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// <b>false</b> if <c>left</c> is considered equal to <c>right</c>; <b>true</b> otherwise.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] JsonMessageParsingParameters? left, [CanBeNull] JsonMessageParsingParameters? right)
        {
            // Negation of the same static call, so == and != always agree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the message format will be automatically recognized when possible.
        ///
        /// When the <see cref="AutoRecognizeMessageFormat"/> is <b>true</b> and a user code
        /// requests the <c>NetworkMessage</c> to be parsed using the <see cref="JsonMessageFormatType.Standard"/>,
        /// but the message is in actual fact in the non-standard "UA format", then the message gets correctly parsed as "UA format" instead of altogether failing.
        /// This only applies to <see cref="JsonNetworkMessage"/> (not to <see cref="JsonPubSubConnectionMessage"/> etc.)
        /// and is implemented in <c>NetworkMessage.TryParse<JsonNetworkMessage>()</c>.
        /// You can disable this behavior by setting this property to <b>false</b>.
        /// </summary>
        // ReSharper disable once InvalidValue
        [DefaultValue(true)]
        [Description("Determines whether the message format will be automatically recognized when possible.")]
        [DisplayName("Auto-Recognize Message Format")]
        [PropertyBehavior(true)]
        public bool AutoRecognizeMessageFormat { get; set; } = true;

        /// <summary>
        /// Gets or sets the built-in types that be will recognized when parsing the non-reversible JSON encoding.
        /// </summary>
        /// <value>The built-in types that be will recognized when parsing the non-reversible JSON encoding.</value>
        /// <remarks>
        /// The default value of this property includes all types as defined in OPC UA Part 1.v1.04.
        /// </remarks>
        /// <exception cref="ArgumentNullException">The value is assigned a <b>null</b> reference.</exception>
        [Description("The built-in types that be will recognized when parsing the non-reversible JSON encoding.")]
        [DisplayName("Recognized Non-Reversible Built-In Type List")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public List<BuiltInType> RecognizedNonReversibleBuiltInTypeList
        {
            // The live list is returned, so a caller who adds or removes items changes this
            // instance, its equality and its serialized form.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _recognizedNonReversibleBuiltInTypeList;

            // The list given is stored, not copied; only null is rejected, and an empty list is
            // accepted.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _recognizedNonReversibleBuiltInTypeList = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets or sets the built-in types that be will recognized when parsing the reversible or optimized JSON encoding.
        /// </summary>
        /// <value>The built-in types that be will recognized when parsing the reversible or optimized JSON encoding.</value>
        /// <remarks>
        /// The default value of this property includes all types as defined in OPC UA Part 1.v1.04.
        /// </remarks>
        /// <exception cref="ArgumentNullException">The value is assigned a <b>null</b> reference.</exception>
        [Description("The built-in types that be will recognized when parsing the reversible or optimized JSON encoding.")]
        [DisplayName("Recognized Reversible Or Optimized Built-In Type List")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public List<BuiltInType> RecognizedReversibleOrOptimizedBuiltInTypeList
        {
            // The live list is returned, and changes to it change this instance.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _recognizedReversibleOrOptimizedBuiltInTypeList;

            // Stored without copying, so the caller keeps a shared reference; only null is
            // rejected.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _recognizedReversibleOrOptimizedBuiltInTypeList = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Determines whether data set metadata will always be required for parsing.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether data set metadata will always be required for parsing.")]
        [DisplayName("Require Data Set Metadata")]
        [PropertyBehavior(true)]
        public bool RequireDataSetMetadata { get; set; }

        /// <summary>
        /// Gets or sets a value indicating which specification level to use for formatting.
        /// </summary>
        /// <value>A value indicating which specification level to use for formatting.</value>
        /// <remarks>
        /// The default value of this property is <see cref="JsonMessageSpecificationLevel.Version_1_05_04"/>
        /// i.e. it is the same as <see cref="DefaultSpecificationLevel"/>.
        /// </remarks>
        [DefaultValue(DefaultSpecificationLevel)]
        [Description("Gets or sets a value indicating which specification level to use for formatting.")]
        [DisplayName("Specification Level")]
        [PropertyBehavior(true)]
        public JsonMessageSpecificationLevel SpecificationLevel { get; set; } = DefaultSpecificationLevel;

        /// <summary>
        /// (Overrides <see cref="Object.Equals(Object)"/>.)
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Strict type equality, so an instance of a derived type never equals an instance of
            // this type.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((JsonMessageParsingParameters) obj);
        }

        /// <summary>
        /// (Overrides <see cref="Object.GetHashCode"/>.)
        /// </summary>
        public override int GetHashCode()
        {
            // Only the two booleans go into the hash, while Equals also compares the lists and the
            // specification level; that is consistent with Equals but collides often.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var hashCode = base.GetHashCode();
                // Because the hash reads settable properties, changing them changes the hash of an
                // instance already stored in a hashed collection.
                hashCode = (hashCode * 397) ^ AutoRecognizeMessageFormat.GetHashCode();
                hashCode = (hashCode * 397) ^ RequireDataSetMetadata.GetHashCode();
                return hashCode;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="Object"/> that contains a deep copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Deep for the lists, because the copy constructor creates new ones.
            return DeepClone();
        }

        /// <summary>
        /// (Implements <see cref="ISerializable.GetObjectData"/>.)
        /// </summary>
        /// <param name="info">The serialization information into which to serialize this instance.</param>
        /// <param name="context">Context for the serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Write order does not matter for SerializationInfo, but each key name must match the
            // one read by the constructor.
            info.RequiresNotNull(nameof(info));

            // Base
            base.GetObjectData(info, context);

            // This class
            info.AddValue("AutoRecognizeMessageFormat", AutoRecognizeMessageFormat);
            // The list object itself is stored, so it is captured as it is at serialization time.
            info.AddValue("RecognizedNonReversibleBuiltInTypeList", RecognizedNonReversibleBuiltInTypeList);
            info.AddValue("RecognizedReversibleOrOptimizedBuiltInTypeList", RecognizedReversibleOrOptimizedBuiltInTypeList);
            info.AddValue("RequireDataSetMetadata", RequireDataSetMetadata);
            info.AddValue("SpecificationLevel", SpecificationLevel);
        }

        /// <summary>
        /// Indicates whether this instance is equal to another <see cref="JsonMessageParsingParameters"/> instance.
        /// </summary>
        /// <param name="other">The instance to compare this instance to.</param>
        /// <returns>
        /// <b>true</b> if the parameters are equal; <b>false</b> otherwise.
        /// </returns>
        protected bool Equals([NotNull] JsonMessageParsingParameters other)
        {
            // The lists are compared in order with SequenceEqual, so the same types in a different
            // order make the instances unequal.
            other.RequiresNotNull(nameof(other));
            return
                base.Equals(other) &&
                AutoRecognizeMessageFormat == other.AutoRecognizeMessageFormat &&
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                RecognizedNonReversibleBuiltInTypeList.SequenceEqual(other.RecognizedNonReversibleBuiltInTypeList) &&
                RecognizedReversibleOrOptimizedBuiltInTypeList.SequenceEqual(other.RecognizedReversibleOrOptimizedBuiltInTypeList) &&
                RequireDataSetMetadata == other.RequireDataSetMetadata &&
                SpecificationLevel == other.SpecificationLevel;
        }

        #region Private members

        /// <summary>
        /// The copy goes through the copy constructor, which allocates new lists.
        /// </summary>
        [NotNull]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private JsonMessageParsingParameters DeepClone()
        {
            return new JsonMessageParsingParameters(this);
        }

        #endregion

        #region Private members - Object invariant

        /// <summary>
        /// Invoked only by contract checking tools; the null check in each setter keeps it true.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            // ReSharper disable UnusedExpressionStatement
            Contract.Invariant(_recognizedNonReversibleBuiltInTypeList != null, "_recognizedNonReversibleBuiltInTypeList != null");
            // This holds even after deserialization, because GetObjectNotNull rejects a null list.
            Contract.Invariant(_recognizedReversibleOrOptimizedBuiltInTypeList != null, "_recognizedReversibleOrOptimizedBuiltInTypeList != null");
            // ReSharper restore UnusedExpressionStatement
            // ReSharper restore InvocationIsSkipped
        }

        #endregion
    }
}
