namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	#region Next lines are for Code Documentation purposes only
#pragma warning disable 1591

	/// <summary>
	/// Contains arguments describing the parameters of the dataset subscription
	/// to the OPC UA PubSub dataset.
	/// </summary>
	/// <remarks>
	/// To use, instantiate an object of the 
	/// <see cref="BriviNex.EasyOpc.UA.PubSub.OperationModel.EasyUADataSetSubscriptionChangeArguments">EasyUADataSetSubscriptionChangeArguments</see>
	/// class, assign the selected properties, and then use it as an argument of the
	/// the <see cref="M:BriviNex.EasyOpc.UA.PubSub.EasyUADataSetClient.ChangeSubscriptionArguments(BriviNex.EasyOpc.UA.PubSub.OperationModel.EasyUADataSetSubscriptionChangeArguments)">ChangeSubscriptionArguments</see>
	/// method of the
	/// <see cref="BriviNex.EasyOpc.UA.PubSub.EasyUADataSetClient">EasyUADataSetClient</see>
	/// class.
	/// </remarks>
	partial class EasyUADataSetSubscriptionChangeArguments
	{
	}

	/// <summary>
	/// Holds all arguments needed to subscribe to a dataset in OPC UA PubSub, possibly including a callback method.
	/// </summary>
	partial class EasyUASubscribeDataSetArguments
	{
	}

#pragma warning restore 1591
	#endregion

	// This avoids having the namespace documented twice	
	internal class NamespaceDoc
	{
	}
}
