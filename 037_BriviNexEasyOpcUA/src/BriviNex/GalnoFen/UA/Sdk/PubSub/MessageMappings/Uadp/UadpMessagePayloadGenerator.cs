using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.GalnoFen.UA.Sdk.PubSub.MessageMappings.Uadp
{
    /// <summary>
    /// A base class for a UADP message payload generator to be used with the <see cref="UadpNetworkMessageGenerator"/>.
    /// </summary>
    internal abstract class UadpMessagePayloadGenerator
    {
        /// <summary>
        /// Generates the payload for the message.
        /// </summary>
        /// <param name="currentTick">The time tick of the generation.</param>
        /// <param name="uadpNetworkMessageGenerator">The network generator, which can be used for formatting the results and also can be adapted with additional logic.</param>
        public abstract void Generate(long currentTick, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator);

        /// <summary>
        /// A virtual method called in the unlikely case of message formatting failure.
        /// </summary>
        /// <param name="operationResult">The operation result indicating the failure.</param>
        protected virtual void OnFormatFailure([NotNull] OperationResult operationResult)
        {
        }
    }
}
