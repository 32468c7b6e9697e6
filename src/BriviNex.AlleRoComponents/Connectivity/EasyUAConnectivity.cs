using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Connectivity.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    #region Class UAConnectivity

    ///////////////////////////////////////////////////////////////////////////

    internal class NamespaceDoc { }

    /// <summary>
    /// Provides point connectivity to OPC Unified Architecture servers.
    /// </summary>
    [Description("Provides point connectivity to OPC Unified Architecture servers.")]
    [DisplayName("OPC Unified Architecture (Client-Server) Connectivity")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ToolboxBitmap(typeof(UAConnectivity))]
    [Instances("BriviNex.EasyOpcFactory.UA.Connectivity.UAConnectivityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAConnectivity))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAConnectivity : UAConnectivityCore
    {
        #region Constructors and destructor

        /// <summary>
        /// Simple constructor.
        /// </summary>
        /// <seealso cref="UAConnectivityCore(IServiceProvider)"/>
        public UAConnectivity()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="uaConnectivity">Object to copy the data from.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <i>uaConnectivity</i> is a <see langword="null"/> reference.
        /// </exception>
        public UAConnectivity([NotNull] UAConnectivity uaConnectivity)
            : base(Always.PassThroughNonNull(uaConnectivity, nameof(uaConnectivity)))
        {
        }

        /// <summary>
        /// Container constructor.
        /// </summary>
        /// <param name="container">Container object.</param>
        /// <seealso cref="UAConnectivityCore(IServiceProvider)"/>
        /// <exception cref="System.ArgumentNullException">
        /// <i>container</i> is a <see langword="null"/> reference.
        /// </exception>
        public UAConnectivity([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }
        /// <summary>
        /// This constructor is private because the serialization infrastructure finds it by
        /// reflection; removing it would break the BinarySerializationTester round trip that the
        /// Tester attributes on the other classes run.
        /// </summary>
        private UAConnectivity([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>
        /// A copy of this object.
        /// </returns>
        public override Object Clone()
        {
            // The returned object is typed as Object for ICloneable; callers cast it back to
            // UAConnectivity.
            return DeepClone();
        }
        #endregion

        #region Private / internal methods

        /// <summary>
        /// Creates <see cref="UAConnectivityCore.BrowsePointService" />.
        /// </summary>
        /// <returns> The service object created.</returns>
        protected override UABrowsePointService CreateBrowsePointService()
        {
            // The browse service is created once for this instance and holds a reference back to
            // it, so the service follows this object's configuration.
            return new UABrowsePointService(this);
        }

        /// <summary>
        /// Implements the <see cref="ICloneable.Clone"/> method.
        /// </summary>
        [NotNull]
        private UAConnectivity DeepClone()
        {
            // The clone is built with the copy constructor and not through the container
            // constructor, so it is not added to any container the source belongs to.
            return new UAConnectivity(this);
        }
        #endregion
    }

    ///////////////////////////////////////////////////////////////////////////
    #endregion
}
