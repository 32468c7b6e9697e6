using System.Runtime.InteropServices;
using System.Xml.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.BaseLib.Xml.Linq.Extensions;

/// <summary>
/// Contains extension methods for <see cref="XObject"/>.
/// </summary>
[ComVisible(false)]
public static class XObjectExtension
{
	/// <summary>
	/// Counts ancestors, so a root element (or a detached object) is level 0 and its direct child
	/// is level 1. The containing XDocument is not counted, since Parent never returns it.
	/// </summary>
	public static int GetLevel([NotNull] this XObject xObject)
	{
		// Validate arguments
		Always.RequiresNotNull(xObject, nameof(xObject));

		// Initialization and declarations
		var level = 0;
		while (xObject.Parent is not null)
		{
			level++;
			xObject = xObject.Parent;
		}

		// Return
		return level;
	}
}
