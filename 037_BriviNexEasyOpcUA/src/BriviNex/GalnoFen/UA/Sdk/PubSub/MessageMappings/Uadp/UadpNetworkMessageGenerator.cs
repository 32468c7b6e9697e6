using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.GalnoFen.UA.Sdk.PubSub.Security;

using Opc.Ua;

namespace BriviNex.GalnoFen.UA.Sdk.PubSub.MessageMappings.Uadp
{
    /// <summary>
    /// A base class for an adaptive UADP network message generator.
    /// </summary>
    internal class UadpNetworkMessageGenerator : IObservable<byte[]>, IUadpNetworkMessageFormatterCallbacks
    {
        /// <summary>
        /// Lazy defers the virtual CreateUadpNetworkMessageFormatter call until the first Generate,
        /// so an override never runs during construction. This Lazy constructor is thread-safe, so
        /// only one formatter is created.
        /// </summary>
        [NotNull]
        private readonly Lazy<UadpNetworkMessageFormatter> _lazyUadpNetworkMessageFormatter;

        /// <summary>
        /// Guarded by locking the set itself. Add, Remove and the snapshot taken in Emit all
        /// take this lock.
        /// </summary>
        [NotNull]
        private readonly HashSet<IObserver<byte[]>> _observers;

        /// <summary>
        /// A ushort, so after 65535 it wraps to 0.
        /// </summary>
        private ushort _sequenceNumber;

        /// <summary>
        /// Makes numbering, formatting and emission one step, so observers get messages in
        /// sequence-number order.
        /// </summary>
        [NotNull]
        private readonly object _serialize;

