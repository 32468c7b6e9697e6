/*
 * Base type for OPC-UA mappings: it presents the inherited mapping source as a UAMappingSource and
 * offers Read, Subscribe and Write hooks that only check the operation context.
 * UAClientDataMapping overrides each hook, calls this base first, then registers itself with the
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
/// <summary>
/// A base class for live mapping between OPC-UA nodes and .NET entities.
/// </summary>
/// <seealso cref="UAMappingSource"/>
/// <seealso cref="UAClientDataMapping"/>
[ComVisible(false)]
public abstract class UAMapping : AbstractMapping
{
	#region Construction

	protected UAMapping(
		[CanBeNull] AbstractMapping parent)
		: base(parent)
	{
	}

	#endregion


	#region Non-Data Properties

	[CanBeNull]
	public UAMappingSource MappingSource
	{
		// A null source stays null, but a non-UA source set on the base makes this cast throw.
		get { return ((UAMappingSource) (base.MappingSource)); }
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal set { base.MappingSource = value; }
	}
	#endregion


	internal virtual void Read([NotNull] UAClientOperationContext operationContext)
	{
		ContractUtils.RequiresNotNull(operationContext, "operationContext");
	}

	/// <summary>
	/// The active flag is ignored here; overrides use it to choose subscribe or unsubscribe.
	/// </summary>
	internal virtual void Subscribe([NotNull] UAClientOperationContext operationContext, bool active)
	{
		ContractUtils.RequiresNotNull(operationContext, "operationContext");
	}

	internal virtual void Write([NotNull] UAClientOperationContext operationContext)
	{
		ContractUtils.RequiresNotNull(operationContext, "operationContext");
	}
}
}
