using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Provides point connectivity to OPC Data Access (COM-based) and OPC XML-DA servers.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DisplayName("OPC Data Access and XML-DA Connectivity")]
    [Description("Provides point connectivity to OPC Data Access (COM-based) and OPC XML-DA servers.")]
    [ToolboxBitmap(typeof(DAConnectivity))]
    [InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAConnectivityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InstancesAttribute(typeof(DAConnectivity))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DAConnectivity : DAConnectivityCore
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DAConnectivity()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="daConnectivity">DA Connectivity object to copy initialization information from.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="daConnectivity"/> is null.</exception>
        public DAConnectivity([NotNull] DAConnectivity daConnectivity)
            : base((DAConnectivityCore)Always.PassThroughNonNull(daConnectivity, nameof(daConnectivity)))
        {
        }

        /// <summary>
        /// Designer-required constructor.
        /// </summary>
        /// <param name="container">
        /// The <see cref="T:System.ComponentModel.IContainer"/> to which the component will add itself.
        /// </param>
        public DAConnectivity([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        // Serialization
        /// <summary>
        /// Constructor.
        /// Reconstitutes this class instance by deserializing the supplied serialization information.
        /// </summary>
        /// <param name="info">
        /// Serialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        private DAConnectivity([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // Clone gives an independent copy made through the copy constructor, so changes to the
            // copy do not touch the source.
            return DeepClone();
        }

        /// <summary>
        /// Makes a deep clone of the object.
        /// </summary>
        [NotNull]
        private DAConnectivity DeepClone()
        {
            // The copy constructor rejects null, but this is never null here, so the clone does
            // not throw for that reason.
            return new DAConnectivity(this);
        }
    }
}
