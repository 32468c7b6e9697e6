namespace BriviNex.EasyOpc.UA.Diagnostics
{
	/// <summary>
	/// Event IDs raised by the <see cref="IEasyUAServer"/> component (and derived components).
	/// </summary>
	/// <remarks>
	/// <para>
	/// These constants are used as the <c>eventId</c> property for
	/// <a href="https://learn.microsoft.com/en-us/dotnet/core/extensions/logging/high-performance-logging">high-performance logging method parameters</a>.
	/// </para>
	/// </remarks>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class EasyUAServerEventIds
	{
		/// <summary>
		/// Error raised when a callback throws an exception.
		/// <para>
		/// This constant is used as the <c>eventId</c> property for
		/// <a href="https://learn.microsoft.com/en-us/dotnet/core/extensions/logging/high-performance-logging">high-performance logging method parameters</a>.
		/// </para>
		/// </summary>
		public const int CallbackError = 101;

		/// <summary>
		/// Error raised when sending a callback causes an exception.
		/// <para>
		/// This constant is used as the <c>eventId</c> property for
		/// <a href="https://learn.microsoft.com/en-us/dotnet/core/extensions/logging/high-performance-logging">high-performance logging method parameters</a>.
		/// </para>
		/// </summary>
		public const int SendCallbackError = 102;
	}
}
