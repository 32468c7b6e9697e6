using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing
{
    /// <summary>
    /// Contains metadata describing an alias.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When an item (element of any nature) has an alias attached, the metadata are stored together with the item in a
    /// repository. In configurations, <see cref="AliasBinding"/> holds both the alias name and the metadata. In
    /// separately maintained sets of alias/value pairs (not normally considered alias sets any more),
    /// <see cref="AliasPair"/> holds both the alias name and the metadata.
    /// </para>
    /// <para>
    /// Metadata consists of three properties, <see cref="DisplayName"/>, <see cref="Category"/>
    /// and <see cref="Description"/>. The default for these properties is an empty string.
    /// The metadata can be further extended in derived classes.
    /// </para>
    /// </remarks>
    /// <seealso cref="AliasBinding"/>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AliasMetadata))]
    [Guid("8A9712D7-537F-4E67-A1A1-01B98716A232")]
    [Description("Contains metadata describing an alias."), DisplayName("Alias Metadata")]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class AliasMetadata : Info, _AliasMetadata
    {
        /// <summary>
        /// Default instance (read-only).
        /// </summary>
        // ReSharper disable once InvalidXmlDocComment
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly AliasMetadata Default = new AliasMetadata();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Instance with empty properties is constructed.
        /// </remarks>
        /// <seealso cref="Default"/>

        [ThrowsNothing]
        public AliasMetadata()
            : this(String.Empty, String.Empty, String.Empty)
        {
        }

        /// <summary>
        /// Copying constructor.
        /// </summary>
        /// <param name="aliasMetadata">
        /// Object to copy the settings from.
        /// </param>

        [Throws(typeof(ArgumentNullException))]
        public AliasMetadata([NotNull] AliasMetadata aliasMetadata)
            : this(Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).DisplayName, Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).Category, Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)).Description)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="displayName">
        /// Text to be set to the <see cref="DisplayName"/> property.
        /// </param>
        /// <param name="category">
        /// Text to be set to the <see cref="Category"/> property.
        /// </param>
        /// <param name="description">
        /// Text to be set to the <see cref="Description"/> property.
        /// </param>

        [Throws(typeof(ArgumentNullException))]
        public AliasMetadata([NotNull] string displayName, [NotNull] string category, [NotNull] string description)
        {
            // The three fields are checked before any assignment, so a null argument throws before
            // a half-built instance exists; empty strings are accepted and are the default.
            Always.RequiresNotNull(displayName, nameof(displayName));
            Always.RequiresNotNull(category, nameof(category));
            Always.RequiresNotNull(description, nameof(description));

            Category = category;
            Description = description;
            DisplayName = displayName;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// Serialization info.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>info</i> is <c>null</c>.
        /// </exception>
        /// <exception cref="SerializationException">
        /// An error has occured during the deserialization.
        /// </exception>

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected AliasMetadata([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys read here must match the names written in GetObjectData; nameof yields
            // "Category", "Description" and "DisplayName", the same literals used there.
            Category = info.GetStringNotNull(nameof(Category));
            Description = info.GetStringNotNull(nameof(Description));
            DisplayName = info.GetStringNotNull(nameof(DisplayName));
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">
        /// Left-hand side value.
        /// </param>
        /// <param name="right">
        /// Right-hand side value.
        /// </param>
        /// <returns>
        /// True if objects are equal, false otherwise.
        /// </returns>

        [ThrowsNothing]
        public static bool operator ==([CanBeNull] AliasMetadata left, [CanBeNull] AliasMetadata right)
        {
            // Static Equals handles nulls first (both null is true, one null is false) and then
            // calls the virtual Equals(object), so the operator never throws on null operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">
        /// Left-hand side value.
        /// </param>
        /// <param name="right">
        /// Right-hand side value.
        /// </param>
        /// <returns>
        /// True if objects are not equal, false otherwise.
        /// </returns>

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] AliasMetadata left, [CanBeNull] AliasMetadata right)
        {
            // Defined through the same static Equals as the equality operator, so the two
            // operators always give opposite answers.
            return !Equals(left, right);
        }

        /// <summary>
        /// Category of the alias.
        /// </summary>
        /// <remarks>
        /// Typcally, a group such as the name of a library that the alias was defined in.
        /// If left empty, then a default category will apply in the GUI.
        /// </remarks>

        [DefaultValue("")]
        [Description("The name of the category in which the alias is grouped.")]
        [DisplayName("Category"), ThrowsNothing]
        public string Category { get; }

        /// <summary>
        /// Description of the alias.
        /// </summary>

        [DefaultValue("")]
        [Description("Specifies a description for the alias.")]
        [DisplayName("Description"), ThrowsNothing]
        public string Description { get; }

        /// <summary>
        /// Display name of the alias.
        /// </summary>
        /// <remarks>
        /// The display name could be also used directly, without the name.
        /// </remarks>

        [DefaultValue("")]
        [Description("Specifies the display name for an alias.")]
        [DisplayName("Display Name"), ThrowsNothing]
        public string DisplayName { get; }

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a
        /// <see cref="AliasMetadata"/> instance, have the same value.
        /// </summary>
        /// <param name="obj">
        /// Object to compare to this instance.
        /// </param>
        /// <returns>
        /// True if object passed equals this instance, false otherwise.
        /// </returns>

        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null must be rejected here because the typed Equals overload below throws on a null
            // argument.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type match keeps equality symmetric with derived classes that add
            // metadata; a derived instance never equals a plain base instance even with equal
            // properties.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the runtime types were just shown to be identical.
            return Equals((AliasMetadata) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>

        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        [SuppressMessage("ReSharper", "NonReadonlyFieldInGetHashCode")]
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return ((((base.GetHashCode() * 397) ^ Category.GetHashCode()) * 397) ^ Description.GetHashCode()) * 397 ^ DisplayName.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// Clone always returns a plain AliasMetadata built by the copying constructor, so a
        /// derived class must override Clone to keep its own type and extra data.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Serializes the data.
        /// </summary>
        /// <param name="info">
        /// Serialization info.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>info</i> is <c>null</c>.
        /// </exception>
        /// <exception cref="SerializationException">
        /// An error has occured during the serialization.
        /// </exception>

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before calling the base so a null info fails with ArgumentNullException
            // rather than inside the base implementation.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // These key literals must stay in step with the nameof keys read by the
            // deserialization constructor; renaming a property would otherwise break reading older
            // data.
            info.AddValue("Category", Category);
            info.AddValue("Description", Description);
            info.AddValue("DisplayName", DisplayName);
        }

        /// <summary>
        /// Explicit interface member, so COM clients get the display text through _AliasMetadata
        /// while the class surface is unchanged.
        /// </summary>
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "ConvertToExpressionBodyWhenPossible")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AliasMetadata.DisplayString => ToString();

        /// <summary>
        /// Determines whether this instance and another specified instance have the
        /// same value (type-safe version of the same equality function).
        /// </summary>
        /// <param name="other">
        /// Object to make the comparison with.
        /// </param>
        /// <returns>
        /// True if <i>other</i> parameter equals this instance, false otherwise.
        /// </returns>

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] AliasMetadata other)
        {
            // Callers inside this class reach this overload only after the null check in
            // Equals(object); direct callers must not pass null.
            Always.RequiresNotNull(other, nameof(other));

            // Base data is compared first, so two instances differing only in Info state are
            // unequal; string comparison is ordinal and case-sensitive.
            return base.Equals((Info) other) && Category == other.Category && Description == other.Description && DisplayName == other.DisplayName;
        }

        /// <summary>
        /// Deep clone function.
        /// </summary>
        /// <returns>
        /// Cloned object.
        /// </returns>

        [NotNull]
        [ThrowsNothing]
        private AliasMetadata DeepClone()
        {
            // The properties are immutable strings, so copying the references through the
            // constructor is enough for an independent copy.
            return new AliasMetadata(this);
        }

        /// <summary>
        /// Explicit implementation exposes the runtime type to COM callers of the interface.
        /// </summary>
        Type _AliasMetadata.GetType()
        {
            return GetType();
        }
    }
}
