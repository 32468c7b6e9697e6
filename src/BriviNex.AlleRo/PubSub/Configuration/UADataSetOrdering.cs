using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Specifies the possible options for the ordering of dataset messages inside
    /// network messages.
    /// </summary>
    [ComVisible(true)]
    [Description("Specifies the possible options for the ordering of dataset messages inside network messages.")]
    [Guid("9E9D1018-D876-4A5A-BC5B-926A5E60AFC7")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC UA DataSet Ordering")]
    public enum UADataSetOrdering
    {
        /// <summary>
        /// The ordering of dataset messages is not specified.
        /// </summary>
        [Description("The ordering of dataset messages is not specified.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Undefined")]
        Undefined = 0,

        /// <summary>
        /// Dataset messages are ordered ascending by the value of their corresponding dataset writer Ids.
        /// </summary>
        [Description("Dataset messages are ordered ascending by the value of their corresponding dataset writer Ids.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Ascending Writer Id")]
        AscendingWriterId = 1,

        /// <summary>
        /// Dataset messages are ordered ascending by the value of their corresponding dataset writer Ids and
        /// only one dataset message is sent per network message.
        /// </summary>
        [Description("Dataset messages are ordered ascending by the value of their corresponding dataset writer Ids and only one dataset message is sent per network message.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Ascending Writer Id Single")]
        AscendingWriterIdSingle = 2
    }
}
