#nullable enable

using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region _UAAttributeOperand Interface

    /// <summary>
    /// Interface defining members of type <c>UAAttributeOperand</c> that are visible from COM.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("4E62FCC7-D7FB-4459-8BDD-AAC147F07630")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAFilterOperand))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Reflected)]
    [Description("An operand consisting of an attribute of a node in a type, with optional relative path and alias.")]
    public interface _UAAttributeOperand
    {
        #region object

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.CanBeNull]
        [Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0),BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [JetBrains.Annotations.CanBeNull]
        [Description("The display string for the current object.")]
        string DisplayString { get; }

        #endregion

        #region ICloneable (IClone)

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region UAFilterOperand

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        [Description("The total number of content filter elements. -1 when it cannot be determined.")]
        int TotalElements { get; }

        #endregion

        #region UAAttributeOperand

        /// <summary>
        /// Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.")]
        string AliasName { get; [param: JetBrains.Annotations.CanBeNull]set; }

        /// <summary>
        /// The attribute operand in form of an argument string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("The attribute operand in form of an argument string.")]
        string ArgumentString { get; }

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        [Description("Attribute Id. Identifies an attribute of a node.")]
        BriviNex.EasyOpc.UA.UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        [Description("List of index ranges for individual array dimensions.")]
        BriviNex.EasyOpc.UA.UAIndexRangeList IndexRangeList { get; set; }

        /// <summary>
        /// Determines whether the attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        [Description("Determines whether the attribute operand is null, i.e. specifies no type ID.")]
        bool IsNull { get; }

        /// <summary>
        /// A relative path to a node.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        [Description("A relative path to a node.")]
        BriviNex.EasyOpc.UA.Navigation.UABrowsePathElementCollection RelativePath { get; set; }

        /// <summary>
        /// Node ID (descriptor) of a type definition.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [Description("Node ID (descriptor) of a type definition.")]
        BriviNex.EasyOpc.UA.UANodeDescriptor TypeId { get; set; }

        #endregion
    }

    #endregion
}
