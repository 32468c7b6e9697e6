using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Design
{
	/// <summary>
	/// UI type editor for set of Guids.
	/// </summary>
	[ComVisible(false)]
	public class GuidSetEditor : HashSetEditor<Guid>
	{
	}
}
