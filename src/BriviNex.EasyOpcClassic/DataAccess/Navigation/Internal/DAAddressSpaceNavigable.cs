using JetBrains.Annotations;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.OperationModel;
namespace BriviNex.EasyOpc.DataAccess.Navigation.Internal;


/// <summary>
/// A navigable address space of an <see cref="IEasyDAClient"/>.
/// </summary>
///
[Facet("BriviNex.EasyOpc.DataAccess.Forms.Navigation.DAAddressSpaceNavigablePresentation, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "BriviNex.BaseLib.Forms.Navigation.INavigablePresentation, BriviNex.BaseLibForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[ComVisible(false)]
public class DAAddressSpaceNavigable: INavigable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    ///
    /// <param name="getClientFunction">A function that provides an <see cref="IEasyDAClient"/> to use.</param>
    /// 
    public DAAddressSpaceNavigable([NotNull] Func<IEasyDAClient> getClientFunction)
    {
        Always.RequiresNotNull(getClientFunction);
        this.GetClientFunction = getClientFunction;
    }


    /// <summary>
    /// A function that provides an <see cref="IEasyDAClient"/> to use.
    /// </summary>
    ///
    [NotNull]
    public Func<IEasyDAClient> GetClientFunction { get; }


    /// <summary>
    /// Create a filter so it is possible to obtain a specific set of references.
    /// </summary>
    /// 
    /// <param name="node">The node for which the reference filter is to be created.</param>
    /// 
    /// <returns>The node reference filter.</returns>
    ///
    public object CreateNodeReferenceFilter(INavigableNode node)
    {
        Always.RequiresNotNull(node);

        // References are never filtered here, so a placeholder object is returned;
        // GetNodeReferences ignores it but still requires it to be non-null.
        return ObjectUtilities.Dummy;
    }


    /// <summary>
    /// Get the node's defined references.
    /// </summary>
    /// 
    /// <param name="node">The node which is to be queried.</param>
    /// <param name="referenceDirection">The direction of the references to find.</param>
    /// <param name="referenceFilter">A filter object, as created by <see cref="CreateNodeReferenceFilter"/>.</param>
    /// 
    /// <returns>The defined node references. Returns <b>null</b> if the node is not a type that this method recognizes.</returns>
    ///
    public ValueResult<IReadOnlyList<INavigableReference>>? GetNodeReferences(INavigableNode node, NavigableReferenceDirections referenceDirection, object referenceFilter)
    {
        Always.RequiresNotNull(node);
        Always.RequiresNotNull(referenceFilter);
        // parameter not used: referenceFilter

        var daNode = node as DAAddressSpaceNode;
        if (daNode is null)
        {
            // A null result, rather than a failure, tells the caller that this navigable does not
            // recognise the node type.
            return null;
        }

        var referenceList = new List<DAAddressSpaceReference>();
        if (referenceDirection != NavigableReferenceDirections.Forward)
        {
            // Only forward references are produced; every other direction gets an empty successful
            // list.
            return ValueResult.Success<IReadOnlyList<INavigableReference>>(referenceList);
        }

        // Don't support references from properties yet
        if (daNode.IsProperty)
        {
            // Property nodes end the walk: they report no children.
            return ValueResult.Success<IReadOnlyList<INavigableReference>>(referenceList);
        }

        ServerDescriptor serverDescriptor = daNode.ServerDescriptor;
        DANodeDescriptor parentNodeDescriptor = daNode.NodeDescriptor;
        // The client is fetched again on each call, so the function can hand out a different
        // client over time.
        IEasyDAClient client = GetClientFunction();

        if (daNode.IsLeaf)
        {
            // Leaf node
            DAPropertyElementCollection propertyElements;
            try
            {
                propertyElements = client.BrowseProperties(serverDescriptor, parentNodeDescriptor);
            }
            catch (OpcException exception)
            {
                // Browse errors come back as a failure result holding the inner exception instead
                // of propagating, so one unreachable node does not stop navigation.
                return ValueResult.Failure<IReadOnlyList<INavigableReference>>(exception.InnerException);
            }
            referenceList =
                propertyElements
                .Select(element => new DAAddressSpaceReference(serverDescriptor, parentNodeDescriptor, element))
                .ToList();
        }
        // This is not an else: a node that is both leaf and branch has its property list replaced
        // by its child nodes.
        if (daNode.IsBranch)
        {
            // Branch node
            var browseParameters = DABrowseParameters.Empty;
            DANodeElementCollection childNodeElements;
            try
            {
                childNodeElements = client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            }
            catch (OpcException exception)
            {
                return ValueResult.Failure<IReadOnlyList<INavigableReference>>(exception.InnerException);
            }

            referenceList =
                childNodeElements
                .Select(element => new DAAddressSpaceReference(serverDescriptor, (DANodeDescriptor)element, element))
                .ToList();
        }

        return ValueResult.Success<IReadOnlyList<INavigableReference>>(referenceList);
    }


    /// <summary>
    /// Obtain a node representing a target of a navigable reference.
    /// </summary>
    /// <param name="reference">The reference whose target will be returned.</param>
    /// 
    /// <returns>
    /// A navigable node corresponding to the target of the input navigable reference.
    /// Returns <b>null</b> if the reference has no target, or if the reference is not a reference that this method recognizes.
    /// </returns>
    ///
    public INavigableNode? GetReferenceTargetNode(INavigableReference reference)
    {
        Always.RequiresNotNull(reference);

        var daReference = reference as DAAddressSpaceReference;
        if (daReference is null)
        {
            return null;
        }

        // A reference built from a property element becomes a property node attached to the owning
        // node's descriptor.
        if (daReference.PropertyElement is not null)
        {
            return new DAAddressSpaceNode(
                daReference.ServerDescriptor, daReference.NodeDescriptor, (DAPropertyDescriptor)daReference.PropertyElement)
            {
                DisplayName = daReference.PropertyElement.DescriptorString,
                IsProperty = true
            };
        }

        // Without a node element, branch and leaf both default to true, so the target can still be
        // expanded and its properties browsed.
        return new DAAddressSpaceNode(daReference.ServerDescriptor, daReference.NodeDescriptor)
        {
            DisplayName = daReference.NodeElement?.Name,
            IsBranch = daReference.NodeElement?.IsBranch ?? true,
            IsLeaf = daReference.NodeElement?.IsLeaf ?? true
        };
    }


    /// <summary>
    /// Object invariant method.
    /// </summary>
    ///
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

} // class DAAddressSpaceNavigable
