using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Defines the sets of parameters that control how a <see cref="JsonUAMessage"/> is parsed.
    /// </summary>
    [Serializable]
    [DisplayName("JSON Message Parsing Parameters")]
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class JsonMessageParsingParameters : Parameters
    {
        /// <summary>
        /// Default value of the <see cref="RecognizedNonReversibleBuiltInTypesMask"/> property.
        /// </summary>
        public const int DefaultRecognizedNonReversibleBuiltInTypesMask = 43909120;

        /// <summary>
        /// Default value of the <see cref="SpecificationLevel"/> property.
        /// </summary>
        public const JsonMessageSpecificationLevel DefaultSpecificationLevel =
            JsonMessageSpecificationLevel.Version_1_04_10;

        /// <summary>
        /// Constructor.
        /// </summary>
        public JsonMessageParsingParameters()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="other">Other object to copy the field values from.</param>
        public JsonMessageParsingParameters([NotNull] JsonMessageParsingParameters other)
        {
            // The copy is made through the property setters. Null is rejected before any field is
            // touched.
            Always.RequiresNotNull(other, nameof(other));
            AutoRecognizeMessageFormat = other.AutoRecognizeMessageFormat;
            RecognizedNonReversibleBuiltInTypesMask = other.RecognizedNonReversibleBuiltInTypesMask;
            RequireDataSetMetadata = other.RequireDataSetMetadata;
            SpecificationLevel = other.SpecificationLevel;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected JsonMessageParsingParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // GetBoolean and GetInt32 throw SerializationException when a key is missing. The keys
            // must therefore stay identical to those written in GetObjectData.
            AutoRecognizeMessageFormat = info.GetBoolean("AutoRecognizeMessageFormat");
            RecognizedNonReversibleBuiltInTypesMask = info.GetInt32("RecognizedNonReversibleBuiltInTypesMask");
            RequireDataSetMetadata = info.GetBoolean("RequireDataSetMetadata");
            SpecificationLevel = info.GetObject<JsonMessageSpecificationLevel>("SpecificationLevel");
        }

        /// <summary>
        /// Gets a parameter object with default values assigned to all the parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static JsonMessageParsingParameters Default => new JsonMessageParsingParameters();

        /// <summary>
        /// Value comparison operator.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator ==([CanBeNull] JsonMessageParsingParameters left,
            [CanBeNull] JsonMessageParsingParameters right)
        {
            // ReSharper disable once PossibleNullReferenceException
            return Equals(left, right);
        }

        /// <summary>
        /// Value inequality operator.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator !=([CanBeNull] JsonMessageParsingParameters left,
            [CanBeNull] JsonMessageParsingParameters right)
        {
            // ReSharper disable once PossibleNullReferenceException
            return !Equals(left, right);
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj"></param>
        public override bool Equals(object obj)
        {
            // The order matters: nulls are rejected first, then same-reference is a shortcut, and
            // the exact runtime type must match. This means a derived instance never equals a base
            // one, and the cast below cannot fail.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((JsonMessageParsingParameters)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow. Unchecked makes it wrap instead of throwing.
            // SpecificationLevel is not mixed in, but every field used here is compared in Equals,
            // so equal objects still hash equal.
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ AutoRecognizeMessageFormat.GetHashCode();
                // The mask is an int, so it is XORed in directly with no GetHashCode call.
                hashCode = (hashCode * 397) ^ RecognizedNonReversibleBuiltInTypesMask;
                hashCode = (hashCode * 397) ^ RequireDataSetMetadata.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Gets data of this object to be serialized.
        /// </summary>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base data is written first. The key names here are the ones the serialization
            // constructor reads.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("AutoRecognizeMessageFormat", AutoRecognizeMessageFormat);
            info.AddValue("RecognizedNonReversibleBuiltInTypesMask", RecognizedNonReversibleBuiltInTypesMask);
            info.AddValue("RequireDataSetMetadata", RequireDataSetMetadata);
            info.AddValue("SpecificationLevel", SpecificationLevel);
        }

        /// <summary>
        /// Equality comparison of the type-specific fields.
        /// </summary>
        protected bool Equals([NotNull] JsonMessageParsingParameters other)
        {
            // Only the public Equals calls this, after it has already filtered out null and
            // objects of a different type.
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other)
                   && AutoRecognizeMessageFormat == other.AutoRecognizeMessageFormat
                   && RecognizedNonReversibleBuiltInTypesMask == other.RecognizedNonReversibleBuiltInTypesMask
                   && RequireDataSetMetadata == other.RequireDataSetMetadata
                   && SpecificationLevel == other.SpecificationLevel;
        }

        /// <summary>
        /// Deep clone.
        /// </summary>
        [NotNull]
        private JsonMessageParsingParameters DeepClone()
        {
            // This goes through the copy constructor, so the clone is a new, independent instance.
            return new JsonMessageParsingParameters(this);
        }
    }
}
