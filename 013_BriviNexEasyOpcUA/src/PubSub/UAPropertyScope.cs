using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// Scope levels of PubSub custom property values (the minimum scopes passed to
	/// <see cref="Internal.Extensions.UAKeyValueDictionaryExtension.RestrictScope"/>).
	/// </summary>
	[ComVisible(false)]
	public static class UAPropertyScope
	{
		/// <summary>
		/// Values meant for subscribers (and levels above them).
		/// </summary>
		public const int SubscriberLevel = 1;
	}
}