        /// <summary>
        /// Initializes a new instance of the <see cref="UadpNetworkMessageGenerator"/> class.
        /// </summary>
        public UadpNetworkMessageGenerator()
        {
            this.Origin = new object();
            // Observers are compared by reference, so an overridden Equals cannot merge two
            // distinct observers. Subscribing the same instance twice registers it once.
            this._observers = new HashSet<IObserver<byte[]>>(ReferenceEqualityComparer<IObserver<byte[]>>.Instance);
            this._serialize = new object();
            this._lazyUadpNetworkMessageFormatter = new Lazy<UadpNetworkMessageFormatter>(this.CreateUadpNetworkMessageFormatter);
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.ForceKeyReset"/> interface member.
        /// </summary>
        public virtual bool ForceKeyReset
        {
            get { return false; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.IsEncrypted"/> interface member.
        /// </summary>
        public virtual bool IsEncrypted
        {
            get { return false; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.IsSigned"/> interface member.
        /// </summary>
        public virtual bool IsSigned
        {
            get { return false; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.SecurityEnabled"/> interface member.
        /// </summary>
        public virtual bool SecurityEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.GroupVersion"/> interface member.
        /// </summary>
        public virtual uint GroupVersion
        {
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.MaxNetworkMessageSize"/> interface member.
        /// </summary>
        public virtual uint MaxNetworkMessageSize
        {
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.MinNetworkMessageSize"/> interface member.
        /// </summary>
        public virtual uint MinNetworkMessageSize
        {
            // Zero means no padding, because no message length is below zero.
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.NetworkMessageContentMask"/> interface member.
        /// </summary>
        public virtual UadpNetworkMessageContentMask NetworkMessageContentMask
        {
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.NetworkMessageType"/> interface member.
        /// </summary>
        public virtual byte NetworkMessageType
        {
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.Origin"/> interface member.
        /// </summary>
        [NotNull]
        public virtual object Origin
        {
            // A fresh object per generator, set once in the constructor. Its identity tells this
            // generator's messages apart.
            get;
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.ObtainSenderSecurityMethods"/> interface member.
        /// </summary>
        [NotNull]
        public virtual ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(long tick) =>
            ValueResult.Failure<SenderSecurityMethods>(new NotSupportedException(
                "The default UADP NetworkMessage generator does not support obtaining sender security methods."));

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.PublisherId"/> interface member.
        /// </summary>
        [CanBeNull]
        public virtual object PublisherId
        {
            get { return null; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.RequestOrResponseType"/> interface member.
        /// </summary>
        public virtual byte RequestOrResponseType
        {
            get { return 0; }
        }

        /// <summary>
        /// Implements the <see cref="IUadpNetworkMessageFormatterCallbacks.WriterGroupId"/> interface member.
        /// </summary>
        public virtual ushort WriterGroupId
        {
            get { return 0; }
        }

        /// <summary>
        /// Occurs when an observer has failed, e.g. by throwing an exception in the callback method.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? ObserverFailure;

        /// <summary>
        /// Generates a new message.
        /// </summary>
        public void Generate(long currentTick, [NotNull] byte[] payload, bool isChunkMessage, Guid dataSetClassId,
            ushort networkMessageNumber, [CanBeNull] UInt16Collection dataSetWriterIds, [CanBeNull] Dictionary<ushort, object>? promotedFields)
        {
            // Resolved outside the lock. The Lazy instance is thread-safe on its own.
            UadpNetworkMessageFormatter uadpNetworkMessageFormatter = this._lazyUadpNetworkMessageFormatter.Value;

            lock (this._serialize)
            {
                DateTime timestamp = DateTime.Now;

                UadpNetworkMessage uadpNetworkMessage = new UadpNetworkMessage(
                        networkMessageOrigin: this.Origin,
                        isChunkMessage: isChunkMessage,
                        networkMessageType: this.NetworkMessageType,
                        publisherId: this.PublisherId,
                        dataSetClassId: dataSetClassId,
                        writerGroupId: this.WriterGroupId,
                        groupVersion: this.GroupVersion,
                        networkMessageNumber: networkMessageNumber,
                        sequenceNumber: this._sequenceNumber,
                        dataSetWriterIds: dataSetWriterIds,
                        requestOrResponseType: this.RequestOrResponseType,
                        timestamp: timestamp,
                        picoSeconds: 0,
                        promotedFields: promotedFields,
                        currentTick: -1,
                        payload: payload
                    );

                // Incremented before formatting, so a message that fails to format still uses up
                // its number. The next message skips it.
                this._sequenceNumber++;

                byte[] bytes;

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    OperationResult operationResult = uadpNetworkMessageFormatter.Format(
                        currentTick,
                        this.NetworkMessageContentMask,
                        uadpNetworkMessage,
                        memoryStream,
                        this);

                    // On failure nothing is emitted. Observers do not learn of the failure; only
                    // OnFormatFailure sees it.
                    if (!operationResult.Succeeded)
                    {
                        this.OnFormatFailure(operationResult);
                        return;
                    }

                    bytes = memoryStream.ToArray();
                }

                // The length is compared as long against the uint minimum. Padding adds trailing
                // zero bytes: a 40-byte message with a minimum of 64 gains 24 zeros.
                long bytesLength = bytes.Length;
                if (bytesLength < this.MinNetworkMessageSize)
                {
                    Array.Resize(ref bytes, (int)this.MinNetworkMessageSize);
                }

                this.Emit(bytes);
            }
        }

        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        public IDisposable Subscribe(IObserver<byte[]> observer)
        {
            lock (this._observers)
            {
                this._observers.Add(observer);
            }
            // Disposing more than once is harmless, because removing an absent observer does
            // nothing.
            return new ActionDisposable(() =>
            {
                this.Unsubscribe(observer);
            });
        }

        private void Emit([NotNull] byte[] messageData)
        {
            List<IObserver<byte[]>> observers;
            lock (this._observers)
            {
                observers = new List<IObserver<byte[]>>(this._observers);
            }
            // OnNext runs concurrently for different observers, and every observer gets the
            // same array instance. The call returns only after all observers finish, still
            // inside the serialize lock.
            Parallel.ForEach(observers, observer =>
            {
                this.ObserverOnNext(messageData, observer);
            });
        }

        private void ObserverFailed([NotNull] Exception exception)
        {
            this.OnObserverFailure(new FailureEventArgs(exception));
        }

        private void ObserverOnNext([NotNull] byte[] value, [NotNull] IObserver<byte[]> observer)
        {
            try
            {
                observer.OnNext(value);
            }
            catch (Exception exception)
            {
                // A throwing observer does not stop delivery to the others. Its exception goes to
                // ObserverFailure, possibly on a worker thread and alongside other failures.
                this.ObserverFailed(exception);
            }
        }

        private void OnObserverFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            // With no handlers attached, observer exceptions are silently dropped.
            this.ObserverFailure?.Invoke(this, failureEventArgs);
        }

        private void Unsubscribe([NotNull] IObserver<byte[]> observer)
        {
            lock (this._observers)
            {
                this._observers.Remove(observer);
            }
        }

        /// <summary>
        /// Creates <see cref="UadpNetworkMessageFormatter"/>.
        /// </summary>
        [NotNull]
        protected virtual UadpNetworkMessageFormatter CreateUadpNetworkMessageFormatter()
        {
            return new UadpNetworkMessageFormatter();
        }

        /// <summary>
        /// A virtual method called in the unlikely case of message formatting failure. Empty by default.
        /// </summary>
        /// <param name="operationResult">The operation result indicating the failure.</param>
        protected virtual void OnFormatFailure([NotNull] OperationResult operationResult)
        {
        }
    }
}
