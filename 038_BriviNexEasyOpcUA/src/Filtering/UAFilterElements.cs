using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Filtering
{
	#region Class UAFilterElements

	/// <summary>
	/// Represents a filter operator that defines evaluation semantics on nodes.
	/// </summary>
	[ComVisible(false)]
	public static class UAFilterElements
	{
		/// <summary>
		/// A logical AND of the two filters (i.e. returns TRUE if both operands are TRUE).
		/// </summary>
		/// <param name="literalValue0">
		/// The first filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second filter operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] and operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement And(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// The literal first operand is not checked, because a null literal is a valid operand
			// value. Only the operand object must be present.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A logical AND of the two filters (i.e. returns TRUE if both operands are TRUE).
		/// </summary>
		/// <param name="operand0">
		/// The first filter operand.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] and operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement And(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// This mirrors the overload above with the sides swapped. The operand comes first and
			// must be non-null, while the literal second value may be null.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A logical AND of the two filters (i.e. returns TRUE if both operands are TRUE).
		/// </summary>
		/// <param name="operand0">
		/// The first filter operand.
		/// </param>
		/// <param name="operand1">
		/// The second filter operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] and operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement And(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are checked in parameter order. When both are null, the error names
			// operand0, because that check runs first.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="relativeBrowsePathString">The relative browse path string.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UAAttributeOperand Attribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string relativeBrowsePathString)
		{
			// The type identifier is checked before the browse path string, so a call with both
			// null reports typeId. An empty path string passes this check; only null is rejected
			// here.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));
			ContractUtils.EnsuresNotNullResult<UAAttributeOperand>();

			return default(UAAttributeOperand);
		}

		/// <summary>
		/// Attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="relativeBrowsePathString">The relative browse path string.</param>
		/// <param name="attributeId">The attribute identifier.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UAAttributeOperand Attribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string relativeBrowsePathString,
			UAAttributeId attributeId)
		{
			// attributeId is not checked because it is passed by value and cannot be null. Only
			// the two reference arguments are required.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));
			ContractUtils.EnsuresNotNullResult<UAAttributeOperand>();

			return default(UAAttributeOperand);
		}

		/// <summary>
		/// Attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="relativeBrowsePathString">The relative browse path string.</param>
		/// <param name="attributeId">The attribute identifier.</param>
		/// <param name="indexRangeList">The index range list.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UAAttributeOperand Attribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string relativeBrowsePathString,
			UAAttributeId attributeId,
			[NotNull] UAIndexRangeList indexRangeList)
		{
			// The index range list is checked after the node and path arguments, so errors are
			// reported in parameter order. Only a null list is rejected here; an empty list
			// passes.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(relativeBrowsePathString, nameof(relativeBrowsePathString));
			ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
			ContractUtils.EnsuresNotNullResult<UAAttributeOperand>();

			return default(UAAttributeOperand);
		}


		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="literalValue0">
		/// The filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		/// <param name="operand2">
		/// The third operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static UAContentFilterElement Between(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1,
			[NotNull] UAFilterOperand operand2)
		{
			// The literal lower-side value may be null. Both bound operands must be present, and
			// operand1 is reported before operand2.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.RequiresNotNull(operand2, nameof(operand2));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue2">
		/// The third filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static UAContentFilterElement Between(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1,
			[CanBeNull] object literalValue2)
		{
			// Only operand0 is required here. Both literal bounds may be null, so a null bound
			// passes into the element unchanged.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand2">
		/// The third operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static UAContentFilterElement Between(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1,
			[NotNull] UAFilterOperand operand2)
		{
			// The middle literal may be null, but both outer operands are required. operand0 is
			// checked first.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand2, nameof(operand2));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		/// <param name="literalValue2">
		/// The third filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static UAContentFilterElement Between(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1,
			[CanBeNull] object literalValue2)
		{
			// The last literal may be null. The first two operands are required, in parameter
			// order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		/// <param name="operand2">
		/// The third operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater or equal to operand[1] and less than or equal to operand[2].")]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static UAContentFilterElement Between(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1,
			[NotNull] UAFilterOperand operand2)
		{
			// All three operands are required and are checked left to right. The first null
			// argument found is the one reported.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.RequiresNotNull(operand2, nameof(operand2));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Applies a bitwise And operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise And
		/// operation of the two operands where both have been converted to the same size (largest of the two operands). The
		/// behaviour of this operator is similar to the BitAnd property (&amp;) of the Visual Basic programming language.
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise And operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseAnd(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// The literal left side may be null. Only the operand on the right must be non-null.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Applies a bitwise And operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise And
		/// operation of the two operands where both have been converted to the same size (largest of the two operands). The
		/// behaviour of this operator is similar to the BitAnd property (&amp;) of the Visual Basic programming language.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise And operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseAnd(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// The literal right side may be null. Only the operand on the left must be non-null.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Applies a bitwise And operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise And
		/// operation of the two operands where both have been converted to the same size (largest of the two operands). The
		/// behaviour of this operator is similar to the BitAnd property (&amp;) of the Visual Basic programming language.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise And operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseAnd(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required. The check on operand0 runs first, so it is reported when
			// both are missing.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Applies a bitwise Or operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the
		/// two operands where both have been converted to the same size (largest of the two operands). The behaviour of this
		/// operator is similar to the BitOr property (|) of the Visual Basic programming language.
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise Or operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseOr(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// As with BitwiseAnd, a null literal is accepted as the left value, and only operand1
			// is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Applies a bitwise Or operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the
		/// two operands where both have been converted to the same size (largest of the two operands). The behaviour of this
		/// operator is similar to the BitOr property (|) of the Visual Basic programming language.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise Or operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseOr(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal is accepted as the right value. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Applies a bitwise Or operation to the operands. The result is an integer which matches the size of the largest operand and contains a bitwise Or operation of the
		/// two operands where both have been converted to the same size (largest of the two operands). The behaviour of this
		/// operator is similar to the BitOr property (|) of the Visual Basic programming language.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("The result is an integer which matches the size of the largest operand and contains a bitwise Or operation " +
			"of the two operands where both have been converted to the same size (largest of the two operands).")]
		[NotNull]
		public static UAContentFilterElement BitwiseOr(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required and are checked in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId")]
		[Category("Basic")]
		[Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Cast(
			[CanBeNull] object literalValue0,
			[CanBeNull] object literalValue1)
		{
			// Both arguments are literals that may be null, so no precondition is checked before
			// the result postcondition.
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_NodeId")]
		[Category("Basic")]
		[Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Cast(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// The literal value being cast may be null. The operand naming the target type must be
			// present.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_NodeId")]
		[Category("Basic")]
		[Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Cast(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// The operand to convert must be present. The literal naming the target type may be
			// null here.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// A selector for the value of an element defined in a filter.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_NodeId")]
		[Category("Basic")]
		[Description("Converts operand[0] to a value with a data type with a NodeId identified by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Cast(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both the source operand and the target type operand are required, with operand0
			// checked first.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Equals.
		/// </summary>
		/// <param name="literalValue0">
		/// The first filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement Equals(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal is accepted on the left side. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Equals.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement Equals(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal is accepted on the right side. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Equals.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement Equals(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required and are checked in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if operand0 is greater than operand1.
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThan(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal left value is accepted. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand0 is greater than operand1.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThan(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal right value is accepted. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand0 is greater than operand1.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThan(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required, with operand0 checked first.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if operand[0] is greater than or equal to operand[1].
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThanOrEqual(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal left value is accepted. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is greater than or equal to operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThanOrEqual(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal right value is accepted. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is greater than or equal to operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is greater than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement GreaterThanOrEqual(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required and are checked in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if operand[0] is approximately equal to one or more of the remaining operands.
		/// </summary>
		/// <param name="literalValue0">
		/// The filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="remainingOperands">
		/// Tre remaining operands.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
		[NotNull]
		public static UAContentFilterElement InList(
			[CanBeNull] object literalValue0,
			[NotNull] IEnumerable<UAFilterOperand> remainingOperands)
		{
			// Only the sequence itself is checked for null. Its items are not enumerated here, so
			// null items and an empty sequence both pass. The literal first value may also be
			// null.
			ContractUtils.RequiresNotNull(remainingOperands, nameof(remainingOperands));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if operand[0] is approximately equal to one or more of the remaining operands.
		/// </summary>
		/// <param name="operand0">
		/// The first operand.
		/// </param>
		/// <param name="remainingliteralValues">
		/// Tre remaining operands as literal values.
		/// </param>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "remainingliteral")]
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
		[NotNull]
		public static UAContentFilterElement InList(
			[NotNull] UAFilterOperand operand0,
			[NotNull] IEnumerable<object> remainingliteralValues)
		{
			// The sequence of literal values must not be null, but its items may be null and it
			// may be empty. The items are not enumerated here, so a lazy sequence is not evaluated
			// at this point.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(remainingliteralValues, nameof(remainingliteralValues));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if operand[0] is approximately equal to one or more of the remaining operands.
		/// </summary>
		/// <param name="operand0">
		/// The first operand.
		/// </param>
		/// <param name="remainingOperands">
		/// Tre remaining operands.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
		[NotNull]
		public static UAContentFilterElement InList(
			[NotNull] UAFilterOperand operand0,
			[NotNull] IEnumerable<UAFilterOperand> remainingOperands)
		{
			// Both the first operand and the sequence are required. The items in the sequence are
			// not checked here.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(remainingOperands, nameof(remainingOperands));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if operand[0] is approximately equal to one or more of the remaining operands.
		/// </summary>
		/// <param name="operand0">
		/// The first operand.
		/// </param>
		/// <param name="remainingOperandArray">
		/// Tre remaining operands array.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is equal to one or more of the remaining operands.")]
		[NotNull]
		public static UAContentFilterElement InList(
			[NotNull] UAFilterOperand operand0,
			[NotNull] params UAFilterOperand[] remainingOperandArray)
		{
			// Because the last parameter uses params, calling with only operand0 passes an empty
			// array rather than null. This check rejects only an explicit null array, and null
			// items inside it are not examined.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(remainingOperandArray, nameof(remainingOperandArray));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if the target Node is contained in the View defined by operand[0].
		/// </summary>
		/// <param name="literalValue0">
		/// The filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Complex")]
		[Description("TRUE if the target Node is contained in the View defined by operand[0].")]
		[NotNull]
		public static UAContentFilterElement InView(
			[CanBeNull] object literalValue0)
		{
			// The view literal may be null, so no precondition is checked.
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if the target Node is contained in the View defined by operand[0].
		/// </summary>
		/// <param name="operand0">
		/// The filter operand.
		/// </param>
		[Category("Complex")]
		[Description("TRUE if the target Node is contained in the View defined by operand[0].")]
		[NotNull]
		public static UAContentFilterElement InView(
			[NotNull] UAFilterOperand operand0)
		{
			// The operand that defines the view must be present.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if operand[0] is a null value.
		/// </summary>
		/// <param name="operand0">
		/// The filter operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is a null value.")]
		[NotNull]
		public static UAContentFilterElement IsNull(
			[NotNull] UAFilterOperand operand0)
		{
			// The operand whose value is tested must itself be a non-null object. A null value to
			// test goes inside the operand, not in place of it.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than operand[1].
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThan(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal left value is accepted. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThan(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal right value is accepted. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThan(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required and are checked in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than or equal to operand[1].
		/// </summary>
		/// <param name="literalValue0">
		/// The first operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThanOrEqual(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal left value is accepted. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than or equal to operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="literalValue1">
		/// The second operator as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThanOrEqual(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal right value is accepted. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] is less than or equal to operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is less than or equal to operand[1].")]
		[NotNull]
		public static UAContentFilterElement LessThanOrEqual(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required, with operand0 checked first.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if operand[0] matches a pattern defined by operand[1].
		/// </summary>
		/// <param name="literalValue0">
		/// The filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] matches a pattern defined by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Like(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// The value to match may be a null literal. The pattern operand must be present.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] matches a pattern defined by operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operand.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] matches a pattern defined by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Like(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// The operand to match must be present. The literal pattern may be null here.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if operand[0] matches a pattern defined by operand[1].
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] matches a pattern defined by operand[1].")]
		[NotNull]
		public static UAContentFilterElement Like(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both the value operand and the pattern operand are required, in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Creates a literal operand based upon the parameter value.
		/// </summary>
		/// <param name="value">
		/// The literal value. See the remarks for the possible types.
		/// </param>
		[NotNull]
		public static UALiteralOperand Literal([CanBeNull] object value)
		{
			// Null is an accepted literal value, so this overload has no precondition.
			ContractUtils.EnsuresNotNullResult<UALiteralOperand>();

			return default(UALiteralOperand);
		}

		/// <summary>
		/// Creates a literal operand based upon the values of the parameters.
		/// </summary>
		/// <param name="value">
		/// The literal value.
		/// </param>
		/// <param name="valueType">The type of the value.</param>
		[NotNull]
		public static UALiteralOperand Literal([CanBeNull] object value, [NotNull] Type valueType)
		{
			// The value may be null, but its declared type is required. This lets a null literal
			// still carry a type.
			ContractUtils.RequiresNotNull(valueType, nameof(valueType));
			ContractUtils.EnsuresNotNullResult<UALiteralOperand>();

			return default(UALiteralOperand);
		}


		/// <summary>
		/// Evaluates to true if and only if operand[0] is false.
		/// </summary>
		/// <param name="operand0">
		/// The filter operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] is FALSE.")]
		[NotNull]
		public static UAContentFilterElement Not(
			[NotNull] UAFilterOperand operand0)
		{
			// The single operand must be present.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if the target Node is of type operand[0] or of a subtype of operand[0].
		/// </summary>
		/// <param name="literalValue0">
		/// The filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Complex")]
		[Description("TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
		[NotNull]
		public static UAContentFilterElement OfType(
			[CanBeNull] object literalValue0)
		{
			// The type literal may be null, so nothing is checked before the postcondition.
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if the target Node is of type operand[0] or of a subtype of operand[0].
		/// </summary>
		/// <param name="operand0">
		/// The filter operand.
		/// </param>
		[Category("Complex")]
		[Description("TRUE if the target Node is of type operand[0] or of a subtype of operand[0].")]
		[NotNull]
		public static UAContentFilterElement OfType(
			[NotNull] UAFilterOperand operand0)
		{
			// The operand that names the type must be present.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if either operand[0], or operand[1], or both are true.
		/// </summary>
		/// <param name="literalValue0">
		/// The first filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="operand1">
		/// The second operand.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] or operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement Or(
			[CanBeNull] object literalValue0,
			[NotNull] UAFilterOperand operand1)
		{
			// A null literal left value is accepted. Only operand1 is required.
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if either operand[0], or operand[1], or both are true.
		/// </summary>
		/// <param name="operand0">
		/// The first operand.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] or operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement Or(
			[NotNull] UAFilterOperand operand0,
			[CanBeNull] object literalValue1)
		{
			// A null literal right value is accepted. Only operand0 is required.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if either operand[0], or operand[1], or both are true.
		/// </summary>
		/// <param name="operand0">
		/// The first operator.
		/// </param>
		/// <param name="operand1">
		/// The second operator.
		/// </param>
		[Category("Basic")]
		[Description("TRUE if operand[0] or operand[1] are TRUE.")]
		[NotNull]
		public static UAContentFilterElement Or(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1)
		{
			// Both operands are required and are checked in parameter order.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Evaluates to true if and only if the target Node is of type Operand[0] and is related to a NodeId of the type defined in
		/// Operand[1] by the Reference type defined in Operand[2].
		/// </summary>
		/// <param name="literalValue0">
		/// The first filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue1">
		/// The second filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue2">
		/// The third filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue3">
		/// The fourth filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue4">
		/// The fifth filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		/// <param name="literalValue5">
		/// The sixth filter operand as a literal value.
		/// See the remarks for the possible types.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId")]
		[Category("Complex")]
		[Description("TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by" +
			" the Reference type defined in Operand[2].")]
		[NotNull]
		public static UAContentFilterElement RelatedTo(
			[CanBeNull] object literalValue0,
			[CanBeNull] object literalValue1,
			[CanBeNull] object literalValue2,
			[CanBeNull] object literalValue3,
			[CanBeNull] object literalValue4,
			[CanBeNull] object literalValue5)
		{
			// All six arguments are literals that may be null, so this overload checks no
			// preconditions.
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}

		/// <summary>
		/// Evaluates to true if and only if the target Node is of type Operand[0] and is related to a NodeId of the type defined in
		/// Operand[1] by the Reference type defined in Operand[2].
		/// </summary>
		/// <param name="operand0">
		/// The first filter operand.
		/// </param>
		/// <param name="operand1">
		/// The second filter operand.
		/// </param>
		/// <param name="operand2">
		/// The third filter operand.
		/// </param>
		/// <param name="operand3">
		/// The fourth filter operand.
		/// </param>
		/// <param name="operand4">
		/// The fifth filter operand.
		/// </param>
		/// <param name="operand5">
		/// The sixth filter operand.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId")]
		[Category("Complex")]
		[Description("TRUE if the target Node is of type Operand[0] and is related to a NodeId of the type defined in Operand[1] by" +
			" the Reference type defined in Operand[2].")]
		[NotNull]
		public static UAContentFilterElement RelatedTo(
			[NotNull] UAFilterOperand operand0,
			[NotNull] UAFilterOperand operand1,
			[NotNull] UAFilterOperand operand2,
			[NotNull] UAFilterOperand operand3,
			[NotNull] UAFilterOperand operand4,
			[NotNull] UAFilterOperand operand5)
		{
			// All six operands are required and are checked from operand0 to operand5. The
			// lowest-numbered null argument is the one reported.
			ContractUtils.RequiresNotNull(operand0, nameof(operand0));
			ContractUtils.RequiresNotNull(operand1, nameof(operand1));
			ContractUtils.RequiresNotNull(operand2, nameof(operand2));
			ContractUtils.RequiresNotNull(operand3, nameof(operand3));
			ContractUtils.RequiresNotNull(operand4, nameof(operand4));
			ContractUtils.RequiresNotNull(operand5, nameof(operand5));
			ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();

			return default(UAContentFilterElement);
		}


		/// <summary>
		/// Simple attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="simpleRelativeBrowsePathString">The simple relative browse path string.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UASimpleAttributeOperand SimpleAttribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string simpleRelativeBrowsePathString)
		{
			// The type identifier is checked first, then the path string. An empty path string is
			// not rejected here.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));
			ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();

			return default(UASimpleAttributeOperand);
		}

		/// <summary>
		/// Simple attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="simpleRelativeBrowsePathString">The simple relative browse path string.</param>
		/// <param name="attributeId">The attribute identifier.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UASimpleAttributeOperand SimpleAttribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string simpleRelativeBrowsePathString,
			UAAttributeId attributeId)
		{
			// attributeId is a value parameter and is not checked. Only the node and path
			// arguments are required.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));
			ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();

			return default(UASimpleAttributeOperand);
		}

		/// <summary>
		/// Simple attribute.
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <param name="simpleRelativeBrowsePathString">The simple relative browse path string.</param>
		/// <param name="attributeId">The attribute identifier.</param>
		/// <param name="indexRangeList">The index range list.</param>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UASimpleAttributeOperand SimpleAttribute(
			[NotNull] UANodeDescriptor typeId,
			[NotNull] string simpleRelativeBrowsePathString,
			UAAttributeId attributeId,
			[NotNull] UAIndexRangeList indexRangeList)
		{
			// The index range list is required in addition to the node and path. The checks run in
			// parameter order, so the first null argument is the one reported.
			ContractUtils.RequiresNotNull(typeId, nameof(typeId));
			ContractUtils.RequiresNotNull(simpleRelativeBrowsePathString, nameof(simpleRelativeBrowsePathString));
			ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
			ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();

			return default(UASimpleAttributeOperand);
		}
	}

	#endregion
}
