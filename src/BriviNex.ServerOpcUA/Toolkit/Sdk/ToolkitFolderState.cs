using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Used as node state in the <see cref="NodeManager"/> class.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class ToolkitFolderState : Opc.Ua.FolderState
{
	#region Construction and Destruction

	/// <summary>
	/// Creates the instance.
	/// </summary>
	/// <param name="parent">Parent object for this instance.</param>
	public ToolkitFolderState([CanBeNull] Opc.Ua.NodeState parent)
		: base(parent)
	{
	}

	#endregion

	#region Public Instance Methods

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	public override object Clone()
	{
		// The copy is a new folder under the same parent. Any other state of this instance is not
		// carried over, so callers must set anything beyond the parent themselves.
		return new ToolkitFolderState(Parent);
	}

	#endregion
}
