using System.Threading.Tasks;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Operations;

/// <summary>
/// Creates OPC UA operations that run on a client obtained from a client factory. Each operation is started when it
/// is created, so that operations created together run concurrently (and a request merging client can merge them);
/// its result is awaited when it is first read.
/// </summary>
internal sealed class UAOperationFactory
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	/// <param name="clientFactory">Creates the client that the operations run on; called once, on first use.</param>
	public UAOperationFactory([NotNull] Func<IEasyUAClient> clientFactory)
	{
		clientFactory.RequiresNotNull(nameof(clientFactory));
		_clientFactory = clientFactory;
		_client = new Lazy<IEasyUAClient>(clientFactory);
	}

	/// <summary>
	/// Copy constructor. The copy creates its own client with the same client factory.
	/// </summary>
	public UAOperationFactory([NotNull] UAOperationFactory operationFactory)
		: this(operationFactory.PassThroughNonNull(nameof(operationFactory))._clientFactory)
	{
	}

	/// <summary>
	/// Creates and starts a browse operation.
	/// </summary>
	[NotNull]
	public UABrowseOperation CreateBrowse([NotNull] UABrowseArguments browseArguments)
	{
		browseArguments.RequiresNotNull(nameof(browseArguments));
		IEasyUAClient client = _client.Value;
		return new UABrowseOperation(browseArguments,
			Task.Run(() => (ValueResult<UANodeElementCollection>)client.BrowseMultiple(new[] { browseArguments })[0]));
	}

	/// <summary>
	/// Creates and starts a read operation.
	/// </summary>
	[NotNull]
	public UAReadOperation CreateRead([NotNull] UAReadArguments readArguments)
	{
		readArguments.RequiresNotNull(nameof(readArguments));
		IEasyUAClient client = _client.Value;
		return new UAReadOperation(readArguments, Task.Run(() => client.ReadMultiple(new[] { readArguments })[0]));
	}

	[NotNull]
	private readonly Func<IEasyUAClient> _clientFactory;

	[NotNull]
	private readonly Lazy<IEasyUAClient> _client;
}
