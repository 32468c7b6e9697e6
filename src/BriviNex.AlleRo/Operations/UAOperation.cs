using System.Threading.Tasks;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Operations;

/// <summary>
/// An OPC UA operation that has been started: its arguments, and its result once it has completed.
/// </summary>
/// <typeparam name="TArguments">The type of the operation arguments.</typeparam>
/// <typeparam name="TResult">The type of the operation result.</typeparam>
internal abstract class UAOperation<TArguments, TResult>
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	protected UAOperation([NotNull] TArguments arguments, [NotNull] Task<TResult> task)
	{
		Arguments = arguments;
		_task = task.PassThroughNonNull(nameof(task));
	}

	/// <summary>
	/// The arguments of the operation.
	/// </summary>
	[NotNull]
	public TArguments Arguments { get; }

	/// <summary>
	/// The result of the operation; waits for the operation to complete.
	/// </summary>
	[NotNull]
	public TResult Result => _task.GetAwaiter().GetResult();

	[NotNull]
	private readonly Task<TResult> _task;
}

/// <summary>
/// A started OPC UA browse operation.
/// </summary>
internal sealed class UABrowseOperation : UAOperation<UABrowseArguments, ValueResult<UANodeElementCollection>>
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	public UABrowseOperation([NotNull] UABrowseArguments arguments, [NotNull] Task<ValueResult<UANodeElementCollection>> task)
		: base(arguments, task)
	{
	}
}

/// <summary>
/// A started OPC UA read operation.
/// </summary>
internal sealed class UAReadOperation : UAOperation<UAReadArguments, UAAttributeDataResult>
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	public UAReadOperation([NotNull] UAReadArguments arguments, [NotNull] Task<UAAttributeDataResult> task)
		: base(arguments, task)
	{
	}
}
