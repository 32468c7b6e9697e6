/*
 * Adapts an IOWBranch object to IDABranchBackEnd: Name and each add or remove call are forwarded
 * to the wrapped branch, and each child branch or leaf it returns is wrapped in a new
 * OWBranchBackEnd or OWLeafBackEnd. Member access goes through the private OWBranch property,
 * which throws ObjectDisposedException once Dispose has cleared the field.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// An internal class that serves as a back-end to <see cref="DABranchInfo"/> objects.
/// </summary>
internal sealed partial class OWBranchBackEnd : IDABranchBackEnd
{
    public OWBranchBackEnd([NotNull] IOWBranch owBranch)
    {
        // Assigning through the setter rather than the field runs the change hook for the newly
        // wrapped branch.
        OWBranch = owBranch;
    }

    public String Name
    {
        get
        {
            return OWBranch.Name;
        }
    }

    [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public IBranchBackEnd AddBranch(String name)
    {
        // A fresh wrapper is made on each call; nothing here reuses an earlier back end for the
        // same child.
        var branch = OWBranch.AddBranch(name);
        return new OWBranchBackEnd(branch);
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
    public ILeafBackEnd AddLeaf(String name)
    {
        var leaf = OWBranch.AddLeaf(name);
        return new OWLeafBackEnd(leaf);
    }

    public void Dispose()
    {
        // Dispose only drops the reference, so calling it twice is harmless, and any later member
        // call fails in the OWBranch getter.
        _owBranch = null;
    }

    public void RemoveAllNodes()
    {
        OWBranch.RemoveAllNodes();
        // The local collection is cleared only after the wrapped branch has removed its nodes, so
        // if that call throws, _nodeBackEnds is left as it was.
        _nodeBackEnds.Clear();
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public void RemoveBranch(String name)
    {
        OWBranch.RemoveBranch(name);
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public void RemoveLeaf(String name)
    {
        OWBranch.RemoveLeaf(name);
    }

    [NotNull]
    private IOWBranch OWBranch
    {
        get
        {
            if (_owBranch == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            return _owBranch;
        }

        set
        {
            IOWBranch oldValue = _owBranch;
            _owBranch = value;
            if (!ReferenceEquals(_owBranch, oldValue))
            {
                OnOWBranchChange(oldValue);
            }
        }
    }

    // ReSharper disable once UnusedParameter.Local
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void OnOWBranchChange([CanBeNull] IOWBranch oldValue)
    {
    }

    [CanBeNull]
    private IOWBranch _owBranch;
}

}
