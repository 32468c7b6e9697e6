// The scopes of the custom properties of PubSub configuration elements (the minimum scopes that
// UAKeyValueDictionaryExtension.RestrictScope keeps), named as its callers name them.
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Scopes of the custom properties of PubSub configuration elements.
/// </summary>
[ComVisible(false)]
public static class UAPropertyScope
{
	/// <summary>
	/// Properties meant for the subscriber (the scope of properties that declare none).
	/// </summary>
	public const int SubscriberLevel = 1;
}
