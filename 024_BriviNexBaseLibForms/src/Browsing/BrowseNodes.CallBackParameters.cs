using System;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// Base class for parameters passed to callback functions.
/// </summary>
internal abstract class BrowseNodesCallBackParameters
{
    /// <summary>
    /// Set once in the constructor and readonly afterwards; derived parameter classes pass all
    /// three values up.
    /// </summary>
    public readonly BrowseNodesCallBackFunction Function;
    public readonly Guid IsActiveGuid;
    public readonly Guid LineGuid;

    protected BrowseNodesCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid, Guid lineGuid)
    {
        this.Function = function;
        this.IsActiveGuid = isActiveGuid;
        this.LineGuid = lineGuid;
    }
}
}
