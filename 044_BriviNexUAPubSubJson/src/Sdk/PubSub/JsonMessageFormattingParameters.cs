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
    /// Defines the sets of parameters that control how a <see cref="JsonUAMessage"/> is formatted.
    /// </summary>
    [Serializable]
    // ReSharper disable once PartialTypeWithSinglePart
    // ReSharper disable once IdentifierTypo
    [DisplayName("JSON Message Formatting Parameters")]
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class JsonMessageFormattingParameters : Parameters
    {
        /// <summary>
        /// Default value of the <see cref="IndentChars"/> property.
        /// </summary>
        public const string DefaultIndentChars = "  ";

        /// <summary>
        /// Default value of the <see cref="MetaDataMessagePrettificationLevel"/> property.
        /// </summary>
        public const JsonMetaDataMessagePrettificationLevel DefaultMetaDataMessagePrettificationLevel =
            JsonMetaDataMessagePrettificationLevel.MetaData;

        /// <summary>
        /// Default value of the <see cref="NetworkMessagePrettificationLevel"/> property.
        /// </summary>
        public const JsonNetworkMessagePrettificationLevel DefaultNetworkMessagePrettificationLevel =
            JsonNetworkMessagePrettificationLevel.DataSetMessageData;

        /// <summary>
        /// Default value of the <see cref="SpecificationLevel"/> property.
        /// </summary>
        public const JsonMessageSpecificationLevel DefaultSpecificationLevel =
            JsonMessageSpecificationLevel.Version_1_04_10;

        /// <summary>
        /// Constructor.
        /// </summary>
        public JsonMessageFormattingParameters()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="other">Other object to copy the field values from.</param>
        public JsonMessageFormattingParameters([NotNull] JsonMessageFormattingParameters other)
        {
            // The copy is made through the property setters, so IndentChars is null-checked again
            // on the way in.
            Always.RequiresNotNull(other, nameof(other));
            IndentChars = other.IndentChars;
            MetaDataMessagePrettificationLevel = other.MetaDataMessagePrettificationLevel;
            NetworkMessagePrettificationLevel = other.NetworkMessagePrettificationLevel;
            SpecificationLevel = other.SpecificationLevel;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected JsonMessageFormattingParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // These keys must match the names written in GetObjectData exactly, or previously
            // serialized data cannot be read back.
            IndentChars = info.GetStringNotNull("IndentChars");
            MetaDataMessagePrettificationLevel =
                info.GetObject<JsonMetaDataMessagePrettificationLevel>("MetaDataMessagePrettificationLevel");
            NetworkMessagePrettificationLevel =
                info.GetObject<JsonNetworkMessagePrettificationLevel>("NetworkMessagePrettificationLevel");
            SpecificationLevel = info.GetObject<JsonMessageSpecificationLevel>("SpecificationLevel");
        }

        /// <summary>
        /// Gets a parameter object with default values assigned to all the parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static JsonMessageFormattingParameters Default => new JsonMessageFormattingParameters();

        /// <summary>
        /// Value comparison operator.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator ==([CanBeNull] JsonMessageFormattingParameters left,
            [CanBeNull] JsonMessageFormattingParameters right)
        {
            // ReSharper disable once PossibleNullReferenceException
            return Equals(left, right);
        }

        /// <summary>
        /// Value inequality operator.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator !=([CanBeNull] JsonMessageFormattingParameters left,
            [CanBeNull] JsonMessageFormattingParameters right)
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
            return Equals((JsonMessageFormattingParameters)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow. Unchecked makes it wrap instead of throwing
            // OverflowException when the build is checked.
            unchecked
            {
                // Every field mixed into the hash is also compared in Equals, so equal objects
                // always hash equal. A field added here must also be compared there.
                var hashCode = base.GetHashCode();
                // `_indentChars` is never null, because it starts at the default and its setter
                // rejects null. So this call cannot throw.
                hashCode = (hashCode * 397) ^ _indentChars.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)NetworkMessagePrettificationLevel;
                return hashCode;
            }
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            // The copy goes through the copy constructor, so the clone is a new instance.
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
            info.AddValue("IndentChars", IndentChars);
            info.AddValue("MetaDataMessagePrettificationLevel", MetaDataMessagePrettificationLevel);
            info.AddValue("NetworkMessagePrettificationLevel", NetworkMessagePrettificationLevel);
            info.AddValue("SpecificationLevel", SpecificationLevel);
        }

        /// <summary>
        /// Equality comparison of the type-specific fields.
        /// </summary>
        protected bool Equals([NotNull] JsonMessageFormattingParameters other)
        {
            // Only the public Equals calls this, after it has already filtered out null and
            // objects of a different type. `string.Equals` compares ordinally and is
            // case-sensitive.
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other)
                   && string.Equals(_indentChars, other._indentChars)
                   && MetaDataMessagePrettificationLevel == other.MetaDataMessagePrettificationLevel
                   && NetworkMessagePrettificationLevel == other.NetworkMessagePrettificationLevel
                   && SpecificationLevel == other.SpecificationLevel;
        }

        /// <summary>
        /// Deep clone.
        /// </summary>
        [NotNull]
        private JsonMessageFormattingParameters DeepClone()
        {
            // This goes through the copy constructor, so the checks in the property setters apply
            // to the clone as well.
            return new JsonMessageFormattingParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
