/*
 * Declares for Code Contracts that every IBranch implementation returns a non-null NodeCollection
 * from Nodes, so callers may use it without a null check.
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
#region IBranchContract Class

[ContractClassFor(typeof(IBranch))]
abstract class IBranchContract : IBranch
{

#region IBranch Members

    NodeCollection IBranch.Nodes
    {
        get
        {
            // No other IBranch member carries a condition in this class.
            ContractUtils.EnsuresNotNullResult<NodeCollection>();

            return null;
        }
    }

#endregion

}

#endregion

}
