/*
 * States the Code Contracts rules for INode: DeclarationString and Name must return non-null
 * strings, while IsBranch, IsLeaf and IsRoot carry no conditions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace.Internal;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.ObjectSpace
{
#region INodeContract Class

[ContractClassFor(typeof(INode))]
abstract class INodeContract : INode
{

#region INode Members

    string INode.DeclarationString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }
    }

    /// <summary>
    /// None of the three boolean properties states a condition, so implementations may report any
    /// combination of IsBranch, IsLeaf and IsRoot.
    /// </summary>
    bool INode.IsBranch
    {
        get { return false; }
    }

    bool INode.IsLeaf
    {
        get { return false; }
    }

    bool INode.IsRoot
    {
        get { return false; }
    }

    string INode.Name
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }
    }

#endregion

}

#endregion

}
