using System;

using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Pub/Sub "smart" DataSetReader.
    /// This serves as a base class for application-specific "smart" subscriptions.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class UAPubSubSmartDataSetReader : UAPubSubSmartObject
    {
        private readonly UAPubSubSmartDataSetReaderKey _smartDataSetReaderKey;

        /// <summary>
        /// This count is not synchronized and not checked against zero here. Owners adjust it.
        /// </summary>
        private int _usageCount;

        /// <summary>
        /// Usage count.
        /// </summary>
        [PublicAPI]
        public int UsageCount
        {
            get { return _usageCount; }
            set { _usageCount = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smartDataSetReaderKey">Smart DataSetReader key.</param>
        public UAPubSubSmartDataSetReader([NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            Always.RequiresNotNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey));

            _smartDataSetReaderKey = smartDataSetReaderKey;

            // Locators are built on first use, not here, because DataSetReader is usually assigned
            // after construction.
            _lazyPubSubLocators = new System.Lazy<UAPubSubLocators>(CreatePubSubLocators);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly System.Lazy<UAPubSubLocators> _lazyPubSubLocators;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAPubSubSmartReaderGroup _smartReaderGroup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OperationResult _readerResult = OperationResult.Success;

        /// <summary>
        /// The DataSetReader this smart DataSetReader is bound to (if any).
        /// </summary>
        [PublicAPI, CanBeNull]
        public DataSetReader DataSetReader { get; internal set; }

        /// <summary>
        /// The result of this <strong>Smart</strong> DataSetReader.
        /// </summary>
        /// <remarks>
        /// It is obtained by merging <see cref="UAPubSubSmartObject.InternalResult"/> and <see cref="UAPubSubSmartObject.ParentResult"/>.
        /// </remarks>
        /// <seealso cref="UAPubSubSmartObject.Result"/>
        /// <seealso cref="UAPubSubSmartObject.ParentResult"/>
        [NotNull]
        public OperationResult ReaderResult
        {
            get { return _readerResult; }
            private set
            {
                // An equal result is ignored, so OnReaderResultChange runs only on an actual
                // change.
                if (value == _readerResult) return;

                var oldValue = _readerResult;
                _readerResult = value;
                OnReaderResultChange(oldValue);
            }
        }

        /// <summary>
        /// The smart reader group to which this "smart" DataSetReader is bound.
        /// </summary>
        [PublicAPI, CanBeNull]
        public UAPubSubSmartReaderGroup SmartReaderGroup
        {
            get => _smartReaderGroup;
            internal set
            {
                var oldValue = _smartReaderGroup;
                _smartReaderGroup = value;

                // The change callback fires only when a different group instance is assigned, and
                // not when the same one is assigned again.
                if (!ReferenceEquals(_smartReaderGroup, oldValue))
                    OnSmartReaderGroupChange(oldValue);
            }
        }

        /// <summary>
        /// The key of the current "smart" DataSetReader.
        /// </summary>
        [PublicAPI, NotNull]
        public UAPubSubSmartDataSetReaderKey SmartDataSetReaderKey => _smartDataSetReaderKey;

        /// <summary>
        /// Callback invoked after the value of <see cref="ReaderResult"/> property has changed.
        /// </summary>
        protected virtual void OnReaderResultChange([NotNull] OperationResult oldValue)
        {
            Always.RequiresNotNull(oldValue, nameof(oldValue));
        }

        /// <summary>
        /// Callback invoked after the value of <see cref="SmartReaderGroup"/> property has changed.
        /// </summary>
        protected virtual void OnSmartReaderGroupChange([CanBeNull] UAPubSubSmartReaderGroup oldValue)
        {
        }

        /// <summary>
        /// Updates the value of <see cref="UAPubSubSmartObject.Result"/> property.
        /// </summary>
        /// <remarks>
        /// Typically, this should set <see cref="UAPubSubSmartObject.Result"/> to some "merge" of <see cref="UAPubSubSmartObject.InternalResult"/> and <see cref="UAPubSubSmartObject.ParentResult"/>.
        /// </remarks>
        protected override void UpdateObjectResult()
        {
            // An own failure wins over the parent's. With its own success, the reader mirrors the
            // group's result.
            ReaderResult = InternalResult.Succeeded
                ? ParentResult
                : InternalResult;
        }

        /// <summary>
        /// The locators for deducing node ids and expanded node ids to be used for the current Pub/Sub target.
        /// </summary>
        [NotNull]
        protected internal UAPubSubLocators PubSubLocators => _lazyPubSubLocators.Value;

        /// <summary>
        /// Provides the value of <see cref="PubSubLocators"/> property.
        /// </summary>
        /// <returns>The new value, as necessary.</returns>
        [NotNull]
        private UAPubSubLocators CreatePubSubLocators()
        {
            // The value is computed once and cached. If DataSetReader is still null on first
            // access, the publisher id comes from null and stays that way even after DataSetReader
            // is set later.
            return new UAPubSubLocators(UAPublisherId.FromInternalValue(DataSetReader?.Data.PublisherId.Value));
        }

        /// <summary>
        /// Technical invariant for this class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
