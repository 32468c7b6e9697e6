using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using ComAliasMetadata = BriviNex.BaseLib.Aliasing.ComTypes._AliasMetadata;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// Contains metadata describing an alias.
    /// </summary>
    /// <seealso cref="AliasFilter"/>
    /// <seealso cref="AliasInfo"/>
    [Serializable]
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [SuppressMessage("BriviNexRules", "OL1000:RequireMutableCollections", Justification = BriviNex.BaseLib.ComponentModel.ReviewInformation.ConsideredThreadSafe)]
    [SuppressMessage("BriviNexRules", "OL1200:DontDisableSuppressionsWithoutCarefulReview", Justification = BriviNex.BaseLib.ComponentModel.ReviewInformation.ReviewDateText + " " + BriviNex.BaseLib.ComponentModel.ReviewInformation.BaseLibReviewText)]
    [ComVisible(true), Guid("8A9712D7-537F-4E67-A1A1-01B98716A232")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComAliasMetadata))]
    [DisplayName("Alias Metadata")]
    [Description("Contains metadata describing an alias.")]
    [PublicAPI, CLSCompliant(true)]
    public class AliasMetadata : Info, ComAliasMetadata
    {
        /// <summary>
        /// COM clients read this in place of calling ToString, so it must never throw; ToString
        /// comes from the base type.
        /// </summary>
        string ComAliasMetadata.DisplayString
        {
            [ThrowsNothing]
            get => ToString();
        }

        /// <summary>
        /// COM callers cannot reach Object.GetType, so the COM interface exposes it and this
        /// returns the runtime type, which may be a derived class.
        /// </summary>
        Type ComAliasMetadata.GetType()
        {
            return this.GetType();
        }


        #region Construction

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <seealso cref="Default"/>
        [ThrowsNothing]
        public AliasMetadata()
            : this("", "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="aliasMetadata">
        /// Alias metadata to copy from.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public AliasMetadata([NotNull] AliasMetadata aliasMetadata)
            : this(Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).DisplayName,
                Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).Category,
                Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).Description)
        {
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="displayName">
        /// The text that appears in the label of the control used to edit this property..
        /// </param>
        /// <param name="category">
        /// Name of the category that the configuration property is associated with.
        /// </param>
        /// <param name="description">
        /// Summary of the config property's usage; typically a one-liner just a few words long.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public AliasMetadata([NotNull] string displayName, [NotNull] string category, [NotNull] string description)
        {
            // All three checks run before any assignment, so a null argument leaves no half-built
            // instance; the empty string is the valid "not set" value.
            Always.RequiresNotNull(displayName, nameof(displayName));
            Always.RequiresNotNull(category, nameof(category));
            Always.RequiresNotNull(description, nameof(description));

            this.Category = category;
            this.Description = description;
            this.DisplayName = displayName;
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>        
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected AliasMetadata([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Keys must match those written in GetObjectData exactly; a renamed key makes old
            // streams fail to load. GetStringNotNull keeps the non-null invariant for deserialized
            // instances too.
            this.Category = info.GetStringNotNull("Category");
            this.Description = info.GetStringNotNull("Description");
            this.DisplayName = info.GetStringNotNull("DisplayName");
        }

        #endregion

        #region Public Static Fields

        /// <summary>
        /// Default <see cref="AliasMetadata"/> instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue((string?) null, typeof(ArgumentNullException))] // Cannot be null-annotated because Moq fails.
        [NotNull]
        public static readonly AliasMetadata Default = new();

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns a <see cref="bool"/> value indicating whether the left operand <see cref="AliasMetadata"/> instance is
        /// equal to the right operand <see cref="AliasMetadata"/> instance.
        /// </summary>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        /// <returns>Test result.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] AliasMetadata left, [CanBeNull] AliasMetadata right)
        {
            // Routes to the static Object.Equals, which handles null on either side and then calls
            // the virtual Equals(object), so two nulls compare equal and null never equals an
            // instance.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns a <see cref="bool"/> value indicating whether the left operand <see cref="AliasMetadata"/> instance is
        /// unequal to the right operand <see cref="AliasMetadata"/> instance.
        /// </summary>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        /// <returns>Test result.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] AliasMetadata left, [CanBeNull] AliasMetadata right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the category in which the alias is grouped.
        /// </summary>
        /// <value>Name of the category in which the alias is grouped.</value>
        [DefaultValue("")]
        [Description("The name of the category in which the alias is grouped.")]
        [DisplayName("Category")]
        [ThrowsNothing]
        [NotNull, PublicAPI]
        public string Category { get; }

        /// <summary>
        /// Gets the description for this alias.
        /// </summary>
        [DefaultValue("")]
        [Description("Specifies a description for the alias.")]
        [DisplayName("Description")]
        [ThrowsNothing]
        [NotNull, PublicAPI]
        public string Description { get; }

        /// <summary>
        /// Gets the display name for this alias.
        /// </summary>
        [DefaultValue("")]
        [Description("Specifies the display name for an alias.")]
        [DisplayName("Display Name")]
        [ThrowsNothing]
        [NotNull, PublicAPI]
        public string DisplayName { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a <see cref="bool"/> value indicating whether this instance is equal
        /// to another instance.
        /// </summary>
        /// <param name="obj">An object to test.</param>
        /// <returns>Test result.</returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // A null argument must return false here, because the protected Equals overload throws
            // on null.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match, so a derived instance is never equal to a plain
            // AliasMetadata even with the same strings; this keeps equality symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            // ReSharper disable once PossibleNullReferenceException
            return Equals((AliasMetadata) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 is meant to overflow; unchecked keeps it from throwing in a
            // checked build. Each step mixes the previous result so field order matters, for
            // example swapping Category and Description values gives a different hash.
            unchecked
            {
                // Including the base hash keeps this consistent with Equals, which also compares
                // base state; any field added to Equals must be added here too.
                var result = base.GetHashCode();
                result = (result * 397) ^ this.Category.GetHashCode();
                result = (result * 397) ^ this.Description.GetHashCode();
                result = (result * 397) ^ this.DisplayName.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Creates a copy of this object.
        /// <note>
        /// The copy is semi-deep - the members of this type are immutable, so references are copied instead.
        /// </note>
        /// </summary>
        public override object Clone()
        {
            // A new instance through the copy constructor is enough because all three fields are
            // immutable strings; the copy equals the source under Equals.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null info fails with ArgumentNullException rather
            // than inside the base serializer.
            Always.RequiresNotNull(info, nameof(info));

            // Base data goes first so the serialization constructor, which calls the base
            // constructor before reading these keys, sees a matching layout.
            base.GetObjectData(info, context);
            info.AddValue("Category", this.Category);
            info.AddValue("Description", this.Description);
            info.AddValue("DisplayName", this.DisplayName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Tests whether this instance is equal to another value.
        /// </summary>
        /// <param name="other">The instance to be compared.</param>
        /// <returns>Test result.</returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] AliasMetadata other)
        {
            // Only reached from Equals(object) after the type check, so other is never null there;
            // direct callers from derived types must not pass null.
            Always.RequiresNotNull(other, nameof(other));
            return
                base.Equals(other)
                && (this.Category == other.Category)
                && (this.Description == other.Description)
                && (this.DisplayName == other.DisplayName);
        }


        /// <summary>
        /// The copy constructor copies only DisplayName, Category and Description and calls the
        /// parameterless base constructor, so any state held by the base type is not carried into
        /// the copy.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private AliasMetadata DeepClone()
        {
            return new AliasMetadata(this);
        }


        #endregion
    }
}
