using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.InformationModel;
namespace BriviNex.EasyOpc.DataAccess.Navigation.Internal;


/// <summary>
/// A DA server address space reference.
/// </summary>
///
internal class DAAddressSpaceReference: INavigableReference
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor">The server descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="nodeElement">The node element.</param>
    ///
    public DAAddressSpaceReference([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DANodeElement nodeElement)
    {
        // Exactly one of NodeElement and PropertyElement is set, depending on the constructor
        // used; GetReferenceTargetNode checks PropertyElement first.
        ServerDescriptor = serverDescriptor;
        NodeDescriptor = nodeDescriptor;
        NodeElement = nodeElement;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor">The server descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="propertyElement">The property element.</param>
    ///
    public DAAddressSpaceReference([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAPropertyElement propertyElement)
    {
        // The node descriptor here is that of the owning node, not of the property.
        ServerDescriptor = serverDescriptor;
        NodeDescriptor = nodeDescriptor;
        PropertyElement = propertyElement;
    }


    /// <summary>
    /// Server descriptor.
    /// </summary>
    ///
    [NotNull]
    public ServerDescriptor ServerDescriptor { get; }


    /// <summary>
    /// NodeDescriptor.
    /// </summary>
    ///
    [NotNull]
    public DANodeDescriptor NodeDescriptor { get; }


    /// <summary>
    /// Node element.
    /// </summary>
    ///
    [CanBeNull]
    public DANodeElement? NodeElement { get; }


    /// <summary>
    /// Property element.
    /// </summary>
    ///
    [CanBeNull]
    public DAPropertyElement? PropertyElement { get; }


    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    ///
    /// <returns>
    /// A string that represents this instance.
    /// </returns>
    ///
    public override string ToString()
    {
        if (NodeElement is not null)
        {
            // Branch wins over leaf when a node element is both.
            if (NodeElement.IsBranch)
            {
                return "has branch";
            }

            if (NodeElement.IsLeaf)
            {
                return "has leaf";
            }
        }

        if (PropertyElement is not null)
        {
            return "has property";
        }

        // An empty string is returned when a node element is neither branch nor leaf.
        return String.Empty;
    }


    /// <summary>
    /// Object invariant method.
    /// </summary>
    ///
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


} // class DAAddressSpaceReference
