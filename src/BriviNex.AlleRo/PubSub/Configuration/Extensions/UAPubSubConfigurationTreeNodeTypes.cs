using System;
using System.ComponentModel;
#if DESIGN
using System.ComponentModel.Design;
#endif
using System.Runtime.InteropServices;

#if DESIGN
#endif
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

#pragma warning disable 419 // SEE ALSO references in comments can't be resolved.

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions
{
    /// <summary>
    /// The type of node in PubSub configuration tree.
    /// </summary>
    [Description("The type of node in PubSub configuration tree.")]
    [DisplayName2("OPC-UA PubSub Configuration Tree Node Types")]
    [Flags]
    [ComVisible(false)]
    [Designable(true)]
    public enum UAPubSubConfigurationTreeNodeTypes
    {
        /// <summary>
        /// PubSub configuration.
        /// </summary>
        PubSubConfiguration = 0x0001,

        /// <summary>
        /// PubSub connection.
        /// </summary>
        PubSubConnection = 0x0002,

        /// <summary>
        /// Writer group.
        /// </summary>
        WriterGroup = 0x0004,

        /// <summary>
        /// Dataset writer.
        /// </summary>
        DataSetWriter = 0x0008,

        /// <summary>
        /// Reader group.
        /// </summary>
        ReaderGroup = 0x0010,

        /// <summary>
        /// Dataset reader.
        /// </summary>
        DataSetReader = 0x0020,

        /// <summary>
        /// Dataset folder.
        /// </summary>
        DataSetFolder = 0x0040,

        /// <summary>
        /// Published dataset.
        /// </summary>
        PublishedDataSet = 0x0080,

        /// <summary>
        /// Published dataset source.
        /// </summary>
        PublishedDataSetSource = 0x0100,

        /// <summary>
        /// None.
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// All.
        /// </summary>
        All = PubSubConfiguration | PubSubConnection | WriterGroup | DataSetWriter | ReaderGroup
              | DataSetReader | DataSetFolder | PublishedDataSet | PublishedDataSetSource
    }
}
