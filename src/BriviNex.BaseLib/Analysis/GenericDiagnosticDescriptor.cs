using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>Descriptor for a generic diagnostic.
/// </summary>
/// <threadsafety static="true" instance="true"/>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public class GenericDiagnosticDescriptor : Object2
{
    /// <summary>
    /// Initializes an instance of the <see cref="GenericDiagnosticDescriptor"/> class.
    /// </summary>
    /// <param name="id">The unique ID of the diagnostic.</param>
    /// <param name="title">The title for the diagnostic. For example: “All switch statements should include a default case”.</param>
    /// <param name="messageFormat">The message format for the diagnostic. For example: “Switch statement does not include a default case”.</param>
    /// <param name="category">The category of the diagnostic (like Design, Naming etc.).</param>
    /// <param name="defaultSeverity">The default severity of the diagnostic.</param>
    /// <param name="isEnabledByDefault">Is the diagnostic enabled by default? Can be disabled by user.</param>
    /// <param name="description">An optional longer description.</param>
    /// <param name="helpLinkUriString">The optional hyperlink that populates the “Help” link in the error list for instances of this issue.</param>
    /// <param name="customTags">The optional custom tags for this diagnostic.</param>
    /// <threadsafety static="true" instance="true"/>
    public GenericDiagnosticDescriptor([NotNull] string id, [NotNull] string title, [NotNull] string messageFormat,
        [NotNull] string category, GenericDiagnosticSeverity defaultSeverity, bool isEnabledByDefault,
        [CanBeNull] string description = default, [CanBeNull] string helpLinkUriString = default,
        [ItemNotNull] [NotNull] params string[] customTags)
        : this(
                Always.PassThrough(id, !string.IsNullOrWhiteSpace(id), "Diagnostic Id cannot be null or whitespace."),
                Always.PassThroughNonNull(title, nameof(title)),
                Always.PassThroughNonNull(messageFormat, nameof(messageFormat)),
                Always.PassThroughNonNull(category, nameof(category)),
                defaultSeverity, isEnabledByDefault, description, helpLinkUriString,
                (IReadOnlyList<string>)Always.PassThroughAllNonNull(customTags, nameof(customTags)))
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="GenericDiagnosticDescriptor"/> class that is enabled by default.
    /// </summary>
    /// <param name="id">The unique ID of the diagnostic.</param>
    /// <param name="title">The title for the diagnostic.</param>
    /// <param name="messageFormat">The message format for the diagnostic.</param>
    /// <param name="category">The category of the diagnostic (like Design, Naming etc.).</param>
    /// <param name="severity">The default severity of the diagnostic.</param>
    /// <param name="help">An optional longer description, telling the user what to do.</param>
    public GenericDiagnosticDescriptor([NotNull] string id, [NotNull] string title, [NotNull] string messageFormat,
        [NotNull] string category = "", GenericDiagnosticSeverity severity = GenericDiagnosticSeverity.Warning,
        [CanBeNull] string help = null)
        : this(id, title, messageFormat, category, severity, true, help)
    {
    }

    /// <summary>
    /// Does the real work of the public constructor, which validates its arguments first and then
    /// forwards them here, so every value reaching this constructor has already passed its checks.
    /// </summary>
    private GenericDiagnosticDescriptor([NotNull] string id, [NotNull] string title, [NotNull] string messageFormat,
        [NotNull] string category, GenericDiagnosticSeverity defaultSeverity, bool isEnabledByDefault,
        [CanBeNull] string description, [CanBeNull] string helpLinkUriString,
        [ItemNotNull] [NotNull] IReadOnlyList<string> customTags)
        : base()
    {
        // Nulls for description and help link become empty strings, so Description and
        // HelpLinkUriString never hold null even though they are marked CanBeNull.
        Id = id;
        Title = title;
        Category = category;
        MessageFormat = messageFormat;
        DefaultSeverity = defaultSeverity;
        IsEnabledByDefault = isEnabledByDefault;
        // Because of this, passing null and passing an empty string give descriptors that compare
        // equal and hash alike.
        Description = description ?? string.Empty;
        HelpLinkUriString = helpLinkUriString ?? string.Empty;
        // The list is stored as given and not copied, so a caller keeping the original array can
        // still change the tags afterwards.
        CustomTags = customTags;
    }

    /// <summary>
    /// Category.
    /// </summary>
    [NotNull]
    public string Category { get; }

    /// <summary>
    /// Custom tags.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    public System.Collections.Generic.IEnumerable<string> CustomTags { get; }

    /// <summary>
    /// Default severity.
    /// </summary>
    public GenericDiagnosticSeverity DefaultSeverity { get; }

    /// <summary>
    /// Description.
    /// </summary>
    /// <remarks>
    /// The value cannot be null.
    /// </remarks>
    [CanBeNull]
    public string Description { get; }

    /// <summary>
    /// Help hyperlink.
    /// </summary>
    /// <remarks>
    /// The value cannot be null.
    /// </remarks>
    [CanBeNull]
    public string HelpLinkUriString { get; }

    /// <summary>
    /// ID.
    /// </summary>
    [NotNull]
    public string Id { get; }

    /// <summary>
    /// Is enabled by default.
    /// </summary>
    public bool IsEnabledByDefault { get; }

    /// <summary>
    /// Message format.
    /// </summary>
    [NotNull]
    public string MessageFormat { get; }

    /// <summary>
    /// Title.
    /// </summary>
    [NotNull]
    public string Title { get; }

    /// <summary>
    /// Determines whether the specified <see cref="GenericDiagnosticDescriptor"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="GenericDiagnosticDescriptor"/> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="GenericDiagnosticDescriptor"/> is equal to this
    /// instance; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals([CanBeNull] GenericDiagnosticDescriptor? other)
    {
        // Custom tags take no part in equality, so two descriptors that differ only in their tags
        // are equal. GetHashCode leaves them out as well, which keeps the two methods consistent.
        return
            other is not null &&
            Category == other.Category &&
            DefaultSeverity == other.DefaultSeverity &&
            Description == other.Description &&
            HelpLinkUriString == other.HelpLinkUriString &&
            Id == other.Id &&
            IsEnabledByDefault == other.IsEnabledByDefault &&
            MessageFormat == other.MessageFormat &&
            Title == other.Title;
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        // An object of another type gives a null here, and the typed overload then returns false.
        return Equals(obj as GenericDiagnosticDescriptor);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // The multiply by 397 and the XOR are meant to wrap around on overflow, and unchecked
        // keeps them from throwing in a checked build.
        unchecked
        {
            // Fields are combined in the same order each time. With a single field of hash h the
            // result is (0*397)^h = h, and each later field first shifts the running value by a
            // factor of 397.
            int result = 0;
            result = (result*397) ^ Category.GetHashCode();
            result = (result*397) ^ DefaultSeverity.GetHashCode();
            result = (result*397) ^ (Description?.GetHashCode() ?? 0);
            result = (result*397) ^ (HelpLinkUriString?.GetHashCode() ?? 0);
            result = (result*397) ^ Id.GetHashCode();
            result = (result*397) ^ IsEnabledByDefault.GetHashCode();
            result = (result*397) ^ MessageFormat.GetHashCode();
            result = (result*397) ^ Title.GetHashCode();
            return result;
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // Only the Id is returned, so descriptors that differ in other fields print the same.
        return Id;
    }
}

}
