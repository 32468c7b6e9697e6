/*
 * Wraps a DataSetReaderDataType configuration as a PubSub object under an optional parent
 * component. The enabled flag lives in the wrapped data itself: the constructor seeds the base
 * with its Enabled value, and the two overrides read and write that same field.
 */
using System;
using System.Reactive.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class DataSetReader : PubSubObject<DataSetReaderDataType>
    {
        /// <summary>
        /// The argument goes through PassThroughNonNull before its Enabled value is read.
        /// </summary>
        public DataSetReader(
            [CanBeNull] PubSubComponent parent, [NotNull] DataSetReaderDataType dataSetReaderData)
        : base(parent, dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)),
            dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)).Enabled)
        {
        }

        /// <summary>
        /// (Overrides <see cref="PubSubObject{TTypeDefinition}.GetEnabled"/>.)
        /// </summary>
        protected internal override bool GetEnabled()
        {
            return Data.Enabled;
        }

        /// <summary>
        /// (Overrides <see cref="PubSubObject{TTypeDefinition}.SetEnabled"/>.)
        /// </summary>
        protected internal override void SetEnabled(bool enabled)
        {
            Data.Enabled = enabled;
        }
    }
}
