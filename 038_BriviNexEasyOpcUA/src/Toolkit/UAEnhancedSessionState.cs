/*
 * Picks how long a client session waits before retrying after a failure. When the engine reports
 * error code 2504, the delay comes from the enhanced session's parameters; otherwise the base
 * client-session state decides.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics.Contracts;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.UA.Engine;

	[InheritTesters(false)]
	internal class UAEnhancedSessionState : UAClientSessionState
	{
		public UAEnhancedSessionState([NotNull] UAEnhancedSessionBase enhancedSession)
			: base(enhancedSession)
		{
			ContractUtils.RequiresNotNull(enhancedSession, "enhancedSession");
		}

		[NotNull]
		protected UAEnhancedSessionBase EnhancedSession
		{get{ContractUtils.EnsuresNotNullResult<UAEnhancedSessionBase>(); return null;}}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override int DetermineRetrialDelay(Exception exception)
		{
			// The `as` cast yields null for any other exception type and for a null argument, so
			// those cases skip the special delay and fall through to the base rule.
			var clientEngineException = exception as UAClientEngineException;
			if (clientEngineException != null && clientEngineException.ErrorCode == 2504)
				return this.EnhancedSession.EnhancedSessionParameters.ServerShutdownRetrialDelay;

			return base.DetermineRetrialDelay(exception);
		}
	}
}
