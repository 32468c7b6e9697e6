using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Information about a node that has been reached by browsing.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUANodeElementContract))]
    public interface IUANodeElement
    {
        /// <summary>
        /// Browse name of the node (this string is intended for programmatic use).
        /// </summary>
        [DefaultValue(typeof(UAQualifiedName), "")]
        [Description("Browse name of the node (this string is intended for programmatic use).")]
        [NotNull]
        UAQualifiedName BrowseName
        {
            // Getters on this interface are marked Pure, so Code Contracts conditions may call
            // them; implementations must not change state here.
            [Pure]
            get;
        }

        /// <summary>
        /// Specifies the browse path for the OPC-UA node.
        /// </summary>
        [DefaultValue(typeof(UABrowsePath), "")]
        [Description("Specifies the browse path for the OPC-UA node.")]
        [NotNull]
        UABrowsePath BrowsePath
        {
            // Never null; an empty path is its default.
            [Pure]
            get;
        }

        /// <summary>
        /// Node Id of this node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Node Id of this node.")]
        [NotNull]
        UANodeId NodeId
        {
            // Never null; a node without an id is represented by an empty UANodeId, not null.
            [Pure]
            get;
        }

        /// <summary>
        /// The node has been reached by following a forward reference.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("The node has been reached by following a forward reference.")]
        bool IsForward
        {
            // False means the node was reached through an inverse reference.
            [Pure]
            get;
        }

        /// <summary>
        /// The display name of the node (this string is localized and intended to be human readable).
        /// </summary>
        [DefaultValue("")]
        [Description("The display name of the node (this string is localized and intended to be human readable).")]
        [NotNull]
        string DisplayName
        {
            // Never null; empty is the default when the server gives no display name.
            [Pure]
            get;
        }

        /// <summary>
        /// The class of the node.
        /// </summary>
        [DefaultValue(UANodeClass.None)]
        [Description("The class of the node.")]
        UANodeClass NodeClass
        {
            // None is the default. Being a flags enum, a browsed node normally carries exactly one
            // class bit.
            [Pure]
            get;
        }

        /// <summary>
        /// Type Id of the reference that was used to reach the node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Type Id of the reference that was used to reach the node.")]
        [NotNull]
        UANodeId ReferenceTypeId
        {
            // Never null; empty by default.
            [Pure]
            get;
        }

        /// <summary>
        /// Type Id of the type of this node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Type Id of the type of this node.")]
        [NotNull]
        UANodeId TypeDefinition
        {
            // Never null; empty by default.
            [Pure]
            get;
        }
    }
}
