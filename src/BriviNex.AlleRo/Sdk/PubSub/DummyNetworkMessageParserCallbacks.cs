using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Represents a set of callbacks for which the default behavior is that the operation is not available.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DummyNetworkMessageParserCallbacks : INetworkMessageParserCallbacks
    {
        /// <summary>
        /// A dummy instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly DummyNetworkMessageParserCallbacks Instance = new DummyNetworkMessageParserCallbacks();

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyNetworkMessageParserCallbacks" /> class or a derived
        /// type.
        /// </summary>
        protected DummyNetworkMessageParserCallbacks()
        {
        }

        #region 'IAcceptNetworkMessageCallback' Members

        /// <summary>
        /// Specifies whether the NetworkMessage should be accepted based on the Dataset class ID.
        /// </summary>
        /// <param name="publisherId">The publisher ID.</param>
        /// <param name="dataSetClassId">The datasetClassId, if known.</param>
        /// <returns>
        /// The <see cref="bool" /> value.
        /// </returns>
        /// <remarks>Accepts all inputs.</remarks>
        public virtual bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
        {
            // The default places no filter on the dataset class ID, including Guid.Empty.
            return true;
        }

        /// <summary>
        /// Specifies whether the origin of the message should be accepted.
        /// </summary>
        /// <param name="origin">The origin.</param>
        /// <returns>
        /// The <see cref="bool" /> value.
        /// </returns>
        /// <remarks>Accepts all inputs.</remarks>
        public bool AcceptOrigin(object origin)
        {
            // The origin is checked for null even though every non-null origin is accepted. This
            // method is not virtual, so derived classes cannot narrow it by overriding.
            Always.RequiresNotNull(origin, nameof(origin));
            return true;
        }

        /// <summary>
        /// Specifies whether the NetworkMessage should be accepted based on the publisher ID.
        /// </summary>
        /// <param name="publisherId">The publisher ID.</param>
        /// <param name="wasCoercedToString">An indication whether publisher ID was coerced to string.</param>
        /// <returns>
        /// The boolean value.
        /// </returns>
        /// <remarks>Accepts all inputs.</remarks>
        public virtual bool AcceptPublisherId(object publisherId, bool wasCoercedToString)
        {
            // Every publisher ID is accepted, whether or not it was coerced to string.
            return true;
        }

        #endregion
    }
}
