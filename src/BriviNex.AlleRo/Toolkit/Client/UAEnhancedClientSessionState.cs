/*
 * Session state for UAEnhancedClientSessionBase sessions; it casts its owning session back to that
 * type to read enhanced parameters. It gives one engine error code a dedicated retrial delay and
 * defers every other exception to the base.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

[InheritTesters(false)]
internal /*open*/ class UAEnhancedClientSessionState : UAClientSessionState
{
	public UAEnhancedClientSessionState([NotNull] UAEnhancedClientSessionBase enhancedClientSession)
		: base(Check.PassThroughNonNull(enhancedClientSession, nameof(enhancedClientSession))) { }

	[NotNull]
	protected UAEnhancedClientSessionBase EnhancedClientSession => (UAEnhancedClientSessionBase)ClientSession;

	public override int DetermineRetrialDelay(Exception exception)
	{
		if (exception is UAEngineException engineException)
		{
			if (engineException.ErrorCode == 4704)
				return EnhancedClientSession.EnhancedClientSessionParameters.ServerShutdownRetrialDelay;
		}
		return base.DetermineRetrialDelay(exception);
	}
}
