using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A runtime state of live-mapping an object to an OPC-DA node.
    /// </summary>
    /// <remarks>
    /// This state is returned from the <see cref="DAMapper.MapNode(object, DAMappingContext)"/>,
    /// and used with the individual methods of the <see cref="DAMapper"/> instance.
    /// </remarks>
    [ComVisible(false)]
    [DAType]
    public class DAMappedNode : CommonMappedNode
    {
        #region Public instance properties

        /// <summary>
        /// An object containing subscription parameters, such as the requested update rate.
        /// </summary>
        /// <value>
        /// The group parameters if defined, <b>null</b> otherwise.
        /// </value>
        ///
        [DefaultValue(null)]
        [CanBeNull]
        [Description("An object containing subscription parameters, such as the requested update rate.")]
        [MetaMember("GroupParameters")]
        public DAGroupParameters GroupParameters { get; set; }

        /// <summary>
        /// An enumeration of OPC-DA item mappings defined directly on the target object.
        /// </summary>
        /// <value>
        /// An enumeration of <see cref="DAItemMapping"/> items if any item mappings are defined
        /// directly on the target object, an empty enumeration if no item mappings were found,
        /// <b>null</b> if the <see cref="Mappings"/> property is <b>null</b>. The same order
        /// is used as the one in which the corresponding member fields occur within the target class type.
        /// </value>
        /// <remarks>
        /// This is a convenience property only. The set contains the mappings that are identical with
        /// elements of <see cref="Mappings"/> that are of type <see cref="DAItemMapping"/>.
        /// </remarks>
        ///
        [DefaultValue(null)]
        [CanBeNull]
        [Description("An enumeration of OPC-DA item mappings defined directly on the target object.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public System.Collections.Generic.IEnumerable<AbstractMapping> ItemMappings
        {
            // This is a lazy filter over Mappings, not a copy. Each enumeration sees the current
            // contents of Mappings, and the order of Mappings is kept. Null is returned only when
            // Mappings itself is null. A non-null Mappings with no item mappings yields an empty
            // sequence.
            get { return Mappings == null ? null : Mappings.Where(mapping => mapping is DAItemMapping); }
        }

        /// <summary>
        /// The descriptor of the OPC node involved in the operation.
        /// </summary>
        /// <value>
        /// OPC-DA node descriptor if defined and it is not the default, <b>null</b> otherwise.
        /// </value>
        ///
        [DefaultValue(null)]
        [CanBeNull]
        [Description("The descriptor of the OPC node involved in the operation.")]
        [MetaMember("NodeDescriptor")]
        public DANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// An enumeration of OPC-DA property mappings defined directly on the target object.
        /// </summary>
        /// <value>
        /// An enumeration of <see cref="DAPropertyMapping"/> items if any property mappings are defined
        /// directly on the target object, an empty enumeration if no property mappings were found,
        /// <b>null</b> if the <see cref="Mappings"/> property is <b>null</b>. The same order
        /// is used as the one in which the corresponding member fields occur within the target class type.
        /// </value>
        /// <remarks>
        /// This is a convenience property only. The set contains the mappings that are identical with
        /// elements of <see cref="Mappings"/> that are of type <see cref="DAPropertyMapping"/>.
        /// </remarks>
        ///
        [DefaultValue(null)]
        [CanBeNull]
        [Description("An enumeration of OPC-DA property mappings defined directly on the target object.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public System.Collections.Generic.IEnumerable<AbstractMapping> PropertyMappings
        {
            // This is the same lazy filter pattern as ItemMappings, selecting property mappings.
            // An element that is neither an item nor a property mapping appears in neither
            // sequence, so the two together need not cover Mappings. Results reflect Mappings at
            // enumeration time, not at property read.
            get { return Mappings == null ? null : Mappings.Where(mapping => mapping is DAPropertyMapping); }
        }

        /// <summary>
        /// The read parameters (such as data source or value age).
        /// </summary>
        /// <value>
        /// The read parameters if defined, <b>null</b> otherwise.
        /// </value>
        ///
        [DefaultValue(null)]
        [CanBeNull]
        [Description("The read parameters (such as data source or value age).")]
        [MetaMember("ReadParameters")]
        public DAReadParameters ReadParameters { get; set; }

        #endregion
    }
}
