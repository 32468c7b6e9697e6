using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp;

/// <summary>
/// Makes thumbprints of <see cref="XmlAttributeOverrides"/> objects, for use in serializer cache keys.
/// </summary>
/// <remarks>
/// <see cref="XmlAttributeOverrides"/> offers no way to enumerate its contents, so the thumbprint identifies the
/// overrides object itself: the same object always has the same thumbprint, and distinct objects (even with equal
/// contents) have distinct thumbprints. A cache keyed this way therefore never hands out a serializer built for
/// different overrides.
/// </remarks>
[ComVisible(false)]
public static class XmlAttributeOverridesThumbprinter
{
	/// <summary>
	/// Gets the thumbprint of the given overrides object.
	/// </summary>
	[NotNull]
	public static string GetThumbprint([NotNull] XmlAttributeOverrides overrides)
	{
		Always.RequiresNotNull(overrides, nameof(overrides));
		// The table does not keep the overrides alive; its entry goes away with the object.
		return Thumbprints.GetValue(overrides,
			_ => "overrides#" + Interlocked.Increment(ref _lastId).ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	[NotNull]
	private static readonly ConditionalWeakTable<XmlAttributeOverrides, string> Thumbprints =
		new ConditionalWeakTable<XmlAttributeOverrides, string>();

	private static long _lastId;
}
