#nullable enable

using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region _UAContentFilterElement Interface

    /// <summary>
    /// Interface defining members of type <c>UAContentFilterElement</c> that are visible from COM.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("21B7FB6A-3D73-466C-8E32-C6F0DC41B0B0")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAFilterOperand))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Reflected)]
    [Description("The filter criteria (an operator and its operands).")]
    public interface _UAContentFilterElement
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

        #region UAContentFilterElement

        /// <summary>
        /// Operands used by the selected operator.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        [Description("Operands used by the selected operator.")]
        BriviNex.EasyOpc.UA.Filtering.UAFilterOperandCollection FilterOperands { get; set; }

        /// <summary>
        /// Filter operator to be evaluated.
        /// </summary>
        [Description("Filter operator to be evaluated.")]
        BriviNex.EasyOpc.UA.Filtering.UAFilterOperator FilterOperator { get; set; }

        /// <summary>
        /// Determines whether the content filter element contains any cycle.
        /// </summary>
        [Description("Determines whether the content filter element contains any cycle.")]
        bool IsCyclic { get; }

        #endregion
    }

    #endregion
}
