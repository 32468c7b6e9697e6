namespace BriviNex.EasyOpc.DataAccess.Forms.Connectivity
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Resources;
using BriviNex.BaseLib.Graphics;
using BriviNex.EasyOpc.DataAccess.OpcBcs;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_CODEFORMATCHECKS
#pragma warning disable 1591
#endif

/// <summary>
/// Represents a presentation of an OPC DA Connectivity-provided "BrowsePoint" service.
/// </summary>
[ComVisible(false)]
[InheritTesters(false)]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class DABrowsePointServiceNodePresentation : CompositeNodePresentation
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="browsePointService">Object that provides the low-level service.</param>
    public DABrowsePointServiceNodePresentation([NotNull] IBrowsePointService browsePointService)
        : base()
    {
        ContractUtils.RequiresNotNull(browsePointService, nameof(browsePointService));
        BrowsePointService = browsePointService;
    }

    /// <summary>
    /// Gets an object that provides the low-level service.
    /// </summary>
    [NotNull]
    public IBrowsePointService BrowsePointService { get; private set; }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(BrowsePointService != null);
    }
}

}
