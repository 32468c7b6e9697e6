/*
 * Builds the parts of a content filter: one factory family per filter operator, which yields
 * filter elements, plus factories for literal, attribute and simple attribute operands. Each
 * operator has a core overload that takes only UAFilterOperand arguments, checks each for null and
 * fills a UAContentFilterElementBuilder for that operator with the operands in argument order. The
 * other overloads accept plain objects in some positions, wrap each with Literal and forward, so
 * every element ends up built by its core overload. Attribute and SimpleAttribute parse an escaped
 * relative browse path string with the standard parser and supply attribute Value and an empty
 * index range list when those are omitted. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Navigation.Parsing;

namespace BriviNex.EasyOpc.UA.Filtering;

/// <summary>
/// Elements of <see cref="UAContentFilter"/>.
/// </summary>

[ComVisible(false)]
public static class UAFilterElements
{
    /// <summary>
    /// Element And.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] and operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement And(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        // Only the operand argument is guarded: the literal side may be null, because Literal
        // accepts a null value and still returns an operand. The forwarded call checks operand1
        // again.
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Wrapping makes the value operand[0]. For example, And(true, x) builds an And element
        // whose operands are [Literal(true), x] in that order.
        return And(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element And.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] and operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement And(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        // Mirror of the overload above: here the plain value goes second and becomes operand[1].
        Always.RequiresNotNull(operand0, nameof(operand0));

        // And(x, false) yields [x, Literal(false)]. The literal's declared type is object, because
        // the one-argument Literal is used.
        return And(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element And.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] and operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement And(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        // Every And chain ends here. A bare null argument never reaches the literal overloads: C#
        // overload resolution prefers this all-operand overload for it, and these guards reject
        // it. To put a null value in a slot, cast it to object or pass Literal(null).
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // The collection initializer calls the builder's Add once per operand in source order, so
        // operand0 stays first. The builder is returned where a UAContentFilterElement is
        // expected, so its type must derive from or convert to that element type.
        return new UAContentFilterElementBuilder(UAFilterOperator.And)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="relativeBrowsePathString">Relative browse path string.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>\s=Device1.Temp</c> needs to be passed as <c>\\s\=Device1\.Temp</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UAAttributeOperand Attribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string relativeBrowsePathString
        )
    {
        // The guards run at each level of the chain, so a null is reported by the overload the
        // caller actually used.
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));

        // Omitting the attribute id selects the Value attribute. The three-argument overload then
        // adds the empty index range list.
        return Attribute(typeId, relativeBrowsePathString, UAAttributeId.Value);
    }

    /// <summary>
    /// Attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="relativeBrowsePathString">Relative browse path string.</param>
    /// <param name="attributeId">Attribute Id.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>\s=Device1.Temp</c> needs to be passed as <c>\\s\=Device1\.Temp</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UAAttributeOperand Attribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string relativeBrowsePathString,
        UAAttributeId attributeId
        )
    {
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));

        // An empty list is passed rather than null because the four-argument overload's guard
        // requires a list.
        return Attribute(typeId, relativeBrowsePathString, attributeId, UAIndexRangeList.Empty);
    }

    /// <summary>
    /// Attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="relativeBrowsePathString">Relative browse path string.</param>
    /// <param name="attributeId">Attribute Id.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>\s=Device1.Temp</c> needs to be passed as <c>\\s\=Device1\.Temp</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UAAttributeOperand Attribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string relativeBrowsePathString,
        UAAttributeId attributeId,
        [NotNull] [ItemNotNull]
            UAIndexRangeList indexRangeList
        )
    {
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));
        // The guard covers the list itself and, per its ItemNotNull annotation, its entries. It
        // runs before parsing, so a null argument is reported before the parser runs.
        Always.RequiresAllNotNull(indexRangeList, nameof(indexRangeList));

        // Parsing happens here, so a malformed or wrongly escaped path surfaces from this call as
        // the declared UABrowsePathFormatException before any operand exists. Following the
        // remarks, a name containing a slash such as A/B has to be written A\/B.
        var browsePath = UABrowsePathParser.Standard.ParseRelative(relativeBrowsePathString);
        // The full parsed relative path is kept, together with the type id, attribute id and index
        // ranges.
        return new UAAttributeOperand(typeId, browsePath, attributeId, indexRangeList);
    }

    /// <summary>
    /// Element Between.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
    [NotNull]
    public static UAContentFilterElement Between(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1,
        [NotNull]
            UAFilterOperand operand2
        )
    {
        // The operands that are objects of type UAFilterOperand are guarded. A null literal value
        // is allowed and becomes a null-valued literal.
        Always.RequiresNotNull(operand1, nameof(operand1));
        Always.RequiresNotNull(operand2, nameof(operand2));

        // Between(5, lo, hi) builds [Literal(5), lo, hi], so the constant is the value tested
        // against the two bounds.
        return Between(Literal(literalValue0), operand1, operand2);
    }

    /// <summary>
    /// Element Between.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
    [NotNull]
    public static UAContentFilterElement Between(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1,
        [CanBeNull]
            object literalValue2
        )
    {
        // Both bounds are plain values here, so only the tested operand needs a guard.
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Between(x, 0, 100) builds [x, Literal(0), Literal(100)]. Per the Description it is TRUE
        // when 0 <= x <= 100, so both ends are inclusive.
        return Between(operand0, Literal(literalValue1), Literal(literalValue2));
    }

    /// <summary>
    /// Element Between.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
    [NotNull]
    public static UAContentFilterElement Between(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1,
        [NotNull]
            UAFilterOperand operand2
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand2, nameof(operand2));

        // Only the lower bound is a constant: Between(x, 0, hi) builds [x, Literal(0), hi].
        return Between(operand0, Literal(literalValue1), operand2);
    }

    /// <summary>
    /// Element Between.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
    [NotNull]
    public static UAContentFilterElement Between(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1,
        [CanBeNull]
            object literalValue2
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Only the upper bound is a constant: Between(x, lo, 100) builds [x, lo, Literal(100)].
        return Between(operand0, operand1, Literal(literalValue2));
    }

    /// <summary>
    /// Element Between.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
    [NotNull]
    public static UAContentFilterElement Between(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1,
        [NotNull]
            UAFilterOperand operand2
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));
        // All three operands are required, because the element always holds exactly three.
        Always.RequiresNotNull(operand2, nameof(operand2));

        // Position decides meaning: operand1 is the lower bound and operand2 the upper one.
        // Between(x, 100, 0) would ask for a value that is both at least 100 and at most 0, which
        // no value satisfies.
        return new UAContentFilterElementBuilder(UAFilterOperator.Between)
        {
            operand0,
            operand1,
            operand2
        };
    }

    /// <summary>
    /// Element BitwiseAnd.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseAnd(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        // As in the other two-operand families, a null constant is allowed in the literal slot.
        Always.RequiresNotNull(operand1, nameof(operand1));

        // BitwiseAnd(0x0F, x) wraps 0x0F as a boxed Int32 with declared type object, so the
        // constant's width is that of int.
        return BitwiseAnd(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element BitwiseAnd.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseAnd(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // BitwiseAnd(x, 0xFF) builds [x, Literal(0xFF)]. The operation is symmetric, so the slot a
        // mask takes does not change the bits that result.
        return BitwiseAnd(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element BitwiseAnd.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise And operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseAnd(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Per the Description the result is an integer rather than TRUE or FALSE, sized to the
        // wider of the two operands.
        return new UAContentFilterElementBuilder(UAFilterOperator.BitwiseAnd)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element BitwiseOr.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseOr(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Forwards with the constant as operand[0], for example BitwiseOr(0x80, x).
        return BitwiseOr(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element BitwiseOr.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseOr(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // BitwiseOr(x, 0x01) builds [x, Literal(0x01)].
        return BitwiseOr(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element BitwiseOr.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the two operands where both have been converted to the same size (largest of the two operands).")]
    [NotNull]
    public static UAContentFilterElement BitwiseOr(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Like BitwiseAnd, the result is an integer as wide as the wider operand.
        return new UAContentFilterElementBuilder(UAFilterOperator.BitwiseOr)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element Cast.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Cast(
        [CanBeNull]
            object literalValue0,
        [CanBeNull]
            object literalValue1
        )
    {
        // Unlike most families, Cast also has an overload where both arguments are plain values.
        // It has no guard, because Literal accepts null.
        return Cast(Literal(literalValue0), Literal(literalValue1));
    }

    /// <summary>
    /// Element Cast.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Cast(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // The value being converted is a constant, and the target type comes from an existing
        // operand.
        return Cast(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element Cast.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Cast(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Typical form: the value comes from an operand, and operand[1] is a constant that
        // identifies the target data type by its NodeId, per the Description.
        return Cast(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element Cast.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Cast(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Order matters: operand0 is converted and operand1 names the type. Swapping them would
        // try to convert the type identifier itself.
        return new UAContentFilterElementBuilder(UAFilterOperator.Cast)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element Equals.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement Equals(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        // There is no overload here taking two plain values. A call such as Equals(a, b) with both
        // arguments typed as object binds to the inherited static object.Equals and returns a
        // bool, not an element.
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Equals(5, x) builds [Literal(5), x].
        return Equals(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element Equals.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement Equals(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Equals(x, "Idle") builds [x, Literal("Idle")] with declared type object.
        return Equals(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element Equals.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement Equals(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // The element has exactly two operands, in the order given.
        return new UAContentFilterElementBuilder(UAFilterOperator.Equals)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element GreaterThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThan(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // The constant is on the left: GreaterThan(10, x) is TRUE when 10 > x.
        return GreaterThan(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element GreaterThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThan(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // The constant is on the right: GreaterThan(x, 10) is TRUE when x > 10. That is the
        // opposite test from the overload above, because operand order decides the comparison.
        return GreaterThan(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element GreaterThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThan(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Operand order decides which side is the larger one, and the builder keeps it.
        return new UAContentFilterElementBuilder(UAFilterOperator.GreaterThan)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element GreaterThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThanOrEqual(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // GreaterThanOrEqual(0, x) is TRUE when 0 >= x.
        return GreaterThanOrEqual(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element GreaterThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThanOrEqual(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // GreaterThanOrEqual(x, 0) is TRUE when x >= 0, so it includes x = 0, unlike GreaterThan.
        return GreaterThanOrEqual(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element GreaterThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is greater than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement GreaterThanOrEqual(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Two operands, left side first.
        return new UAContentFilterElementBuilder(UAFilterOperator.GreaterThanOrEqual)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element InList.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to one or more of the remaining operands.")]
    [NotNull]
    public static UAContentFilterElement InList(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            IEnumerable<UAFilterOperand> remainingOperands
        )
    {
        // Only the sequence is checked here. Its items are not enumerated until the builder reads
        // them.
        Always.RequiresNotNull(remainingOperands, nameof(remainingOperands));

        // The constant becomes operand[0], the value looked up among the remaining operands.
        return InList(Literal(literalValue0), remainingOperands);
    }

    /// <summary>
    /// Element InList.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to one or more of the remaining operands.")]
    [NotNull]
    public static UAContentFilterElement InList(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            IEnumerable<object> remainingLiteralValues
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(remainingLiteralValues, nameof(remainingLiteralValues));

        // Select is lazy, so each value is wrapped only when the builder enumerates the sequence,
        // and a null item becomes a null-valued literal. InList(x, new object[] { 1, 2, 3 })
        // builds [x, Literal(1), Literal(2), Literal(3)].
        return InList(operand0,
            remainingLiteralValues.Select(item => Literal(item)));
    }

    /// <summary>
    /// Element InList.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to one or more of the remaining operands.")]
    [NotNull]
    public static UAContentFilterElement InList(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            IEnumerable<UAFilterOperand> remainingOperands
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(remainingOperands, nameof(remainingOperands));

        // One(operand0) followed by Concat keeps operand0 in front of the rest. Because the
        // operand count varies, the sequence goes to the builder's constructor instead of a fixed
        // collection initializer. An empty remainder leaves an element with operand0 alone.
        return new UAContentFilterElementBuilder(UAFilterOperator.InList,
            EnumerableUtilities.One(operand0).Concat(remainingOperands));
    }

    /// <summary>
    /// Element InList.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is equal to one or more of the remaining operands.")]
    [NotNull]
    public static UAContentFilterElement InList(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull] [ItemNotNull]
            params UAFilterOperand[] remainingOperandArray
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        // The guard covers the array and, per its ItemNotNull annotation, each entry.
        Always.RequiresAllNotNull(remainingOperandArray, nameof(remainingOperandArray));

        // The cast is required: passing the array as it stands would bind to this same params
        // overload in its normal form and recurse. Viewed as IEnumerable, it selects the sequence
        // overload.
        return InList(operand0, (IEnumerable<UAFilterOperand>) remainingOperandArray);
    }

    /// <summary>
    /// Element InView.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is contained in the View defined by operand[0].")]
    [NotNull]
    public static UAContentFilterElement InView(
        [CanBeNull]
            object literalValue0)
    {
        // The view is given as a constant, such as an identifier of the view node, and becomes the
        // single operand.
        return InView(Literal(literalValue0));
    }

    /// <summary>
    /// Element InView.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is contained in the View defined by operand[0].")]
    [NotNull]
    public static UAContentFilterElement InView(
        [NotNull]
            UAFilterOperand operand0)
    {
        // InView, IsNull, Not and OfType each take exactly one operand.
        Always.RequiresNotNull(operand0, nameof(operand0));

        // The element holds only the view operand. The node under test is not an operand; per the
        // Description, it is the target Node the filter is applied to.
        return new UAContentFilterElementBuilder(UAFilterOperator.InView)
        {
            operand0
        };
    }

    /// <summary>
    /// Element IsNull.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is a null value.")]
    [NotNull]
    public static UAContentFilterElement IsNull(
        [NotNull]
            UAFilterOperand operand0)
    {
        // IsNull has no literal overload. A constant would have to be wrapped with Literal by the
        // caller first.
        Always.RequiresNotNull(operand0, nameof(operand0));

        // One operand, tested for a null value.
        return new UAContentFilterElementBuilder(UAFilterOperator.IsNull)
        {
            operand0
        };
    }

    /// <summary>
    /// Element LessThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThan(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // LessThan(10, x) is TRUE when 10 < x.
        return LessThan(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element LessThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThan(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // LessThan(x, 10) is TRUE when x < 10.
        return LessThan(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element LessThan.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThan(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Operand order decides the direction of the comparison, and the builder keeps it.
        return new UAContentFilterElementBuilder(UAFilterOperator.LessThan)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element LessThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThanOrEqual(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // LessThanOrEqual(100, x) is TRUE when 100 <= x.
        return LessThanOrEqual(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element LessThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThanOrEqual(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // LessThanOrEqual(x, 100) is TRUE when x <= 100, so it includes 100 itself.
        return LessThanOrEqual(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element LessThanOrEqual.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is less than or equal to operand[1].")]
    [NotNull]
    public static UAContentFilterElement LessThanOrEqual(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Two operands, left side first.
        return new UAContentFilterElementBuilder(UAFilterOperator.LessThanOrEqual)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element Like.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] matches a pattern defined by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Like(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // The value matched is a constant here, and the pattern comes from an operand.
        return Like(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element Like.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] matches a pattern defined by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Like(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Usual form: a value from an operand, matched against a constant pattern in operand[1].
        return Like(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element Like.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] matches a pattern defined by operand[1].")]
    [NotNull]
    public static UAContentFilterElement Like(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Order matters: operand0 is the text tested and operand1 the pattern. Swapping them would
        // treat the value as the pattern.
        return new UAContentFilterElementBuilder(UAFilterOperator.Like)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Literal operand.
    /// </summary>

    [NotNull]
    public static UALiteralOperand Literal(
        [CanBeNull]
            object value)
    {
        // The declared type is always object, whatever the runtime type of the value. Literal(3.5)
        // records typeof(object), not typeof(double), so callers wanting a specific type use the
        // two-argument overload.
        return Literal(value, typeof(object));
    }

    /// <summary>
    /// Literal operand.
    /// </summary>

    [NotNull]
    public static UALiteralOperand Literal(
        [CanBeNull]
            object value,
        [NotNull]
            Type valueType
        )
    {
        // Only the type is required: a null value is allowed and yields a literal holding null,
        // which is why the literal overloads elsewhere never guard their plain values.
        Always.RequiresNotNull(valueType, nameof(valueType));

        // Each call creates a new literal operand from the value and the declared type.
        return new UALiteralOperand(value, valueType);
    }

    /// <summary>
    /// Element Not.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] is FALSE.")]
    [NotNull]
    public static UAContentFilterElement Not(
        [NotNull]
            UAFilterOperand operand0)
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // A single operand whose truth value is inverted.
        return new UAContentFilterElementBuilder(UAFilterOperator.Not)
        {
            operand0
        };
    }

    /// <summary>
    /// Element OfType.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
    [NotNull]
    public static UAContentFilterElement OfType(
        [CanBeNull]
            object literalValue0)
    {
        // The type is given as a constant, typically an identifier of the type node, and becomes
        // the single operand.
        return OfType(Literal(literalValue0));
    }

    /// <summary>
    /// Element OfType.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
    [NotNull]
    public static UAContentFilterElement OfType(
        [NotNull]
            UAFilterOperand operand0)
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Per the Description, subtypes of operand[0] also match, so the test is not limited to
        // the exact type.
        return new UAContentFilterElementBuilder(UAFilterOperator.OfType)
        {
            operand0
        };
    }

    /// <summary>
    /// Element Or.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] or operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement Or(
        [CanBeNull]
            object literalValue0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Or(true, x) builds [Literal(true), x].
        return Or(Literal(literalValue0), operand1);
    }

    /// <summary>
    /// Element Or.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] or operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement Or(
        [NotNull]
            UAFilterOperand operand0,
        [CanBeNull]
            object literalValue1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));

        // Or(x, false) builds [x, Literal(false)].
        return Or(operand0, Literal(literalValue1));
    }

    /// <summary>
    /// Element Or.
    /// </summary>

    [Category("Basic")]
    [Description(
        @"TRUE if operand[0] or operand[1] are TRUE.")]
    [NotNull]
    public static UAContentFilterElement Or(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));

        // Two operands, in the order given.
        return new UAContentFilterElementBuilder(UAFilterOperator.Or)
        {
            operand0,
            operand1
        };
    }

    /// <summary>
    /// Element RelatedTo.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by the Reference type defined in Operand[2].")]
    [NotNull]
    public static UAContentFilterElement RelatedTo(
        [CanBeNull]
            object literalValue0,
        [CanBeNull]
            object literalValue1,
        [CanBeNull]
            object literalValue2,
        [CanBeNull]
            object literalValue3,
        [CanBeNull]
            object literalValue4,
        [CanBeNull]
            object literalValue5
        )
    {
        // RelatedTo has only an all-constant form and an all-operand form. To mix the two, wrap
        // the constants with Literal yourself. Each value is wrapped in argument order, so
        // literalValue0 becomes operand[0] and so on up to operand[5].
        return RelatedTo(Literal(literalValue0), Literal(literalValue1), Literal(literalValue2),
            Literal(literalValue3), Literal(literalValue4), Literal(literalValue5));
    }

    /// <summary>
    /// Element RelatedTo.
    /// </summary>

    [Category("Complex")]
    [Description(
        @"TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by the Reference type defined in Operand[2].")]
    [NotNull]
    public static UAContentFilterElement RelatedTo(
        [NotNull]
            UAFilterOperand operand0,
        [NotNull]
            UAFilterOperand operand1,
        [NotNull]
            UAFilterOperand operand2,
        [NotNull]
            UAFilterOperand operand3,
        [NotNull]
            UAFilterOperand operand4,
        [NotNull]
            UAFilterOperand operand5
        )
    {
        Always.RequiresNotNull(operand0, nameof(operand0));
        Always.RequiresNotNull(operand1, nameof(operand1));
        Always.RequiresNotNull(operand2, nameof(operand2));
        Always.RequiresNotNull(operand3, nameof(operand3));
        Always.RequiresNotNull(operand4, nameof(operand4));
        // All six operands are required, because the element always carries exactly six.
        Always.RequiresNotNull(operand5, nameof(operand5));

        // The initializer adds the operands in order 0 to 5. The Description explains only the
        // first three positions, and the builder gives none of them special treatment.
        return new UAContentFilterElementBuilder(UAFilterOperator.RelatedTo)
        {
            operand0,
            operand1,
            operand2,
            operand3,
            operand4,
            operand5
        };
    }

    /// <summary>
    /// Simple attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="simpleRelativeBrowsePathString">Simple Relative browse path string.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>Temp.Value</c> needs to be passed as <c>Temp\.Value</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UASimpleAttributeOperand SimpleAttribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string simpleRelativeBrowsePathString
        )
    {
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));

        // As with Attribute, omitting the attribute id selects Value, and the next overload adds
        // the empty index range list.
        return SimpleAttribute(typeId, simpleRelativeBrowsePathString, UAAttributeId.Value);
    }

    /// <summary>
    /// Simple attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="simpleRelativeBrowsePathString">Simple Relative browse path string.</param>
    /// <param name="attributeId">Attribute Id.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>Temp.Value</c> needs to be passed as <c>Temp\.Value</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UASimpleAttributeOperand SimpleAttribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string simpleRelativeBrowsePathString,
        UAAttributeId attributeId
        )
    {
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));

        // An empty list is passed rather than null, because the four-argument overload's guard
        // requires a list.
        return SimpleAttribute(typeId, simpleRelativeBrowsePathString, attributeId, UAIndexRangeList.Empty);
    }

    /// <summary>
    /// Simple attribute operand.
    /// </summary>
    /// <param name="typeId">TypeId.</param>
    /// <param name="simpleRelativeBrowsePathString">Simple Relative browse path string.</param>
    /// <param name="attributeId">Attribute Id.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <remarks>
    /// <para>In the browse path string,
    /// characters '/', '\', '.' have special meaning and need to be escaped with '\' if meant literally.
    /// For example, <c>Temp.Value</c> needs to be passed as <c>Temp\.Value</c>.</para>
    /// </remarks>

    [NotNull]
    [Throws(typeof(UABrowsePathFormatException))]
    public static UASimpleAttributeOperand SimpleAttribute(
        [NotNull]
            UANodeDescriptor typeId,
        [NotNull]
            string simpleRelativeBrowsePathString,
        UAAttributeId attributeId,
        [NotNull] [ItemNotNull]
            UAIndexRangeList indexRangeList
        )
    {
        Always.RequiresNotNull(typeId, nameof(typeId));
        Always.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));
        // The guard covers the list and, per its ItemNotNull annotation, its entries, before the
        // path is parsed.
        Always.RequiresAllNotNull(indexRangeList, nameof(indexRangeList));

        // The same standard parser and escaping rules as Attribute apply, so bad input raises
        // UABrowsePathFormatException. The explicit cast hands the result on as a
        // UAQualifiedNameCollection instead of the type ParseRelative returns.
        var browsePath = (UAQualifiedNameCollection) UABrowsePathParser.Standard.ParseRelative(
            simpleRelativeBrowsePathString);
        // Unlike Attribute, the operand stores only the qualified-name collection produced by the
        // cast, together with the type id, attribute id and index ranges.
        return new UASimpleAttributeOperand(typeId, browsePath, attributeId, indexRangeList);
    }
}
