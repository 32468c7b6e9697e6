using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// Base class for different types of filter operands.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Base class for different types of filter operands.")]
    [MembersFrom(typeof(_Info))]
    [Guid("AB8DFD6E-2992-43A1-80A8-95D8A8CE77A3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_UAFilterOperandContract))]
    [InterfaceKind(ComInterfaceKind.NoAutomation)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAFilterOperand
    {
        #region Non-interface members

        #region Object and Value types basic functionality

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        ///   </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        /// <returns>
        /// The human readable string representation of the current object.
        ///   </returns>
        [DispId(0)] // DISPID_VALUE
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        ///   </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [return: NotNull]
        Object Clone();

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        int TotalElements { [Description("The total number of content filter elements. -1 when it cannot be determined.")] get; }

        #endregion
    }
}
