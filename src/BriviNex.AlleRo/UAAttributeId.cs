using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Id of an attribute in OPC UA address space.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("8EE73726-1F43-492A-89FD-01E0B5E9907E")]
    [Designable]
    [Description("Id of an attribute in OPC UA address space.")]
    public enum UAAttributeId
    {
        /// <summary>
        /// No attribute.
        /// </summary>
        [Description("No attribute.")]
        None = 0,

        // Attribute IDs

        /// <summary>
        /// The class of the node.
        /// </summary>
        [Description("The class of the node.")]
        NodeClass = 2,

        /// <summary>
        /// The canonical identifier for the node.
        /// </summary>
        [Description("The canonical identifier for the node.")]
        NodeId = 1,

        /// <summary>
        /// A non-localized, human readable name for the node.
        /// </summary>
        [Description("A non-localized, human readable name for the node.")]
        BrowseName = 3,

        /// <summary>
        /// Indicates which attributes are writeable by the current user.
        /// </summary>
        [Description("Indicates which attributes are writeable by the current user.")]
        UserWriteMask = 7,

        /// <summary>
        /// Indicates which attributes are writeable.
        /// </summary>
        [Description("Indicates which attributes are writeable.")]
        WriteMask = 6,

        /// <summary>
        /// A localized description for the node.
        /// </summary>
        [Description("A localized description for the node.")]
        Description = 5,

        /// <summary>
        /// A localized, human readable name for the node.
        /// </summary>
        [Description("A localized, human readable name for the node.")]
        DisplayName = 4,


        /// <summary>
        /// Indicates that forward and inverse references have the same meaning.
        /// </summary>
        [Description("Indicates that forward and inverse references have the same meaning.")]
        Symmetric = 9,

        /// <summary>
        /// Indicates that a type node may not be instantiated.
        /// </summary>
        [Description("Indicates that a type node may not be instantiated.")]
        IsAbstract = 8,

        /// <summary>
        /// The browse name for an inverse reference.
        /// </summary>
        [Description("The browse name for an inverse reference.")]
        InverseName = 10,

        /// <summary>
        /// Indicates that following forward references within a view will not cause a loop.
        /// </summary>
        [Description("Indicates that following forward references within a view will not cause a loop.")]
        ContainsNoLoops = 11,

        /// <summary>
        /// Indicates that the node can be used to subscribe to events.
        /// </summary>
        [Description("Indicates that the node can be used to subscribe to events.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        EventNotifier = 12,

        /// <summary>
        /// The value of a variable.
        /// </summary>
        [Description("The value of a variable.")]
        Value = 13,

        /// <summary>
        /// The node id of the data type for the variable value.
        /// </summary>
        [Description("The node id of the data type for the variable value.")]
        DataType = 14,

        /// <summary>
        /// The number of dimensions in the value.
        /// </summary>
        [Description("The number of dimensions in the value.")]
        ValueRank = 15,

        /// <summary>
        /// The length for each dimension of an array value.
        /// </summary>
        [Description("The length for each dimension of an array value.")]
        ArrayDimensions = 16,

        /// <summary>
        /// How a variable may be accessed.
        /// </summary>
        [Description("How a variable may be accessed.")]
        AccessLevel = 17,

        /// <summary>
        /// How a variable may be accessed after taking the users access rights into account.
        /// </summary>
        [Description("How a variable may be accessed after taking the user's access rights into account.")]
        UserAccessLevel = 18,

        /// <summary>
        /// Specifies (in milliseconds) how fast the server can reasonably sample the value for changes.
        /// </summary>
        [Description("Specifies (in milliseconds) how fast the server can reasonably sample the value for changes.")]
        MinimumSamplingInterval = 19,

        /// <summary>
        /// Specifies whether the server is actively collecting historical data for the variable.
        /// </summary>
        [Description("Specifies whether the server is actively collecting historical data for the variable.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        Historizing = 20,

        /// <summary>
        /// Whether the method can be called.
        /// </summary>
        [Description("Whether the method can be called.")]
        Executable = 21,

        /// <summary>
        /// Whether the method can be called by the current user.
        /// </summary>
        [Description("Whether the method can be called by the current user.")]
        UserExecutable = 22,

        /// <summary>
        /// The definition of the data type (a structure or an enumeration).
        /// </summary>
        [Description("The definition of the data type (a structure or an enumeration).")]
        DataTypeDefinition = 23,

        /// <summary>
        /// The permissions that apply to the node for all roles.
        /// </summary>
        [Description("The permissions that apply to the node for all roles.")]
        RolePermissions = 24,

        /// <summary>
        /// The permissions that apply to the node for the roles of the current session.
        /// </summary>
        [Description("The permissions that apply to the node for the roles of the current session.")]
        UserRolePermissions = 25,

        /// <summary>
        /// The access restrictions that apply to the node.
        /// </summary>
        [Description("The access restrictions that apply to the node.")]
        AccessRestrictions = 26,

        /// <summary>
        /// The extended access level of the variable.
        /// </summary>
        [Description("The extended access level of the variable.")]
        AccessLevelEx = 27,

        /// <summary>
        /// The value does not come from (or go to) an attribute of a node.
        /// </summary>
        [Description("The value does not come from (or go to) an attribute of a node.")]
        Undefined = None,

        /// <summary>
        /// Not a valid attribute.
        /// </summary>
        [Description("Not a valid attribute.")]
        Invalid = -1,
    }
}
