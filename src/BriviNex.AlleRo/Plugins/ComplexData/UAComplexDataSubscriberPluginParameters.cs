using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{
    /// <summary>
    /// Contains parameters for OPC UA Complex Data Subscriber plug-in.
    /// </summary>
    [Description("Contains parameters for OPC UA Complex Data Subscriber plug-in.")]
    [DisplayName("OPC-UA Complex Data Subscriber Plug-in Parameters")]
    [Designable]
    [Guid("2ABECB9E-9ACB-4DDF-95AD-9358DB79F187")]
    [ComDefaultInterface(typeof(_UAComplexDataSubscriberPluginParameters))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAComplexDataSubscriberPluginParameters : UAComplexDataParameters, _UAComplexDataSubscriberPluginParameters
    {
        /// <summary>
        /// Initializes a new instance with default values.
        /// </summary>
        public UAComplexDataSubscriberPluginParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance with values copied from another instance.
        /// </summary>
        public UAComplexDataSubscriberPluginParameters([NotNull] UAComplexDataSubscriberPluginParameters complexDataSubscriberPluginParameters)
            : base(Always.PassThroughNonNull(complexDataSubscriberPluginParameters, nameof(complexDataSubscriberPluginParameters)))
        {
        }

        private UAComplexDataSubscriberPluginParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <inheritdoc />
        public override string ToString() => "UA Complex Data Subscriber Plug-in Parameters";

        /// <inheritdoc />
        public override object Clone() => new UAComplexDataSubscriberPluginParameters(this);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAComplexDataSubscriberPluginParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UAComplexDataSubscriberPluginParameters.StandardName
        {
            get => ((BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        Type _UAComplexDataSubscriberPluginParameters.GetType() => GetType();
    }
}
