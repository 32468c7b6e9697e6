using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Used as node state in the <see cref="NodeManager"/> class, and supports item polling
/// that can be switched on or off.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class ToolkitDataVariableState : Opc.Ua.BaseDataVariableState
{
	#region Construction and Destruction

	/// <summary>
	/// Creates the instance.
	/// </summary>
	/// <param name="parent">Parent object for this instance.</param>
	public ToolkitDataVariableState([CanBeNull] Opc.Ua.NodeState parent)
		: base(parent)
	{
	}

	#endregion

	#region Internal Instance Properties

	/// <summary>
	/// Gets or sets a value indicating whether the item polling is activated.
	/// </summary>
	public bool UseItemPolling { get; set; } = true;

	/// <summary>
	/// Saves the item polling value.
	/// </summary>
	public bool SaveUseItemPolling { get; set; }

	/// <summary>
	/// Gets or sets the object's state.
	/// </summary>
	[CanBeNull]
	public object State { get; set; }

	/// <summary>
	/// Gets or sets the number of subscriptions done from all sessions
	/// on this node.
	/// </summary>
	public int SubscriptionCount { get; set; }

	#endregion

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	public override object Clone()
	{
		// The copy shares only the parent reference. UseItemPolling starts at true again, while
		// SaveUseItemPolling, State and SubscriptionCount start at their defaults. Callers that
		// need the polling flags or the subscription count on the copy must set them after
		// cloning.
		return new ToolkitDataVariableState(Parent);
	}
}
