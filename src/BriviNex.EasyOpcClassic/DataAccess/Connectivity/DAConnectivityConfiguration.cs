// Configuration data of DAConnectivityCore (the client selector parameters and the templates of new item point
// parameters), like UAPubSubConnectivityConfiguration of the OPC UA client.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Configuration data for <see cref="DAConnectivityCore"/>.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Configuration data for DAConnectivityCore.")]
    [Designable]
    [DisplayName("OPC-DA Connectivity Configuration")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DAConnectivityConfiguration :
        SelectorConfiguration<EasyDASharedParameters, EasyDAAdaptableParameters, EasyDAInstanceParameters>
    {
        #region Construction

        public DAConnectivityConfiguration()
        {
        }

        public DAConnectivityConfiguration([NotNull] DAConnectivityConfiguration connectivityConfiguration)
            : base(Always.PassThroughNonNull(connectivityConfiguration, nameof(connectivityConfiguration)))
        {
            ItemReadParametersTemplate = new DAItemPointReadParameters(connectivityConfiguration.ItemReadParametersTemplate);
            ItemSubscribeParametersTemplate = new DAItemPointSubscribeParameters(connectivityConfiguration.ItemSubscribeParametersTemplate);
            ItemWriteParametersTemplate = new DAItemPointWriteParameters(connectivityConfiguration.ItemWriteParametersTemplate);
        }

        public DAConnectivityConfiguration([NotNull] EasyDASharedParameters sharedParameters,
            [NotNull] EasyDAAdaptableParameters isolatedParameters, [NotNull] EasyDAInstanceParameters instanceParameters)
            : base(Always.PassThroughNonNull(sharedParameters, nameof(sharedParameters)),
                Always.PassThroughNonNull(isolatedParameters, nameof(isolatedParameters)),
                Always.PassThroughNonNull(instanceParameters, nameof(instanceParameters)))
        {
        }

        private DAConnectivityConfiguration([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            ItemReadParametersTemplate = info.GetObjectNotNull<DAItemPointReadParameters>(nameof(ItemReadParametersTemplate));
            ItemSubscribeParametersTemplate = info.GetObjectNotNull<DAItemPointSubscribeParameters>(nameof(ItemSubscribeParametersTemplate));
            ItemWriteParametersTemplate = info.GetObjectNotNull<DAItemPointWriteParameters>(nameof(ItemWriteParametersTemplate));
        }

        #endregion

        #region Default

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAConnectivityConfiguration Default => new DAConnectivityConfiguration();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointReadParameters DefaultItemReadParametersTemplate => new DAItemPointReadParameters();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters DefaultItemSubscribeParametersTemplate => new DAItemPointSubscribeParameters();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointWriteParameters DefaultItemWriteParametersTemplate => new DAItemPointWriteParameters();

        #endregion

        #region Properties

        /// <summary>
        /// Template for OPC item read parameters in newly added bindings.
        /// </summary>
        [NotNull]
        [Description("Template for OPC item read parameters in newly added bindings.")]
        [PropertyBehavior(true)]
        public DAItemPointReadParameters ItemReadParametersTemplate
        {
            get => _itemReadParametersTemplate;
            set => _itemReadParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Template for OPC item subscribe parameters in newly added bindings.
        /// </summary>
        [NotNull]
        [Description("Template for OPC item subscribe parameters in newly added bindings.")]
        [PropertyBehavior(true)]
        public DAItemPointSubscribeParameters ItemSubscribeParametersTemplate
        {
            get => _itemSubscribeParametersTemplate;
            set => _itemSubscribeParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Template for OPC item write parameters in newly added bindings.
        /// </summary>
        [NotNull]
        [Description("Template for OPC item write parameters in newly added bindings.")]
        [PropertyBehavior(true)]
        public DAItemPointWriteParameters ItemWriteParametersTemplate
        {
            get => _itemWriteParametersTemplate;
            set => _itemWriteParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
        }

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] DAConnectivityConfiguration left, [CanBeNull] DAConnectivityConfiguration right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAConnectivityConfiguration left, [CanBeNull] DAConnectivityConfiguration right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Overrides

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            var other = (DAConnectivityConfiguration)obj;
            return base.Equals(other)
                && ItemReadParametersTemplate.Equals(other.ItemReadParametersTemplate)
                && ItemSubscribeParametersTemplate.Equals(other.ItemSubscribeParametersTemplate)
                && ItemWriteParametersTemplate.Equals(other.ItemWriteParametersTemplate);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override object Clone()
        {
            return new DAConnectivityConfiguration(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(ItemReadParametersTemplate), ItemReadParametersTemplate);
            info.AddValue(nameof(ItemSubscribeParametersTemplate), ItemSubscribeParametersTemplate);
            info.AddValue(nameof(ItemWriteParametersTemplate), ItemWriteParametersTemplate);
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            ItemReadParametersTemplate = reader.DeserializeWithDefault(nameof(ItemReadParametersTemplate), XmlNs,
                DefaultItemReadParametersTemplate);
            ItemSubscribeParametersTemplate = reader.DeserializeWithDefault(nameof(ItemSubscribeParametersTemplate), XmlNs,
                DefaultItemSubscribeParametersTemplate);
            ItemWriteParametersTemplate = reader.DeserializeWithDefault(nameof(ItemWriteParametersTemplate), XmlNs,
                DefaultItemWriteParametersTemplate);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault(nameof(ItemReadParametersTemplate), XmlNs, ItemReadParametersTemplate,
                DefaultItemReadParametersTemplate);
            writer.SerializeWithDefault(nameof(ItemSubscribeParametersTemplate), XmlNs, ItemSubscribeParametersTemplate,
                DefaultItemSubscribeParametersTemplate);
            writer.SerializeWithDefault(nameof(ItemWriteParametersTemplate), XmlNs, ItemWriteParametersTemplate,
                DefaultItemWriteParametersTemplate);
        }

        #endregion

        #region Reset and ShouldSerialize (used by DAConnectivityCore)

        internal new void ResetInstanceParameters() => base.ResetInstanceParameters();

        internal new bool ShouldSerializeInstanceParameters() => base.ShouldSerializeInstanceParameters();

        internal new void ResetIsolatedParameters() => base.ResetIsolatedParameters();

        internal new bool ShouldSerializeIsolatedParameters() => base.ShouldSerializeIsolatedParameters();

        internal void ResetItemReadParametersTemplate() => ItemReadParametersTemplate = DefaultItemReadParametersTemplate;

        internal bool ShouldSerializeItemReadParametersTemplate() =>
            !ItemReadParametersTemplate.Equals(DefaultItemReadParametersTemplate);

        internal void ResetItemSubscribeParametersTemplate() => ItemSubscribeParametersTemplate = DefaultItemSubscribeParametersTemplate;

        internal bool ShouldSerializeItemSubscribeParametersTemplate() =>
            !ItemSubscribeParametersTemplate.Equals(DefaultItemSubscribeParametersTemplate);

        internal void ResetItemWriteParametersTemplate() => ItemWriteParametersTemplate = DefaultItemWriteParametersTemplate;

        internal bool ShouldSerializeItemWriteParametersTemplate() =>
            !ItemWriteParametersTemplate.Equals(DefaultItemWriteParametersTemplate);

        #endregion

        #region Private members

        [NotNull]
        private string XmlNs => "http://schemas.datacontract.org/2004/07/" + typeof(DAConnectivityConfiguration).Namespace;

        [NotNull]
        private DAItemPointReadParameters _itemReadParametersTemplate = DefaultItemReadParametersTemplate;

        [NotNull]
        private DAItemPointSubscribeParameters _itemSubscribeParametersTemplate = DefaultItemSubscribeParametersTemplate;

        [NotNull]
        private DAItemPointWriteParameters _itemWriteParametersTemplate = DefaultItemWriteParametersTemplate;

        #endregion
    }
}
