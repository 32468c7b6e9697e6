/*
 * Expresses null checks as Code Contracts preconditions, postconditions and an object invariant
 * for a UA browse-dialog helper. ContractUtils maps a null value to ArgumentNullException or
 * InvalidOperationException through Contract.Requires. UABrowseDialogSupport uses those helpers in
 * its constructor and predicates, and states non-null results for its factory and text methods.
 * Most of its member bodies hold only a contract call and a default return. The exceptions are
 * IsBrowseable and the two depth checks, which walk the element-type chain upward from
 * SelectElementType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.ThreadMarshalling;
using BriviNex.EasyOpc.UA.Forms.Browsing;

#region BriviNex.BaseLib

namespace BriviNex.BaseLib.Contracts
{
	internal static class ContractUtils
	{
		public const string ContractExceptionTypeName = "ContractException";

		/// <summary>
		/// The '+' marks ContractException as a type nested inside __ContractsRuntime, which is how
		/// reflection writes nested type names.
		/// </summary>
		public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

		/// <summary>
		/// Defines a precondition.
		/// </summary>
		[AssertionMethod]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		[ContractAbbreviator]
		[ObsoleteAttribute("Always specify paramName with RequiresNotNull.")]
		public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value)
		{
			// The cast to string picks the Requires<TException>(bool, string) overload and passes
			// no message, so the thrown exception names no parameter; the Obsolete attribute
			// steers callers to the overload that takes paramName.
			Contract.Requires<ArgumentNullException>(value != null, (string)null);
		}

		/// <summary>
		/// Defines a precondition.
		/// </summary>
		[AssertionMethod]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[ContractAbbreviator]
		public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value, [NotNull][InvokerParameterName][LocalizationRequired(false)] string paramName)
		{
			// paramName is passed as the contract's user message, so a null argument fails with
			// ArgumentNullException.
			Contract.Requires<ArgumentNullException>(value != null, paramName);
		}

		/// <summary>
		/// Defines a precondition.
		/// </summary>
		[AssertionMethod]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		[ContractAbbreviator]
		[ObsoleteAttribute("Always specify message with RequiresNotNullState.")]
		public static void RequiresNotNullState([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value)
		{
			// InvalidOperationException marks a null value as bad object state rather than a bad
			// argument.
			Contract.Requires<InvalidOperationException>(value != null, (string)null);
		}

		/// <summary>
		/// Defines a precondition.
		/// </summary>
		[AssertionMethod]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[ContractAbbreviator]
		public static void RequiresNotNullState([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value, [NotNull][LocalizationRequired(true)] string message)
		{
			Contract.Requires<InvalidOperationException>(value != null, message);
		}
	}
}

#endregion

#region BriviNex.EasyOpc.UA.Forms.Browsing

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
	internal partial class UABrowseDialogSupport
	{
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UABrowseDialogSupport([NotNull]EasyUAClient easyUAClient)
		{
			// A null client is rejected with ArgumentNullException naming "easyUAClient"; the
			// constructor does nothing else.
			ContractUtils.RequiresNotNull(easyUAClient, "easyUAClient");
		}

		/// <summary>
		/// Defines postconditions for the <see cref="GetTitle"/> method.
		/// </summary>
		[LocalizationRequired(true)]
		[NotNull]
		public static string GetTitle(UAElementType elementType)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default(string);
		}

		/// <summary>
		/// Defines preconditions for the <see cref="BranchPredicate"/> method.
		/// </summary>
		private static bool BranchPredicate([NotNull]UANodeElement nodeElement)
		{
			ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
			return default(bool);
		}

		/// <summary>
		/// Defines preconditions for the <see cref="LeafPredicate"/> method.
		/// </summary>
		private static bool LeafPredicate([NotNull]UANodeElement nodeElement)
		{
			ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
			return default(bool);
		}

		/// <summary>
		/// Defines postconditions for the <see cref="GetDescription"/> method.
		/// </summary>
		[NotNull]
		[LocalizationRequired(true)]
		private static string GetDescription(UAElementType elementType)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default(string);
		}

		/// <summary>
		/// These auto-properties are plain storage; only EasyUAClient is constrained, by
		/// ObjectInvariant below.
		/// </summary>
		public bool AnyHost { get; set; }

		[NotNull]
		public EasyUAClient EasyUAClient { get; set; }

		public UAElementType SelectElementType { get; set; }

		/// <summary>
		/// Defines postconditions for the <see cref="CreateBrowseable"/> method.
		/// </summary>
		[NotNull]
		public IBrowseable CreateBrowseable(int rootDepth)
		{
			ContractUtils.EnsuresNotNullResult<IBrowseable>();
			return default(IBrowseable);
		}

		/// <summary>
		/// Defines postconditions for the <see cref="CreateNodePresentation"/> method.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public INodePresentation CreateNodePresentation(int rootDepth)
		{
			ContractUtils.EnsuresNotNullResult<INodePresentation>();
			return default(INodePresentation);
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public bool GetFiltering()
		{
			// Filtering is reported as off for every instance and state.
			return false;
		}

		public bool IsBrowseable(UAElementType elementType)
		{
			// Walks from SelectElementType up through parent types until it reaches
			// default(UAElementType), so only the selected type and its ancestors count as
			// browseable. If SelectElementType is default, the loop never runs and every type
			// returns false. The loop ends only if GetParentElementType eventually yields the
			// default value.
			for (UAElementType currentType = SelectElementType; currentType != default(UAElementType); currentType = GetParentElementType(currentType))
			{
				if (elementType == currentType)
					return true;
			}
			return false;
		}

		private bool NeedBrowseElementType(int rootDepth, UAElementType elementType)
		{
			// The strict > excludes the root level itself. For example, with rootDepth 2, a
			// browseable type at depth 2 is not browsed, and one at depth 3 is.
			return GetDepth(elementType) > rootDepth && IsBrowseable(elementType);
		}

		private bool NeedPresentElementType(int rootDepth, UAElementType elementType)
		{
			// The >= includes the root level. With rootDepth 2, a browseable type at depth 2 is
			// presented even though NeedBrowseElementType returns false for it.
			return GetDepth(elementType) >= rootDepth && IsBrowseable(elementType);
		}

		#region Contract Invariant Method

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Under the contracts rewriter, this invariant is checked after public members, so
			// EasyUAClient must stay non-null. The string argument is the condition text reported
			// on failure.
			Contract.Invariant(this.EasyUAClient != null, null, "EasyUAClient != null");
		}

		#endregion
	}
}

#endregion
