using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Sparkplug template definition.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Template Definition")]
    public sealed class SparkplugTemplateDefinition : Info
    {
        /// <summary>
        /// A metadata dictionary.
        /// </summary>
        [PublicAPI]
        [NotNull, ElementsNotNull]
        [Description("Contains the metadata for each Sparkplug metric defined in the template.")]
        [DisplayName("Metadata Dictionary")]
        public StringSparkplugMetadataDictionary MetadataDictionary { get; } = new StringSparkplugMetadataDictionary();

        /// <summary>
        /// Parameter default value dictionary.
        /// </summary>
        [PublicAPI]
        [NotNull, ElementsNotNull]
        [Description("Contains the default values for parameters defined in the template.")]
        [DisplayName("Parameter Default Value Dictionary")]
        public StringObjectDictionary ParameterDefaultValueDictionary { get; } = new StringObjectDictionary();

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugTemplateDefinition"/> class.
        /// </summary>
        [PublicAPI]
        public SparkplugTemplateDefinition()
        {
            // For now, it's fine that it's empty.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugTemplateDefinition"/> class.
        /// </summary>
        /// <remarks>
        /// If you need a null Sparkplug template definition, use the <see cref="SparkplugTemplateDefinition()"/>
        /// default constructor instead.
        /// </remarks>
        /// <param name="templateDefinition">A template definition to base the new instance on.</param>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="templateDefinition"/> is a <see langword="null"/>
        /// reference (<see langword="Nothing"/> in Visual Basic).
        /// </exception>
        [PublicAPI]
        public SparkplugTemplateDefinition([NotNull] SparkplugTemplateDefinition templateDefinition)
            : base(Always.PassThroughNonNull(templateDefinition, nameof(templateDefinition)))
        {
            // The copy gets its own dictionary instances built from the source's rather than
            // sharing them. These replace the empty dictionaries created by the property
            // initializers.
            MetadataDictionary = new StringSparkplugMetadataDictionary(templateDefinition.MetadataDictionary);
            ParameterDefaultValueDictionary = new StringObjectDictionary(templateDefinition.ParameterDefaultValueDictionary);
            // Strings are immutable, so sharing the source's version string is enough.
            Version = templateDefinition.Version;
        }

        /// <summary>
        /// Deserializing constructor.
        /// </summary>
        /// <param name="info">
        /// The serialization information.
        /// </param>
        /// <param name="context">
        /// The streaming context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="info"/> is a <see langword="null"/>
        /// reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// The type of any serialized object is not defined in this version of the assembly.
        /// </exception>
        private SparkplugTemplateDefinition([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Entry names come from nameof and must match those written in GetObjectData. Renaming
            // a property changes its key, and data saved under the old name can no longer be read
            // with the new one.
            MetadataDictionary = info.GetObjectNotNull<StringSparkplugMetadataDictionary>(nameof(MetadataDictionary));
            ParameterDefaultValueDictionary = info.GetObjectNotNull<StringObjectDictionary>(nameof(ParameterDefaultValueDictionary));
            Version = info.GetStringNotNull(nameof(Version));
        }

        /// <summary>
        /// Determines whether the values of two objects of this type are equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="left"/> and <paramref name="right"/> are equal;
        /// <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator ==([CanBeNull] SparkplugTemplateDefinition left, [CanBeNull] SparkplugTemplateDefinition right)
        {
            // The static object.Equals returns true when both are null and false when only one is.
            // Otherwise it calls the overridden Equals on left.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the values of two objects of this type are not equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator !=([CanBeNull] SparkplugTemplateDefinition left, [CanBeNull] SparkplugTemplateDefinition right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The version of the template definition.
        /// </summary>
        [PublicAPI, DefaultValue("")]
        [Description("The version of the template definition.")]
        [DisplayName("Version")]
        [NotNull]
        [PropertyBehavior(hasSave: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Version
        {
            get => _version;
            // Null is rejected here, and every constructor assigns through this setter or starts
            // from DefaultVersion, so _version is never null.
            set => _version = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Keep this equal to the DefaultValue attribute on Version. A newly constructed definition
        /// starts at this value.
        /// </summary>
        private const string DefaultVersion = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _version = DefaultVersion;

        [Pure]
        public override bool Equals(object obj)
        {
            // The class is sealed, so this type test matches only this exact type. A null obj
            // fails the test and yields false.
            if (ReferenceEquals(this, obj))
                return true;
            return obj is SparkplugTemplateDefinition typedOther && Equals(typedOther);
        }

        /// <summary>
        /// Designer serialization finds this method by name and treats an empty dictionary as the
        /// default, so nothing is persisted there. GetObjectData writes the dictionary regardless.
        /// </summary>
        [UsedImplicitly]
        private bool ShouldSerializeMetadataDictionary()
        {
            return MetadataDictionary.Count != 0;
        }

        private bool ShouldSerializeParameterDefaultValueDictionary()
        {
            return ParameterDefaultValueDictionary.Count != 0;
        }

        /// <summary>
        /// Only metadata keys feed the hash. They are sorted so enumeration order does not matter:
        /// keys added as "b","a" or as "a","b" both hash as "a","b". Version and parameter defaults
        /// do not contribute, so definitions that differ only there share a hash.
        /// </summary>
        [Pure]
        public override int GetHashCode()
        {
            return MetadataDictionary.Keys
                .OrderBy(key => key)
                .HashCodeOfElements();
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone gets its own dictionary
        /// instances.
        /// </summary>
        [Pure]
        public override object Clone() => DeepClone();

        /// <summary>
        /// Base entries are written first. Entry names must match those read by the deserializing
        /// constructor. All three entries are written even when a dictionary is empty.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);

            info.AddValue(nameof(MetadataDictionary), MetadataDictionary);
            info.AddValue(nameof(ParameterDefaultValueDictionary), ParameterDefaultValueDictionary);
            info.AddValue(nameof(Version), Version);
        }

        [NotNull]
        [Pure]
        private SparkplugTemplateDefinition DeepClone() => new SparkplugTemplateDefinition(this);

        [Pure]
        private bool Equals([NotNull] SparkplugTemplateDefinition other)
        {
            // other is never null here, because the public Equals checks the type before calling
            // this.
            return _version == other._version
                && MetadataDictionary.Equals(other.MetadataDictionary)
                && ParameterDefaultValueDictionary.Equals(other.ParameterDefaultValueDictionary);
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless CONTRACTS_FULL is defined.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        [UsedImplicitly]
        [ObjectInvariantMethod]
        private void ObjectInvariant()
        {
        }
    }
}
