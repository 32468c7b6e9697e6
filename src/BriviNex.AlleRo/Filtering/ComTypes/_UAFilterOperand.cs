#nullable enable

using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region _UAFilterOperand Interface

    /// <summary>
    /// Interface defining members of type <c>UAFilterOperand</c> that are visible from COM.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("AB8DFD6E-2992-43A1-80A8-95D8A8CE77A3")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Reflected)]
    [Description("Base class for different types of filter operands.")]
    public interface _UAFilterOperand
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
    }

    #endregion
}
