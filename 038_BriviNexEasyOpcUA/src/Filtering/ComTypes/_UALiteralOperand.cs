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
    /// An operand consisting of a literal value.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("An operand consisting of a literal value.")]
    [MembersFrom(typeof(_UAFilterOperand))]
    [Guid("06E71EF6-10D6-4978-A8FA-89ABA53238A1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_UALiteralOperandContract))]
    [InterfaceKind(ComInterfaceKind.NoAutomation)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UALiteralOperand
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
        /// Specifies the type that should be used with the value.
        /// </summary>
        [NotNull]
        Type ValueType { [Description("Specifies the type that should be used with the value.")] get; set; }

        /// <summary>
        /// The fully qualified name of the value type.
        ///   </summary>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        string ValueTypeFullName { [Description("The fully qualified name of the value type.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Specifies the type code that should be with the value.
        /// </summary>
        TypeCode ValueTypeCode { [Description("Specifies the type code that should be with the value.")] get; set; }

        /// <summary>
        /// A literal value.
        /// </summary>
        [CanBeNull]
        // ReSharper disable once InconsistentNaming
        object Value { [Description("A literal value.")] get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets a literal value.
        /// </summary>
        [Description("Sets a literal value.")]
        void SetValue([CanBeNull] Object value);

        #endregion
    }
}
