using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A base for objects that work with an inner browseable.
/// </summary>
[ComVisible(false)]
public abstract class ObjectWithInnerBrowseable
{
	/// <summary>
	/// Initializes a new instance with the specified inner browseable.
	/// </summary>
	/// <param name="innerBrowseable">The inner browseable.</param>
	protected ObjectWithInnerBrowseable([NotNull] IBrowseable innerBrowseable)
	{
		Always.RequiresNotNull(innerBrowseable, nameof(innerBrowseable));

		InnerBrowseable = innerBrowseable;
	}

	/// <summary>
	/// The inner browseable.
	/// </summary>
	[NotNull]
	public IBrowseable InnerBrowseable { get; }
}
