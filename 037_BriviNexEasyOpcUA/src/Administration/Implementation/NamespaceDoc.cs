// ReSharper disable NotAccessedField.Local

using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
	///<summary>
	/// Administration classes, both for the UA client/server application and overall administration.
	///</summary>
	internal class NamespaceDoc
	{
	}
}
