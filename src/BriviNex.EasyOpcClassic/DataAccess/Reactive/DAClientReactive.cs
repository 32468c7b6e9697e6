// The base of the OPC Data Access reactive classes (DAItemChangedObservable<T> and DAWriteItemValueObserver<T>; used
// by DAItemSubscription), like its twin for OPC Alarms&Events, AEClientReactive: the client comes from
// EasyDAClientCoreProvider, behind the licensing wrappers.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    /// <summary>
    /// Base class for OPC Data Access push-based notification providers (observables) and receivers (observers).
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("Base class for OPC Data Access push-based notification providers (observables) and receivers (observers).")]
    [Designable]
    [DisplayName("OPC-DA Client Reactive")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(EasyDAClientSelector))]
    public class DAClientReactive : BriviNex.BaseLib.Info
    {
        internal DAClientReactive()
            : this(DefaultClientSelector, DefaultAliasProvider)
        {
        }

        internal DAClientReactive([NotNull] EasyDAClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider)
        {
            _aliasProvider = aliasProvider;
            _clientSelector = new EasyDAClientSelector(clientSelector);
        }

        internal DAClientReactive([NotNull] DAClientReactive reactive)
            : this(Check.PassThroughNonNull(reactive, nameof(reactive)).ClientSelector, reactive.AliasProvider)
        {
        }

        protected DAClientReactive([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            _aliasProvider = info.GetObjectNotNull<IAliasProvider>("AliasProvider");
            _clientSelector = info.GetObjectNotNull<EasyDAClientSelector>("ClientSelector");
        }

        /// <summary>
        /// Gets or sets the default alias provider, which is used by new instances of OPC Reactive Extensions objects
        /// for resolving aliases.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public static IAliasProvider DefaultAliasProvider
        {
            get { return _defaultAliasProvider; }
            set { _defaultAliasProvider = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the default client selector, which is used by new instances of OPC Reactive Extensions
        /// objects as the template for selecting a client.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public static EasyDAClientSelector DefaultClientSelector
        {
            get { return _defaultClientSelector; }
            set { _defaultClientSelector = Always.PassThroughNonNull(value, nameof(value)); }
        }

        public static bool operator ==([CanBeNull] DAClientReactive left, [CanBeNull] DAClientReactive right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAClientReactive left, [CanBeNull] DAClientReactive right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the alias provider to be used for resolving aliases by this reactive object.
        /// </summary>
        [Description("The alias provider to be used for resolving aliases by this reactive object.")]
        [DisplayName("Alias Provider")]
        [NotNull]
        public IAliasProvider AliasProvider
        {
            get { return _aliasProvider; }
        }

        /// <summary>
        /// Gets the selector of the client object that is used for OPC Data Access operations.
        /// </summary>
        [Description("The selector of the client object that is used for OPC Data Access operations.")]
        [DisplayName("Client Selector")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public EasyDAClientSelector ClientSelector
        {
            get { return _clientSelector; }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAliasProvider _aliasProvider;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAClientSelector _clientSelector;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyDAClientSelector _defaultClientSelector = new EasyDAClientSelector(typeof(DAClientReactive).FullName ?? "");

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IAliasProvider _defaultAliasProvider = AliasingManagement.Instance.AliasRepository;

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAClientReactive)obj);
        }

        public override int GetHashCode()
        {
            return ClientSelector.GetHashCode();
        }

        public override object Clone()
        {
            return new DAClientReactive(this);
        }

        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("AliasProvider", AliasProvider);
            info.AddValue("ClientSelector", ClientSelector);
        }

        protected bool Equals([NotNull] DAClientReactive other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other) && ClientSelector.Equals(other.ClientSelector) && AliasProvider.Equals(other.AliasProvider);
        }

        /// <summary>
        /// Obtains a client.
        /// </summary>
        /// <returns>The client object that is obtained.</returns>
        [Throws(typeof(LicensingException))]
        [NotNull]
        protected IEasyDAClient ObtainClient()
        {
            var client = EasyDAClientCoreProvider.Instance.ProvideObject((
                ClientSelector, LicensingContext.Empty.AddContextType(this.GetStaticType()), AliasProvider));

            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                "Reactive",
                "OPC Reactive Extensions (Rx/OPC) for OPC Data Access (OPC-DA) license is not granted. Obtain and install proper license to resolve this error.",
                "BriviNex.{2D7C41A5}");

            return client;
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            _clientSelector = reader.DeserializeWithDefault("ClientSelector", XmlNs, new EasyDAClientSelector(DefaultClientSelector));
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
        }

        [NotNull]
        private string XmlNs
        {
            get { return this.DataContractStaticNamespace(); }
        }

        private bool ShouldSerializeAliasProvider()
        {
            return !ReferenceEquals(AliasProvider, DefaultAliasProvider);
        }

        private bool ShouldSerializeClientSelector()
        {
            return ClientSelector != DefaultClientSelector;
        }
    }
}
