/*
 * An inert connection monitor: it reports zero client sessions and IsStarted as false. Its two
 * events are declared but never raised by this class.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    internal class StoppedEasyUAServerConnectionMonitoring : IEasyUAServerConnectionMonitoring, IReadOnlyStartable
    {
        [ThrowsNothing]
        public StoppedEasyUAServerConnectionMonitoring()
        {
        }

        [ThrowsNothing]
        public int ClientSessionCount => 0;

        [ThrowsNothing]
        public bool IsStarted => false;

        /// <summary>
        /// Shared instance; the type holds no state, so one object can serve every caller.
        /// </summary>
        [NotNull]
        public static readonly StoppedEasyUAServerConnectionMonitoring Instance = new StoppedEasyUAServerConnectionMonitoring();

        /// <summary>
        /// NonSerialized on the backing field keeps attached handlers out of any serialized form of
        /// the object.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAClientSessionConnectionEventHandler ClientSessionConnected;

        [field: NonSerialized]
        public event EasyUAClientSessionConnectionEventHandler ClientSessionDisconnected;
    }
}
