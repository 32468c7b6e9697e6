/*
 * Abstract base for the back-ends in the server node tree, built on the generic node back-end.
 * Each node holds a default permission assignment and a URI for the main namespace. A change on
 * one node is pushed to each child, whose own setter pushes it further down, and a newly added
 * child copies both values from its parent. From these values and the parent chain it derives
 * browse names, browse paths and node IDs, while Start and Stop forward to the server node's
 * events and track IsStarted.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.Security.Subject;

namespace BriviNex.EasyOpc.UA.Implementation
{
/// <summary>
/// Server node back-end.
/// </summary>
internal abstract class UAServerNodeBackEnd : NodeBackEnd
{
    private readonly UAServerNode _serverNode;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNodeBackEnd">Parent node back-end.</param>
    /// <param name="serverNode">Server node.</param>
    protected UAServerNodeBackEnd([CanBeNull] UAServerNodeBackEnd parentNodeBackEnd, [CanBeNull] UAServerNode serverNode)
        : base(parentNodeBackEnd, serverNode)
    {
        _serverNode = serverNode;
    }


    /// <summary>
    /// By default the callback is looked up through the parent chain, so a node without a parent
    /// yields null unless a subclass overrides this.
    /// </summary>
    [CanBeNull]
    public virtual IComponentCallback ComponentCallback => ParentNodeBackEnd?.ComponentCallback;


    [NotNull]
    public UAPermissionAssignment MainNamespaceDefaultPermissionAssignment
    {
        get => _mainNamespaceDefaultPermissionAssignment;
        set
        {
            // The old value is kept so the change handler runs only on a real change. The same
            // check stops the downward cascade at children that already hold the value.
            UAPermissionAssignment oldValue = _mainNamespaceDefaultPermissionAssignment;
            _mainNamespaceDefaultPermissionAssignment = value;
            if (_mainNamespaceDefaultPermissionAssignment != oldValue)
                OnMainNamespaceDefaultPermissionAssignmentChanged(oldValue);
        }
    }


    [NotNull]
    public string MainNamespaceUriString
    {
        get => _mainNamespaceUriString;
        set
        {
            string oldValue = _mainNamespaceUriString;
            _mainNamespaceUriString = value;
            if (_mainNamespaceUriString != oldValue)
                OnMainNamespaceUriStringChanged(oldValue);
        }
    }


    [CanBeNull]
    public new UAServerNodeBackEnd ParentNodeBackEnd => (UAServerNodeBackEnd) base.ParentNodeBackEnd;


    [CanBeNull]
    public UAServerNode ServerNode
    {
        [Pure]
        get => _serverNode;
    }


    [NotNull]
    public UAPermissionAssignment GetBasePermissionAssignment(UAPermissionsInheritanceType permissionsInheritanceType)
    {
        // Namespace returns the main namespace default. ParentNode returns the parent server
        // node's effective assignment. Any other value, or a missing parent or parent server node,
        // gives Empty.
        switch (permissionsInheritanceType)
        {
            default:
            {
                return UAPermissionAssignment.Empty;
            }
            case UAPermissionsInheritanceType.Namespace:
            {
                return MainNamespaceDefaultPermissionAssignment;
            }
            case UAPermissionsInheritanceType.ParentNode:
            {
                return ParentNodeBackEnd?.ServerNode?.EffectivePermissionAssignment ?? UAPermissionAssignment.Empty;
            }
        }
    }


    [NotNull]
    public UAQualifiedName MakeBrowseName()
    {
        return new UAQualifiedName(MainNamespaceUriString, Name);
    }


    [NotNull]
    public UANodeDescriptor MakeNodeDescriptor()
    {
        return new UANodeDescriptor(MakeNodeId(), MakeBrowsePath());
    }


    protected bool IsStarted { get; private set; }


    [NotNull]
    protected virtual UABrowsePath MakeBrowsePath()
    {
        // The root adds no element, so a path lists only the names below the root. For root >
        // Boiler > Temp, Boiler's path is Null plus one AnyHierarchical element for Boiler; Temp
        // copies that path and appends its own element.
        if (ParentNodeBackEnd is null)
        {
            return UABrowsePath.Null;
        }
        UABrowsePath path = new UABrowsePath(ParentNodeBackEnd.MakeBrowsePath());
        UABrowsePathElement element = new UABrowsePathElement
            (UABrowsePathElementType.AnyHierarchical, MakeBrowseName());
        path.AppendElement(element);
        return path;
    }


    [NotNull]
    protected virtual UANodeId MakeNodeId()
    {
        return new UANodeId(MainNamespaceUriString, MakeIdentifier());
    }


    protected override void OnNodeAdded(INodeBackEnd nodeBackEnd)
    {
        base.OnNodeAdded(nodeBackEnd);
        // This is a hard cast, so adding a back-end that is not a server node back-end throws
        // InvalidCastException. Otherwise the child inherits both namespace settings, and its
        // setters pass them on to its own children.
        var uaServerNodeBackEnd = (UAServerNodeBackEnd) nodeBackEnd;
        uaServerNodeBackEnd.MainNamespaceDefaultPermissionAssignment = MainNamespaceDefaultPermissionAssignment;
        uaServerNodeBackEnd.MainNamespaceUriString = _mainNamespaceUriString;
    }


    protected internal virtual void Start()
    {
        ((IUAGenericServerModel)ServerNode)?.RaiseStart();
        // IsStarted turns true only after the start event returns, so start handlers still see it
        // false. Stop clears it before raising its event, so stop handlers see false as well.
        IsStarted = true;
    }


    protected internal virtual void Stop()
    {
        IsStarted = false;
        ((IUAGenericServerModel)ServerNode)?.RaiseStop();
    }


    [NotNull]
    private string MakeIdentifier()
    {
        // Walks from this node up to the root, prepending the name of each node that has a parent,
        // so the root's name is left out. For root > Boiler > Temp the list becomes [Boiler, Temp]
        // and the result is Boiler.Temp. Each name has '.' and '&' escaped before the join.
        List<string> elementsList = new List<string>();
        NodeBackEnd ancestorBackEnd = this;
        do
        {
            NodeBackEnd parentBackEnd = ancestorBackEnd.ParentNodeBackEnd;
            if (parentBackEnd != null /* Exclude root from identifier */)
                elementsList.Insert(0, ancestorBackEnd.Name);
            ancestorBackEnd = parentBackEnd;
        } while (ancestorBackEnd != null);
        return string.Join(".",
            elementsList.Select(s => CharacterEscaped.Ampersand.ReplaceByEscapeSequence(".&", s)));
    }


    #region ObjectInvariant

    [JetBrains.Annotations.UsedImplicitlyAttribute]
    private void ObjectInvariant()
    {
    }

    #endregion

    private void OnMainNamespaceDefaultPermissionAssignmentChanged([NotNull] UAPermissionAssignment oldValue)
    {
        // The server node recomputes its effective permissions first. Then each child whose value
        // differs takes the new default and repeats this step for its own subtree.
        ServerNode?.UpdateEffectivePermissionAssignment();
        foreach (UAServerNodeBackEnd serverNodeBackEnd in NodeBackEndList)
        {
            serverNodeBackEnd.MainNamespaceDefaultPermissionAssignment = MainNamespaceDefaultPermissionAssignment;
        }
    }

    private void OnMainNamespaceUriStringChanged([NotNull] string oldValue)
    {
        foreach (UAServerNodeBackEnd serverNodeBackEnd in NodeBackEndList)
        {
            serverNodeBackEnd.MainNamespaceUriString = MainNamespaceUriString;
        }
    }

    /// <summary>
    /// Both fields start non-null, so the NotNull getters hold before a parent pushes its values on
    /// adding.
    /// </summary>
    [NotNull]
    private UAPermissionAssignment _mainNamespaceDefaultPermissionAssignment = UAPermissionAssignment.Empty;

    [NotNull]
    private string _mainNamespaceUriString = "";

}
}
