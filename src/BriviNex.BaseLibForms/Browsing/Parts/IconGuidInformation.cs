using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// Class describing the meaning of an icon represented by its GUID.
/// </summary>
/// <remarks>
/// Instances can be obtained from the
/// <see cref="INodePresentation.GetIconGuidLegend"/> method.
/// </remarks>
internal class IconGuidInformation
{
#region Construction

    /// <summary>
    /// Constructs a new instance of the object.
    /// </summary>
    /// <param name="iconGuid">Icon identification, as <see cref="Guid"/>.</param>
    /// <param name="category">Legend category. Can be an empty string or null if nothing.</param>
    /// <param name="displayName">Legend display name. Should not be empty.</param>
    /// <param name="description">Legend description. Can be an empty string or null if nothing.</param>
    public IconGuidInformation(
        Guid iconGuid,
        [CanBeNull] [LocalizationRequired] string category,
        [NotNull] [LocalizationRequired] string displayName,
        [CanBeNull] [LocalizationRequired] string description
    )
    {
        IconGuid = iconGuid;
        Category = category;
        DisplayName = displayName;
        Description = description;
    }

#endregion

#region Public Properties

    /// <summary>
    /// Legend category.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(true)]
    public string Category { get; }

    /// <summary>
    /// Legend display name.
    /// </summary>
    [NotNull]
    [LocalizationRequired(true)]
    public string DisplayName { get; }

    /// <summary>
    /// Legend description.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(true)]
    public string Description { get; }

    /// <summary>
    /// ICon identification, as <see cref="Guid"/>.
    /// </summary>
    public Guid IconGuid { get; }

#endregion
}

}
