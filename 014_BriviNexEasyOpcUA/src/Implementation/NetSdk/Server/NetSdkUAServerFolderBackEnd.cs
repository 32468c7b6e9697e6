/*
 * Creates the back-end object that each front-end child node needs. AddBranch returns a new folder
 * back-end named after the branch front-end. AddLeaf builds a variable back-end from the leaf's
 * settings. Dispose and the remove methods have empty bodies.
 */
namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;

/// <summary>
/// Provides NetSdk back-end for a UA folder on a test server.
/// </summary>
internal class NetSdkUAServerFolderBackEnd : IUAFolderBackEnd
{
    public NetSdkUAServerFolderBackEnd([NotNull] string name)
    {
        Name = name;
    }

    #region IDisposable Members

    public void Dispose()
    {
    }
    #endregion

    public string Name { get; }

    #region INodeBackEnd and IBranchBackEnd Members - for front-end tree editing

    public IBranchBackEnd AddBranch(BranchFrontEnd branchFrontEnd)
    {
        return new NetSdkUAServerFolderBackEnd(branchFrontEnd.Name);
    }

    public ILeafBackEnd AddLeaf(LeafFrontEnd leafFrontEnd)
    {
        // The cast throws InvalidCastException for any leaf that is not a UAServerVariable.
        var leafFrontEndUAServerVariable = (UAServerVariable)leafFrontEnd;
        // AccessLevels and BuiltInType are copied once here; later changes reach the back-end
        // through UAServerVariable's setters after it is assigned as LeafBackEnd.
        var leafBackEnd = new NetSdkUAServerVariableBackEnd(leafFrontEnd.Name)
        {
            AccessLevels = leafFrontEndUAServerVariable.AccessLevels,
            BuiltInType = leafFrontEndUAServerVariable.BuiltInType
        };
        return leafBackEnd;
    }

    public void RemoveAllNodes()
    {
    }

    public void RemoveBranch(string name)
    {
    }

    public void RemoveLeaf(string name)
    {
    }
    #endregion

}
}
