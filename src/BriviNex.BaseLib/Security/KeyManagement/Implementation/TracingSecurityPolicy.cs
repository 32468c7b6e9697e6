/*
 * Decorates a security policy with trace output while leaving its behaviour unchanged. The six
 * size and URI properties pass straight through without tracing. Every method takes an id from
 * GroupingCounter, forwards to the inner policy and logs around the call. Methods that take key
 * material log each input array at Verbose before the call, and afterwards a summary at
 * Information that shows only array lengths. Methods without inputs log only the returned delegate
 * or sequence at Information. Lineage sharing with a traceable inner policy works as in the key
 * provider wrapper.
 */
namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Diagnostics.Managed;
    using BriviNex.BaseLib.Identification;
    using BriviNex.BaseLib.Instrumentation.Internal;
    using BriviNex.BaseLib.Internal;

    [DesignableAttribute(false)]
    internal class TracingSecurityPolicy : Object2, Internal.ISecurityPolicy, ITraceable
    {
        /// <summary>
        /// Trace source and switch name; the attributes below name Error as the switch default.
        /// Under an Error-level switch, only DeconstructKey calls that return an exception are
        /// written.
        /// </summary>
        private const string TraceSourceName = "BriviNex.Security.KeyManagement.ISecurityPolicy";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Internal.ISecurityPolicy _innerSecurityPolicy;

        public TracingSecurityPolicy([NotNull] Internal.ISecurityPolicy innerSecurityPolicy)
        {
            _innerSecurityPolicy = innerSecurityPolicy;

            // Takes the inner policy's lineage when it is traceable, otherwise a new Luid, so
            // stacked wrappers trace under one lineage.
            this.TracingLineage = (innerSecurityPolicy as ITraceable)?.TracingLineage ?? Luid.NewLuid();
            this.GroupingCounter = new LongObjectCounter<Luid>(this.TracingLineage);
        }

        #region Overrides of Object

        public override string ToString()
        {
            return "Tracing -> " + _innerSecurityPolicy?.ToString();
        }

        #endregion

        #region Implementation of ISecurityPolicy

        public Luid TracingLineage { get; }

        /// <summary>
        /// Size and URI properties forward without tracing or taking an id, so reading them leaves
        /// GroupingCounter untouched.
        /// </summary>
        public int EncryptingKeySize
        {
            get { return _innerSecurityPolicy.EncryptingKeySize; }
        }

        public int KeyNonceSize
        {
            get { return _innerSecurityPolicy.KeyNonceSize; }
        }

        public int MessageNonceSize
        {
            get { return _innerSecurityPolicy.MessageNonceSize; }
        }

        public int SignatureSize
        {
            get { return _innerSecurityPolicy.SignatureSize; }
        }

        public int SigningKeySize
        {
            get { return _innerSecurityPolicy.SigningKeySize; }
        }

        public string UriString
        {
            get { return _innerSecurityPolicy.UriString; }
        }

        /// <summary>
        /// Traced only after the call, at Information, with the returned delegate as the argument;
        /// nothing is logged beforehand because there are no inputs.
        /// </summary>
        public Func<long, long> ComputeEncryptedSizeFunction()
        {
            var id = this.GroupingCounter.Next();

            var result = _innerSecurityPolicy.ComputeEncryptedSizeFunction();

            TraceSource.TraceInformation("{0} {1} -> {2}", id, nameof(ComputeEncryptedSizeFunction), result);

            return result;
        }

        public byte[] ConstructKey(byte[] signingKey, byte[] encryptingKey, byte[] keyNonce)
        {
            var id = this.GroupingCounter.Next();

            // Three separate Verbose lines carry the whole input arrays. They are written before
            // the inner call, so they remain in the trace if that call throws.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: signingKey {2}", id, nameof(ConstructKey),
                signingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: encryptingKey {2}", id, nameof(ConstructKey),
                encryptingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: keyNonce {2}", id, nameof(ConstructKey),
                keyNonce);

            var result = _innerSecurityPolicy.ConstructKey(signingKey, encryptingKey, keyNonce);

            // The summary line uses lengths only. For example, inputs of 32, 32 and 16 bytes with
            // an 80-byte result trace as [32], [32], [16] -> [80].
            TraceSource.TraceInformation(
                "{0} {1}: signingKey [{2}], encryptingKey [{3}], keyNonce [{4}] -> [{5}]", id,
                nameof(ConstructKey), signingKey.Length, encryptingKey.Length, keyNonce.Length, result.Length);
            // The constructed key array itself appears only at Verbose.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1} -> {2}", id, nameof(ConstructKey), result);

            return result;
        }

        public Func<byte[], Stream, Stream> CreateDecryptingFunction
            (byte[] encryptingKey, byte[] keyNonce)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: encryptingKey {2}", id,
                nameof(CreateDecryptingFunction), encryptingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: keyNonce {2}", id,
                nameof(CreateDecryptingFunction), keyNonce);

            // The result is a delegate and is logged as an object; later calls to the returned
            // function are not traced.
            var result = _innerSecurityPolicy.CreateDecryptingFunction(encryptingKey, keyNonce);

            TraceSource.TraceInformation(
                "{0} {1}: encryptingKey [{2}], keyNonce [{3}] -> {4}", id,
                nameof(CreateDecryptingFunction), encryptingKey.Length, keyNonce.Length, result);

            return result;
        }

        public Func<byte[], Stream, Stream> CreateEncryptingFunction
            (byte[] encryptingKey, byte[] keyNonce)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: encryptingKey {2}", id,
                nameof(CreateEncryptingFunction), encryptingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: keyNonce {2}", id, nameof(CreateEncryptingFunction),
                keyNonce);

            // As with decryption, only the factory call is traced; streams produced by the
            // returned function run without tracing.
            var result = _innerSecurityPolicy.CreateEncryptingFunction(encryptingKey, keyNonce);

            TraceSource.TraceInformation(
                "{0} {1}: encryptingKey [{2}], keyNonce [{3}] -> {4}", id,
                nameof(CreateEncryptingFunction), encryptingKey.Length, keyNonce.Length, result);

            return result;
        }

        public Func<byte[]> CreateGenerateKeyFunction()
        {
            var id = this.GroupingCounter.Next();

            var result = _innerSecurityPolicy.CreateGenerateKeyFunction();

            TraceSource.TraceInformation("{0} {1} -> {2}", id, nameof(CreateGenerateKeyFunction), result);

            return result;
        }

        public IEnumerable<byte[]> CreateMessageNonceSequence()
        {
            var id = this.GroupingCounter.Next();

            // The sequence is passed on as returned, and the wrapper never enumerates it, so
            // logging it consumes no nonces.
            var result = _innerSecurityPolicy.CreateMessageNonceSequence();

            TraceSource.TraceInformation("{0} {1} -> {2}", id, nameof(CreateMessageNonceSequence), result);

            return result;
        }

        public Func<Stream, byte[]> CreateSigningFunction(byte[] signingKey)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: signingKey {2}", id, nameof(CreateSigningFunction),
                signingKey);

            // The signing function is forwarded unwrapped, so the signatures it later computes are
            // not traced.
            var result = _innerSecurityPolicy.CreateSigningFunction(signingKey);

            TraceSource.TraceInformation("{0} {1}: signingKey [{2}] -> {3}", id,
                nameof(CreateSigningFunction), signingKey.Length, result);

            return result;
        }

        public Exception DeconstructKey(byte[] key, out byte[] signingKey, out byte[] encryptingKey, out byte[] keyNonce)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: key {2}", id, nameof(DeconstructKey), key);

            // The inner call fills the out arrays before any outcome is logged.
            var result = _innerSecurityPolicy.DeconstructKey(key, out signingKey, out encryptingKey, out keyNonce);

            // A null result means the inner policy reported no error and is logged at Information;
            // a returned exception raises the same line to Error. The out arrays may be null, so
            // their lengths use ?. and format as blank.
            TraceSource.TraceEvent(result == null ? TraceEventType.Information : TraceEventType.Error, 0, // not-double-negation
                "{0} {1}: key [{2}] -> {3}; signingKey [{4}], encryptingKey [{5}], keyNonce [{6}]", id,
                nameof(DeconstructKey), key.Length, result, signingKey?.Length, encryptingKey?.Length, keyNonce?.Length);
            // Each extracted part gets its own Verbose line, written whether or not an error was
            // returned.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: key [{2}] -> signingKey {3}", id,
                nameof(DeconstructKey), key.Length, signingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: key [{2}] -> encryptingKey {3}", id,
                nameof(DeconstructKey), key.Length, encryptingKey);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: key [{2}] -> keyNonce {3}", id,
                nameof(DeconstructKey), key.Length, keyNonce);

            return result;
        }

        #endregion

        #region Trace Source

        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Security policy in security key management.")]
        [Diagnostics.Managed.SwitchDefault(TraceSourceName, "Error")]
#pragma warning disable 618
        [TraceSource(TraceSourceName)]
#pragma warning restore 618
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        #endregion

        /// <summary>
        /// One counter per instance, shared by every traced method, so ids follow the order of
        /// calls across the whole policy.
        /// </summary>
        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }
    }
}
