using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Connectivity
{

#region Contracts

using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion
#region Summary

/// <summary>
/// Represents node content of a <strong>browse items service</strong> node,
/// that is, a <see cref="UABrowsePointServiceNode" />.
/// </summary>
/// <seealso cref="UABrowsePointServiceNode"/>
/// <seealso cref="NodePresentation"/>
/// <category>Browsing</category>

#endregion
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[InheritTesters(false)]
[GeneratedTestCategory("OpcUA")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class UABrowsePointServiceNodePresentation : CompositeNodePresentation
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="browsePointService">
    /// Browse point service that the parent node obtains the sub-nodes from.
    /// </param>

    public UABrowsePointServiceNodePresentation([NotNull] IBrowsePointService browsePointService)
    {
        // Rejecting null here is what makes the invariant hold from construction onward. The
        // setter is private and is assigned only in this constructor.
        ContractUtils.RequiresNotNull(browsePointService, "browsePointService");

        this.BrowsePointService = browsePointService;
    }

    #endregion
    #region Public properties

    #region BrowsePointService

    /// <summary>
    /// Browse point service that the parent node obtains the sub-nodes from.
    /// </summary>

    /// <value>
    /// The property value.
    /// </value>

    [NotNull]
    public IBrowsePointService BrowsePointService { get; private set; }

    #endregion

    #endregion
    #region Contracts

    /// <summary>
    /// Object invariant.
    /// </summary>

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Holds for the object's whole lifetime, because the property is never reassigned after
        // construction.
        Contract.Invariant(this.BrowsePointService != null);
    }

    #endregion
}
}
