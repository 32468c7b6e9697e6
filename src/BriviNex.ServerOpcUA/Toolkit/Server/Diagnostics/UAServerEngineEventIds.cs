namespace BriviNex.EasyOpc.UA.Toolkit.Server.Diagnostics
{
	/// <summary>
	/// Event IDs used for event logging by the server object.
	/// </summary>
	/// <remarks>
	/// These constants are used as the <c>eventId</c> property for
	/// <a href="https://learn.microsoft.com/en-us/dotnet/core/extensions/logging/high-performance-logging">high-performance
	/// logging method parameters</a>.
	/// </remarks>
	internal static class UAServerEngineEventIds
	{
		/// <summary>
		/// The 1000 range is for endpoint setup problems found when the server starts.
		/// </summary>
		public const int NoEndpoints = 1001;
		public const int NoSecurityPolicyAllowed = 1002;

		/// <summary>
		/// The 3000 range is for registration with the Local Discovery Server. These values are
		/// used in logs, so existing numbers must not be renumbered.
		/// </summary>
		public const int LdsRegistrationDisabled = 3001;

		public const int LdsRegistrationEnabled = 3002;

		public const int LdsRegistrationFailure = 3003;
		public const int LdsRegistrationSuccess = 3004;

		/// <summary>
		/// The 5200 range covers secure channel and session lifecycle. The numbers are not
		/// contiguous, so gaps such as 5205, 5206, 5209, 5210 and 5218 are left as they are.
		/// </summary>
		public const int ServerSecureChannelOpenFailure = 5202;
		public const int ServerSecureChannelOpenSuccess = 5203;
		public const int ServerSecureChannelCertificateFailure = 5204;
		public const int ServerSecureChannelCloseFailure = 5207;
		public const int ServerSecureChannelCloseSuccess = 5208;

		/// <summary>
		/// Session creation, activation and closing each use a group of three IDs: in progress,
		/// failure and success.
		/// </summary>
		public const int ServerSessionCreating = 5211;
		public const int ServerSessionCreateFailure = 5212;
		public const int ServerSessionCreateSuccess = 5213;

		public const int ServerSessionActivating = 5214;
		public const int ServerSessionActivateFailure = 5215;
		public const int ServerSessionActivateSuccess = 5216;

		public const int ServerSessionClosing = 5217;
		public const int ServerSessionClosed = 5219;
	}
}
