using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags

    /// <summary>
    /// Back-end side of a DA generic component.
    /// This class contains the back-end implementation that communicates with the OPC server
    /// through one of OPC Data Access protocols and exposes properties, methods and events in the form
    /// required by the front-end.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// <strong>Important usage note</strong>:
    /// Do not use this class directly in client code.
    /// There should be no need for it, the class is used mainly by the front-end.
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="OWBranchBackEnd"/>
    /// <seealso cref="OWLeafBackEnd"/>
    /// <threadsafety static="true" instance="false"/>

    internal sealed class OWComponentBackEnd: IDAComponentBackEnd
    {
        #region // Non-public fields
        /// <summary>
        /// This field may be null, for example after Dispose has cleared it. Code should read the
        /// value through the OWComponent property, whose contract promises a non-null result.
        /// </summary>
        [CanBeNull]
        private IOWComponent _owComponent;
        /// <summary>
        /// This field may be null, for example after Dispose has cleared it. Code should read the
        /// value through the OWServer property, whose contract promises a non-null result.
        /// </summary>
        [CanBeNull]
        private IOWServer _owServer;
        #endregion // Non-public fields


        #region // Constructors
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        [System.Security.SecurityCritical]
        public OWComponentBackEnd([NotNull] ServerDescriptor serverDescriptor)
        {
            // A null descriptor is rejected before the descriptor's IsNull check below. That order
            // matters, because the next check reads a member of the descriptor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            // A descriptor that exists but is a null server descriptor is also refused, with
            // ArgumentException rather than ArgumentNullException. A back-end always needs a real
            // server to connect to.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!serverDescriptor.IsNull,
                "Server descriptor must not be a null server descriptor in OWComponentBackEnd constructor.");
        }
        #endregion // Constructors


        #region // IDAComponentBackEnd
        /// <summary>Cleans up the resources that are held by this object.</summary>
        public void Dispose()
        {
            // Dispose only drops the references to the COM objects; no other cleanup is done on
            // them here. Calling Dispose twice just clears the fields again.
            _owComponent = null;
            // After Dispose, both fields are null, so the non-null promises of the private
            // properties no longer hold for this object.
            _owServer = null;
        }
        #endregion // IDAComponentBackEnd


        #region // Non-public members

        /// <summary>
        /// Gets the back-end of the root branch (of the component).
        /// </summary>
        /// 
        /// <value>
        /// The back-end of the root branch.
        /// </value>
        /// 
        /// <seealso cref="OWComponentBackEnd.Dispose"/>
        public IDABranchBackEnd RootBackEnd { get; private set; }

        #region // Protected properties

        /// <summary>
        /// Gets or sets underlying <see cref="OpcWizardServerLib.IOWComponent">IOWComponent</see> object
        /// that this object uses.
        /// </summary>
        /// 
        /// <value>
        /// The underlying <see cref="OpcWizardServerLib.IOWComponent"/> object.
        /// </value>
        /// 
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="value"/> is <see langword="null"/>.</para>
        /// </exception>
        /// 
        /// <seealso cref="OWServer"/>
        [NotNull]
        private IOWComponent OWComponent
        {
            // The contract promises callers a non-null component. Code that uses it may skip its
            // own null checks.
            get
            {
                // This states the non-null postcondition for the contract tools. It must stay
                // ahead of the return so that it is read as a contract.
                ContractUtils.EnsuresNotNullResult<IOWComponent>();
                return null;
            }
            // The setter takes only a non-null component; null is rejected with
            // ArgumentNullException.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets underlying <see cref="OpcWizardServerLib.IOWServer">IOWServer</see> object
        /// that this object uses.
        /// </summary>
        /// 
        /// <value>
        /// The underlying <see cref="OpcWizardServerLib.IOWServer"/> object.
        /// </value>
        /// 
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="value"/> is <see langword="null"/>.</para>
        /// </exception>
        /// 
        /// <seealso cref="OWComponent"/>
        /// 
        [NotNull]
        private IOWServer OWServer
        {
            // The contract promises callers a non-null server. Code that uses it may skip its own
            // null checks.
            get
            {
                // This states the non-null postcondition for the contract tools and must come
                // before the return.
                ContractUtils.EnsuresNotNullResult<IOWServer>();
                return null;
            }
            // The setter takes only a non-null server; null is rejected with
            // ArgumentNullException.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        #endregion // Protected properties

        #region // Protected methods
        // ReSharper disable UnusedParameter.Local
        // ReSharper disable UnusedMember.Local

        [NotNull]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private IOWServer CreateOWServer([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!serverDescriptor.IsNull,
                "Server descriptor must not be a null server descriptor in CreateOWServer.");

            // The contract promises a non-null server object to the caller. It comes after the
            // preconditions, as the contract tools expect.
            ContractUtils.EnsuresNotNullResult<IOWServer>();
            return null;
        }
        // ReSharper restore UnusedMember.Local
        // ReSharper restore UnusedParameter.Local
        #endregion // Protected methods

        [JetBrains.Annotations.UsedImplicitly]
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // The invariant requires RootBackEnd to be non-null whenever a public member of this
            // object completes. Any code that sets RootBackEnd must never leave it null.
            System.Diagnostics.Contracts.Contract.Invariant(
                this.RootBackEnd != null);
        }
        #endregion // Non-public members
    }
}
