using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// Filter operators.
    /// </summary>
    [ComVisible(true)]
    [Description("Filter operator to be evaluated.")]
    [Designable]
    [Guid("8095F877-5AE6-4E17-99C1-9951A6FA90E0")]
    public enum UAFilterOperator
    {
        /// <summary>No operator.</summary>
        [Description("No operator.")]
        None = 0,

        /// <summary>Equals operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is equal to operand[1].")]
        Equals = 1,

        /// <summary>IsNull operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is a null value.")]
        IsNull = 2,

        /// <summary>GreaterThan operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater than operand[1].")]
        GreaterThan = 3,

        /// <summary>LessThan operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is less than operand[1].")]
        LessThan = 4,

        /// <summary>GreaterThanOrEqual operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater than or equal to operand[1].")]
        GreaterThanOrEqual = 5,

        /// <summary>LessThanOrEqual operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is less than or equal to operand[1].")]
        LessThanOrEqual = 6,

        /// <summary>Like operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] matches a pattern defined by operand[1].")]
        Like = 7,

        /// <summary>Not operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is FALSE.")]
        Not = 8,

        /// <summary>Between operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
        Between = 9,

        /// <summary>InList operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
        InList = 10,

        /// <summary>And operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] and operand[1] are TRUE.")]
        And = 11,

        /// <summary>Or operator.</summary>
        [Category("Basic")]
        [Description("TRUE if operand[0] or operand[1] are TRUE.")]
        Or = 12,

        /// <summary>Cast operator.</summary>
        [Category("Basic")]
        [Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId")]
        Cast = 13,

        /// <summary>InView operator.</summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is contained in the View defined by operand[0].")]
        InView = 14,

        /// <summary>OfType operator.</summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
        OfType = 15,

        /// <summary>RelatedTo operator.</summary>
        [Category("Complex")]
        [Description("TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by the Reference type defined in Operand[2].")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId")]
        RelatedTo = 16,

        /// <summary>BitwiseAnd operator.</summary>
        [Category("Basic")]
        [Description("The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).")]
        BitwiseAnd = 17,

        /// <summary>BitwiseOr operator.</summary>
        [Category("Basic")]
        [Description("The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).")]
        BitwiseOr = 18,

    }
}
