using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// PubSub Locators.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PubSubLocators
    {
        private ushort dataSetWriterId;
        private string dataSetWriterName;
        private object publisherId;
        private ushort writerGroupId;
        private string writerGroupName;

        /// <summary>
        /// Gets the <see cref="DataSetWriterId"/> property value.
        /// </summary>
        /// <seealso cref=" DataSetWriterId"/>
        public ushort DataSetWriterId
        {
            [Pure]
            get => this.dataSetWriterId;
            protected set => this.dataSetWriterId = value;
        }

        /// <summary>
        /// Gets the <see cref="DataSetWriterName"/> property value.
        /// </summary>
        /// <seealso cref=" DataSetWriterName"/>
        [CanBeNull]
        public string DataSetWriterName
        {
            [Pure]
            get => this.dataSetWriterName;
            protected set => this.dataSetWriterName = value;
        }

        /// <summary>
        /// Gets the <see cref="PublisherId"/> property value.
        /// </summary>
        /// <seealso cref=" PublisherId"/>
        [CanBeNull]
        public object PublisherId
        {
            [Pure]
            get => this.publisherId;
            protected set => this.publisherId = value;
        }

        /// <summary>
        /// Gets the <see cref="WriterGroupId"/> property value.
        /// </summary>
        /// <seealso cref=" WriterGroupId"/>
        public ushort WriterGroupId
        {
            [Pure]
            get => this.writerGroupId;
            protected set => this.writerGroupId = value;
        }

        /// <summary>
        /// Gets the <see cref="WriterGroupName"/> property value.
        /// </summary>
        /// <seealso cref=" WriterGroupName"/>
        [CanBeNull]
        public string WriterGroupName
        {
            [Pure]
            get => this.writerGroupName;
            protected set => this.writerGroupName = value;
        }

        /// <summary>
        /// A null value of the <see cref="PubSubLocators"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly PubSubLocators Null = new PubSubLocators();

        /// <summary>
        /// Initializes a new instance of the <see cref="PubSubLocators"/> class, with null component parts.
        /// </summary>
        public PubSubLocators()
        {
        }

        /// <summary>
        /// Creates and initializes the instance.
        /// </summary>
        /// <param name="publisherId">Publisher ID</param>
        /// <param name="writerGroupId">Writer group ID</param>
        /// <param name="writerGroupName">Writer group name</param>
        /// <param name="dataSetWriterId">Dataset writer ID</param>
        /// <param name="dataSetWriterName">Dataset writer name</param>
        /// <remarks>
        /// <para>
        /// There should ordinarily be no need to create a new instance of this class, because its instances are passed
        /// as arguments to certain callbacks.<br/> This constructor is available in case that an extra usage of this
        /// class is needed.
        /// </para>
        /// </remarks>
        public PubSubLocators(
            [CanBeNull] object publisherId, ushort writerGroupId, [CanBeNull] string writerGroupName,
            ushort dataSetWriterId, [CanBeNull] string dataSetWriterName)
        {
            this.PublisherId = publisherId;
            this.WriterGroupId = writerGroupId;
            this.WriterGroupName = writerGroupName;
            this.DataSetWriterId = dataSetWriterId;
            this.DataSetWriterName = dataSetWriterName;
        }

        /// <summary>
        /// Creates and initializes the instance.
        /// </summary>
        /// <param name="publisherId">Publisher ID</param>
        /// <param name="writerGroupId">Writer group ID</param>
        /// <param name="dataSetWriterId">Dataset writer ID</param>
        public PubSubLocators([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId)
        {
            this.PublisherId = publisherId;
            this.WriterGroupId = writerGroupId;
            this.DataSetWriterId = dataSetWriterId;
        }

        /// <summary>
        /// Copy constructor based on another instance of the class.
        /// </summary>
        /// <param name="pubSubLocators">The existing instance.</param>
        public PubSubLocators([NotNull] PubSubLocators pubSubLocators)
        {
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
            this.PublisherId = pubSubLocators.PublisherId;
            this.WriterGroupId = pubSubLocators.WriterGroupId;
            this.WriterGroupName = pubSubLocators.WriterGroupName;
            this.DataSetWriterId = pubSubLocators.DataSetWriterId;
            this.DataSetWriterName = pubSubLocators.DataSetWriterName;
        }

        /// <summary>
        /// For debugging.
        /// </summary>
        /// <returns>
        /// A string composed of the part values.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        public override string ToString()
        {
            return $"{UAPubSubUtilities.FormatInternalPublisherId(this.PublisherId)}, {this.WriterGroupId}/{this.WriterGroupName}, {this.DataSetWriterId}/{this.DataSetWriterName}";
        }
    }
}
