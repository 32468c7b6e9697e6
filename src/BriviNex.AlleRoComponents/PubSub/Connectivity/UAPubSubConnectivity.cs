/*
 * Defines the sealed, serializable component that gives OPC UA PubSub point connectivity on top of
 * UAPubSubConnectivityCore. Its constructors null-check their argument and pass it to the base
 * class. The base class calls three factory overrides to get its browse, create and subscribe
 * point services. Each factory hands the new service this connectivity instance. Cloning goes
 * through the copy constructor, so a clone is again a UAPubSubConnectivity.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Testing.KnownTesters;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;


namespace BriviNex.EasyOpc.UA.PubSub.Connectivity
{
    /// <summary>
    /// Provides point connectivity to OPC Unified Architecture PubSub.
    /// </summary>
    [DisplayName("OPC Unified Architecture PubSub Connectivity")]
    [Description("Provides point connectivity to OPC Unified Architecture PubSub.")]
    [ToolboxBitmap(typeof(UAPubSubConnectivity))]
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public sealed class UAPubSubConnectivity : UAPubSubConnectivityCore
    {
        /// <summary/>
        public UAPubSubConnectivity()
            : base()
        {
        }

        /// <summary/>
        public UAPubSubConnectivity
        (
            [NotNull] UAPubSubConnectivity uaPubSubConnectivity
        )
            : base(Always.PassThroughNonNull(uaPubSubConnectivity, nameof(uaPubSubConnectivity)))
        {
        }

        /// <summary/>
        public UAPubSubConnectivity
        (
            [NotNull] IContainer container
        )
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }


        /// <summary>
        /// Deserialization constructor used by the runtime serializer. It is private because the
        /// class is sealed, and it passes the SerializationInfo and StreamingContext straight to
        /// the base class.
        /// </summary>
        private UAPubSubConnectivity
        (
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Overrides the base Clone so that it returns a copy of this sealed type. The copy is
        /// built by the copy constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "It does not need to be; virtual here only to allow 'new' in this scenario.")]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Factory called by the base class. The browse service is bound to this instance, so
        /// browsing uses this object's settings.
        /// </summary>
        protected override IBrowsePointService CreateBrowsePointService()
        {
            return new UAPubSubBrowsePointService(this);
        }

        /// <summary>
        /// Creates the point-creation service and binds it to this connectivity instance.
        /// </summary>
        protected override ICreatePointService CreateCreatePointService()
        {
            return new UAPubSubCreatePointService(this);
        }

        protected override ISubscribePointService CreateSubscribePointService()
        {
            // Each call builds a new subscribe service bound to this instance. The base class
            // decides when and how often to call it.
            return new UAPubSubSubscribePointService(this);
        }


        /// <summary>
        /// Builds the copy through the public copy constructor. What state is copied is decided by
        /// the base class copy constructor.
        /// </summary>
        [NotNull]
        private UAPubSubConnectivity DeepClone()
        {
            return new UAPubSubConnectivity(this);
        }
    }
}
