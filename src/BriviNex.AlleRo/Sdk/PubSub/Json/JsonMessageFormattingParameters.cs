using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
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
    /// Parameters of operations that format JSON messages.
    /// </summary>
    /// <implements cref="ICloneable"/>
    /// <implements cref="ISerializable"/>
    [ComVisible(false)]
    [Serializable]
    [DisplayName("JSON Message Formatting Parameters")]
    public class JsonMessageFormattingParameters : Parameters
    {
        /// <summary>
        /// The default value of the <see cref="IndentChars"/> property, which is two space characters.
        /// </summary>
        public const string DefaultIndentChars = "  ";

        /// <summary>
        /// The default value of the <see cref="NetworkMessagePrettificationLevel"/> property,
        /// which is <see cref="JsonNetworkMessagePrettificationLevel.DataSetMessageData"/>.
        /// </summary>
        public const JsonNetworkMessagePrettificationLevel DefaultNetworkMessagePrettificationLevel =
            JsonNetworkMessagePrettificationLevel.DataSetMessageData;

        /// <summary>
        /// The default value of the <see cref="MetaDataMessagePrettificationLevel"/> property,
        /// which is <see cref="JsonMetaDataMessagePrettificationLevel.MetaData"/>.
        /// </summary>
        public const JsonMetaDataMessagePrettificationLevel DefaultMetaDataMessagePrettificationLevel =
            JsonMetaDataMessagePrettificationLevel.MetaData;

        /// <summary>
        /// The default value of the <see cref="SpecificationLevel"/> property,
        /// which is <see cref="JsonMessageSpecificationLevel.Version_1_05_04"/>.
        /// </summary>
        public const JsonMessageSpecificationLevel DefaultSpecificationLevel = JsonMessageSpecificationLevel.Version_1_05_04;

        /// <summary>
        /// Backing field for IndentChars; the setter rejects null, so the object invariant below
        /// holds once construction is done.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _indentChars = DefaultIndentChars;

        /// <summary>
        /// (Overrides <see cref="Object.Equals(Object)"/>.)
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Equality is strict on type, so a derived instance is never equal to a base instance
            // that has the same values.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((JsonMessageFormattingParameters) obj);
        }

        /// <summary>
        /// (Overrides <see cref="Object.GetHashCode"/>.)
        /// </summary>
        public override int GetHashCode()
        {
            // Only indent characters and network prettification level go into the hash, while
            // Equals compares more; equal instances still hash alike, and instances differing only
            // in the other levels collide.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var hashCode = base.GetHashCode();
                // Ordinal string hash, which agrees with the ordinal string.Equals used in Equals.
                hashCode = (hashCode * 397) ^ _indentChars.GetHashCode();
                // Because the hash reads mutable properties, changing them while the instance is a
                // dictionary key or set member loses it.
                hashCode = (hashCode * 397) ^ NetworkMessagePrettificationLevel.GetHashCode();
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
            // Clone goes through the copy constructor, so it returns a new instance with the
            // values of this one.
            return DeepClone();
        }

        /// <summary>
        /// (Implements <see cref="ISerializable.GetObjectData"/>.)
        /// </summary>
        /// <param name="info">The serialization information into which to serialize this instance.</param>
        /// <param name="context">Context for the serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base values are written first; the key names here must match those read by the
            // serialization constructor.
            info.RequiresNotNull(nameof(info));

            // Base
            base.GetObjectData(info, context);

            // This class
            info.AddValue("IndentChars", IndentChars);
            // Enum values are stored boxed and read back with GetObject under the same key.
            info.AddValue("MetaDataMessagePrettificationLevel", MetaDataMessagePrettificationLevel);
            info.AddValue("NetworkMessagePrettificationLevel", NetworkMessagePrettificationLevel);
            info.AddValue("SpecificationLevel", SpecificationLevel);
        }

        /// <summary>
        /// Indicates whether this instance is equal to another <see cref="JsonMessageFormattingParameters"/> instance.
        /// </summary>
        /// <param name="other">The instance to compare this instance to.</param>
        /// <returns>
        /// <b>true</b> if the parameters are equal; <b>false</b> otherwise.
        /// </returns>
        protected bool Equals([NotNull] JsonMessageFormattingParameters other)
        {
            // Reached from Equals(object) only after the exact type check, so the cast there
            // cannot fail.
            other.RequiresNotNull(nameof(other));
            return
                base.Equals(other) &&
                string.Equals(_indentChars, other._indentChars) &&
                (MetaDataMessagePrettificationLevel == other.MetaDataMessagePrettificationLevel) &&
                (NetworkMessagePrettificationLevel == other.NetworkMessagePrettificationLevel) &&
                (SpecificationLevel == other.SpecificationLevel);
        }

        #region Internal members

        /// <summary>
        /// Always true; the property has no setter and is neither serialized nor compared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool CheckDataAgainstMetaData => true;

        #endregion

        #region Private members

        /// <summary>
        /// Copies every value declared in this class; base class state is copied because the copy
        /// constructor passes other to the base.
        /// </summary>
        [NotNull]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private JsonMessageFormattingParameters DeepClone()
        {
            return new JsonMessageFormattingParameters(this);
        }

        #endregion

        #region Private members - Object invariant

        /// <summary>
        /// Invoked only by contract checking tools; it asserts the NotNull rule of IndentChars.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            // ReSharper disable UnusedExpressionStatement
            Contract.Invariant(_indentChars != null, "_indentChars != null");
            // ReSharper restore UnusedExpressionStatement
            // ReSharper restore InvocationIsSkipped
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessageFormattingParameters"/> class
        /// using default values.
        /// </summary>
        public JsonMessageFormattingParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessageFormattingParameters"/> class
        /// from another instance.
        /// </summary>
        /// <param name="other">The instance to initialize this instance from.</param>
        public JsonMessageFormattingParameters([NotNull] JsonMessageFormattingParameters other)
            : base(other.PassThroughNonNull(nameof(other)))
        {
            // Assigning IndentChars goes through its setter and so repeats the null check; other
            // is already non-null at that point.
            other.RequiresNotNull(nameof(other));

            IndentChars = other.IndentChars;
            MetaDataMessagePrettificationLevel = other.MetaDataMessagePrettificationLevel;
            NetworkMessagePrettificationLevel = other.NetworkMessagePrettificationLevel;
            SpecificationLevel = other.SpecificationLevel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessageFormattingParameters"/> class
        /// from the serialization information.
        /// </summary>
        /// <param name="info">The serialization information to initialize this instance from.</param>
        /// <param name="context">Context for the serialization.</param>
        protected JsonMessageFormattingParameters(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Throws if the stored indent string is missing or null, rather than leaving the field
            // null.
            IndentChars = info.GetStringNotNull("IndentChars");
            MetaDataMessagePrettificationLevel =
                info.GetObject<JsonMetaDataMessagePrettificationLevel>("MetaDataMessagePrettificationLevel");
            NetworkMessagePrettificationLevel =
                info.GetObject<JsonNetworkMessagePrettificationLevel>("NetworkMessagePrettificationLevel");
            SpecificationLevel = info.GetObject<JsonMessageSpecificationLevel>("SpecificationLevel");
        }

        /// <summary>
        /// Gets the default parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static JsonMessageFormattingParameters Default
        {
            // Each read returns a new instance, so changing the result never alters later
            // defaults.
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
            [CanBeNull] JsonMessageFormattingParameters? left, [CanBeNull] JsonMessageFormattingParameters? right)
        {
            // Calls object.Equals(object, object), which returns true for two nulls, false for one
            // null, and otherwise the override above.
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
            [CanBeNull] JsonMessageFormattingParameters? left, [CanBeNull] JsonMessageFormattingParameters? right)
        {
            // Negation of the same static call, so == and != always agree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the character string to use when indenting.
        /// </summary>
        /// <value>The character string to use when indenting.</value>
        /// <exception cref="ArgumentNullException">The value is assigned a <b>null</b> reference.</exception>
        /// <remarks>
        /// The default value of this property is two space characters (i.e. <c>"  "</c>).
        /// </remarks>
        [DefaultValue(DefaultIndentChars)]
        [Description("Gets or sets the character string to use when indenting.")]
        [DisplayName("Indent Characters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string IndentChars
        {
            // Never returns null, because both the initializer and the setter prevent it.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _indentChars;

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // An empty string is accepted and means no indentation; only null is rejected.
                value.RequiresNotNull(nameof(value));
                _indentChars = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how to prettify the metadata messages.
        /// </summary>
        /// <value>A value indicating how to prettify the metadata messages.</value>
        /// <remarks>
        /// The default value of this property is <see cref="JsonMetaDataMessagePrettificationLevel.MetaData"/>
        /// i.e. it is the same as <see cref="DefaultMetaDataMessagePrettificationLevel"/>.
        /// </remarks>
        [DefaultValue(DefaultMetaDataMessagePrettificationLevel)]
        [Description("Gets or sets a value indicating how to prettify the metadata messages.")]
        [DisplayName("MetaData Message Prettification Level")]
        [PropertyBehavior(true)]
        public JsonMetaDataMessagePrettificationLevel MetaDataMessagePrettificationLevel { get; set; } =
            DefaultMetaDataMessagePrettificationLevel;

        /// <summary>
        /// Gets or sets a value indicating how to prettify the network messages.
        /// </summary>
        /// <value>A value indicating how to prettify the network messages.</value>
        /// <remarks>
        /// The default value of this property is <see cref="JsonNetworkMessagePrettificationLevel.DataSetMessageData"/>
        /// i.e. it is the same as <see cref="DefaultNetworkMessagePrettificationLevel"/>.
        /// </remarks>
        [DefaultValue(DefaultNetworkMessagePrettificationLevel)]
        [Description("Gets or sets a value indicating how to prettify the network messages.")]
        [DisplayName("Network Message Prettification Level")]
        [PropertyBehavior(true)]
        public JsonNetworkMessagePrettificationLevel NetworkMessagePrettificationLevel { get; set; } =
            DefaultNetworkMessagePrettificationLevel;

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
    }
}
