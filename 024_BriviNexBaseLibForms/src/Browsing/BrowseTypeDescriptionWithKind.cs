using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// An internal class that just aggregates a <see cref="BrowseTypeDescription"/> with a <see cref="BrowseNodeKinds"/>.
/// </summary>
internal class BrowseTypeDescriptionWithKind
{
    /// <summary>
    /// Description must not be null; it is only checked by Debug.Assert, which release builds leave
    /// out.
    /// </summary>
    public BrowseTypeDescriptionWithKind([NotNull] BrowseTypeDescription description, BrowseNodeKinds kinds)
    {
        Debug.Assert(description != null);

        Description = description;
        Kinds = kinds;
    }

    public BrowseNodeKinds Kinds { get; private set; }
    [NotNull] public BrowseTypeDescription Description { get; private set; }

    /// <summary>
    /// The display text comes only from the description; Kinds does not appear in it.
    /// </summary>
    [LocalizationRequired(true)]
    public override string ToString()
    {
        return Description.ToString();
    }
}

}
