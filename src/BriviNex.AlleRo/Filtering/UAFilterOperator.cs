using System.ComponentModel;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.Filtering
{

    /// <summary>
    /// Filter operator to be evaluated.
    /// </summary>
    [ComVisible(true), Description("Filter operator to be evaluated.")]
    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("OPC-UA Filter Operator")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("8095F877-5AE6-4E17-99C1-9951A6FA90E0")]
    public enum UAFilterOperator
    {
        #region Enumerated values

        /// <summary>
        /// No operator.
        /// </summary>
        [Description("No operator.")]
        None = 0,

        /// <summary>
        /// TRUE if operand[0] is equal to operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is equal to operand[1].")]
        Equals = 1,

        /// <summary>
        /// TRUE if operand[0] is a null value.
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is a null value.")]
        IsNull = 2,

        /// <summary>
        /// TRUE if operand[0] is greater than operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater than operand[1].")]
        GreaterThan = 3,

        /// <summary>
        /// TRUE if operand[0] is less than operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is less than operand[1].")]
        LessThan = 4,

        /// <summary>
        /// TRUE if operand[0] is greater than or equal to operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater than or equal to operand[1].")]
        GreaterThanOrEqual = 5,

        /// <summary>
        /// TRUE if operand[0] is less than or equal to operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is less than or equal to operand[1].")]
        LessThanOrEqual = 6,

        /// <summary>
        /// TRUE if operand[0] matches a pattern defined by operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] matches a pattern defined by operand[1].")]
        Like = 7,

        /// <summary>
        /// TRUE if operand[0] is FALSE.
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is FALSE.")]
        Not = 8,

        /// <summary>
        /// TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
        Between = 9,

        /// <summary>
        /// TRUE if operand[0] is equal to one or more of the remaining operands.
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
        InList = 10,

        /// <summary>
        /// TRUE if operand[0] and operand[1] are TRUE.
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] and operand[1] are TRUE.")]
        And = 11,

        /// <summary>
        /// TRUE if operand[0] or operand[1] are TRUE.
        /// </summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] or operand[1] are TRUE.")]
        Or = 12,

        /// <summary>
        /// Converts operand[0] to a value with a data type with a NodeId identified by operand[1].
        /// </summary>
        [Category("Basic")]
        [Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
        Cast = 13,

        /// <summary>
        /// TRUE if the target Node is contained in the View defined by operand[0].
        /// </summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is contained in the View defined by operand[0].")]
        InView = 14,

        /// <summary>
        /// TRUE if the target Node is of type operand[0] or of a subtype of operand[0].
        /// </summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
        OfType = 15,

        /// <summary>
        /// TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by the Reference type defined in Operand[2].
        /// </summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by the Reference type defined in Operand[2].")]
        RelatedTo = 16,

        /// <summary>
        /// The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).
        /// </summary>
        [Category("Basic")]
        [Description("The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).")]
        BitwiseAnd = 17,

        /// <summary>
        /// The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).
        /// </summary>
        [Category("Basic")]
        [Description("The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).")]
        BitwiseOr = 18,

        #endregion
    }
}
