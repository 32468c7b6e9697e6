using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
/// Provides identifiers of control pages.
/// </summary>
[ComVisible(false)]
[Designable(true)]
[DisplayName("Control Page Ids")]
public static class ControlPageIds
{
    /// <summary>
    /// The Multi control page. Denotes a control with pages in Id range 0-999.
    /// </summary>
    [Description("The Multi control page. Denotes a control with pages in Id range 0-999.")]
    [DisplayName2("Multi")]
    public const int Multi = -1;

    /// <summary>
    /// The View or Edit control page.
    /// </summary>
    [Description("The View or Edit control page (Id 0).")]
    [DisplayName2("View/Edit")]
    public const int ViewOrEdit = 0;

    /// <summary>
    /// The Basic control page.
    /// </summary>
    [Description("The Basic control page.")]
    [DisplayName2("Basic")]
    public const int Basic = 100;

    /// <summary>
    /// The Physical control page.
    /// </summary>
    [Description("The Physical control page.")]
    [DisplayName2("Physical")]
    public const int Physical = 200;

    /// <summary>
    /// The Communication control page.
    /// </summary>
    [Description("The Communication control page.")]
    [DisplayName2("Communication")]
    public const int Communication = 210;

    /// <summary>
    /// The Logical control page.
    /// </summary>
    [Description("The Logical control page.")]
    [DisplayName2("Logical")]
    public const int Logical = 220;

    /// <summary>
    /// The Advanced control page.
    /// </summary>
    [Description("The Advanced control page.")]
    [DisplayName2("Advanced")]
    public const int Advanced = 900;

    /// <summary>
    /// The Properties control page.
    /// </summary>
    [Description("The Properties control page (Id 1000).")]
    [DisplayName2("Properties")]
    public const int Properties = 1000;

    /// <summary>
    /// The Expert control page.
    /// </summary>
    [Description("The Expert control page.")]
    [DisplayName2("Expert")]
    public const int Expert = 1100;

    /// <summary>
    /// The Serialization control page.
    /// </summary>
    [Description("The Serialization control page.")]
    [DisplayName2("Serialization")]
    public const int Serialization = 10001;

    /// <summary>
    /// Designates the fields which provide named constants.
    /// </summary>
    [NotNull]
    public static readonly PropertyOrFieldNamedValues NamedValues = new((object)null, typeof(ControlPageIds), typeof(int));
}
