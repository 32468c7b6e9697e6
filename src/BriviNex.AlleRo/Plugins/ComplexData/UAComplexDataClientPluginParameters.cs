using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{
    /// <summary>
    /// Contains parameters for OPC UA Complex Data Client plug-in.
    /// </summary>
    [Description("Contains parameters for OPC UA Complex Data Client plug-in.")]
    [DisplayName("OPC-UA Complex Data Client Plug-in Parameters")]
    [Designable]
    [Guid("1015D1DF-684A-496E-A8A4-5E9242D91FA9")]
    [ComDefaultInterface(typeof(_UAComplexDataClientPluginParameters))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAComplexDataClientPluginParameters : UAComplexDataParameters, _UAComplexDataClientPluginParameters
    {
        /// <summary>
        /// Initializes a new instance with default values.
        /// </summary>
        public UAComplexDataClientPluginParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance with values copied from another instance.
        /// </summary>
        public UAComplexDataClientPluginParameters([NotNull] UAComplexDataClientPluginParameters complexDataClientPluginParameters)
            : base(Always.PassThroughNonNull(complexDataClientPluginParameters, nameof(complexDataClientPluginParameters)))
        {
            IsolatedDataTypeModelProvider = complexDataClientPluginParameters.IsolatedDataTypeModelProvider;
            ThisClientForProviderOperations = complexDataClientPluginParameters.ThisClientForProviderOperations;
        }

        private UAComplexDataClientPluginParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            IsolatedDataTypeModelProvider = info.GetBoolean("IsolatedDataTypeModelProvider");
            ThisClientForProviderOperations = info.GetBoolean("ThisClientForProviderOperations");
        }

        /// <summary>
        /// Determines whether the data type model provider will be for this client only.
        /// </summary>
        [Description("Determines whether the data type model provider will be for this client only.")]
        [DisplayName("Isolated Data Type Model Provider")]
        [PropertyBehavior(true)]
        public bool IsolatedDataTypeModelProvider { get; set; }

        /// <summary>
        /// Determines whether the data type model provider will use this client for its own operations.
        /// </summary>
        [Description("Determines whether the data type model provider will use this client for its own operations.")]
        [DisplayName("This Client For Provider Operations")]
        [PropertyBehavior(true)]
        public bool ThisClientForProviderOperations { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj) =>
            base.Equals(obj) &&
            obj is UAComplexDataClientPluginParameters other &&
            other.IsolatedDataTypeModelProvider == IsolatedDataTypeModelProvider &&
            other.ThisClientForProviderOperations == ThisClientForProviderOperations;

        /// <inheritdoc />
        public override int GetHashCode() =>
            base.GetHashCode() ^ (IsolatedDataTypeModelProvider ? 2 : 0) ^ (ThisClientForProviderOperations ? 4 : 0);

        /// <inheritdoc />
        public override string ToString() => "UA Complex Data Client Plug-in Parameters";

        /// <inheritdoc />
        public override object Clone() => new UAComplexDataClientPluginParameters(this);

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("IsolatedDataTypeModelProvider", IsolatedDataTypeModelProvider);
            info.AddValue("ThisClientForProviderOperations", ThisClientForProviderOperations);
        }

        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            IsolatedDataTypeModelProvider = reader.ReadElementContentAsBooleanWithDefault("IsolatedDataTypeModelProvider", XmlNs, false);
            ThisClientForProviderOperations = reader.ReadElementContentAsBooleanWithDefault("ThisClientForProviderOperations", XmlNs, false);
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("IsolatedDataTypeModelProvider", XmlNs, IsolatedDataTypeModelProvider, false);
            writer.WriteElementStringAsBooleanWithDefault("ThisClientForProviderOperations", XmlNs, ThisClientForProviderOperations, false);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAComplexDataClientPluginParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UAComplexDataClientPluginParameters.StandardName
        {
            get => ((BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        Type _UAComplexDataClientPluginParameters.GetType() => GetType();

        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
    }
}
