using System;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
    /// <summary>
    /// Represents an address space reference to one item.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    /// <seealso cref="BriviNex.BaseLib.Navigation.Internal.INavigableReference" />
    internal class UAAddressSpaceReference : BriviNex.BaseLib.Navigation.Internal.INavigableReference
    {
        /// <summary>A constructor.</summary>
        public UAAddressSpaceReference([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string displayName, [NotNull] UANodeDescriptor nodeDescriptor, UANodeClass nodeClass, [CanBeNull] string nodeDisplayName)
        {
            DisplayName = displayName;
            EndpointDescriptor = endpointDescriptor;
            NodeClass = nodeClass;
            NodeDescriptor = nodeDescriptor;
            NodeDisplayName = nodeDisplayName;
        }

        /// <summary>A constructor.</summary>
        public UAAddressSpaceReference([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeElement nodeElement)
        {
            // Here the display name is taken from the reference type identifier, not from the
            // node; the node's own name goes to NodeDisplayName.
            DisplayName = nodeElement.ReferenceTypeId.ToString();
            EndpointDescriptor = endpointDescriptor;
            NodeClass = nodeElement.NodeClass;
            // The node element itself serves as the node descriptor, so both properties refer to
            // the same object.
            NodeDescriptor = nodeElement;
            NodeDisplayName = nodeElement.DisplayName;
            // Only this constructor sets NodeElement; instances built from separate descriptor
            // values leave it null.
            NodeElement = nodeElement;
        }

        /// <summary>Gets the display name of this instance.</summary>
        /// <value>The display name of this instance.</value>
        [NotNull]
        public string DisplayName { get; }

        /// <summary>Gets the endpoint descriptor.</summary>
        /// <value>The endpoint descriptor.</value>
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>Gets the node class.</summary>
        /// <value>The node class.</value>
        public UANodeClass NodeClass { get; }

        /// <summary>Gets the node descriptor.</summary>
        /// <value>The node descriptor.</value>
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }

        /// <summary>Gets the node display name.</summary>
        [CanBeNull]
        public string NodeDisplayName { get; }

        /// <summary>Gets the node element.</summary>
        /// <value>The node element.</value>
        [CanBeNull]
        public UANodeElement NodeElement { get; }

        /// <summary>Returns a string that represents the current <see cref="Object"/>. Implements: <see cref="Object.ToString"/>.</summary>
        /// <returns>A string that represents the current object.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Returns the reference's display name, which may differ from the node's display name.
            return DisplayName;
        }

        /// <summary>
        /// Found by name through reflection rather than called directly; removing or renaming it
        /// needs no change to callers shown here.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
