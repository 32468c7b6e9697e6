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
    /// The filter criteria (an operator and its operands).
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("The filter criteria (an operator and its operands).")]
    [MembersFrom(typeof(_UAFilterOperand))]
    [Guid("21B7FB6A-3D73-466C-8E32-C6F0DC41B0B0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_UAContentFilterElementContract))]
    [InterfaceKind(ComInterfaceKind.NoAutomation)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAContentFilterElement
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

        /// <summary>
        /// Operands used by the selected operator.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UAFilterOperandCollection FilterOperands { [Description("Operands used by the selected operator.")] get; set; }

        /// <summary>
        /// Filter operator to be evaluated.
        /// </summary>
        UAFilterOperator FilterOperator { [Description("Filter operator to be evaluated.")] get; set; }

        /// <summary>
        /// Determines whether the content filter element contains any cycle.
        /// </summary>
        bool IsCyclic { [Description("Determines whether the content filter element contains any cycle.")] get; }

        #endregion
    }
}
