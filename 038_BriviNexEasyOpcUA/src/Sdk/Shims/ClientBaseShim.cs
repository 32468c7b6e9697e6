/*
 * Subclasses the OPC UA ClientBase around a transport channel so that other classes can reach its
 * protected static validation helpers through public static methods. Both shims pass their
 * arguments on unchanged, and the response shim adds two false flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Exposes additional methods of the base class <see cref="ClientBase"/>.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal partial class ClientBaseShim : ClientBase
    {
        #region Constructor

        /// <summary>
        /// The channel goes to the base constructor before this null check runs, because a
        /// constructor initializer always executes first.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public ClientBaseShim([NotNull] ITransportChannel channel)
            : base(channel)
        {
            ContractUtils.RequiresNotNull(channel, nameof(channel));
        }

        #endregion

        #region Shims

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public static new void ValidateDiagnosticInfos(DiagnosticInfoCollection response, IList request)
        {
            // The call is qualified with ClientBase because the new modifier hides the base
            // method; an unqualified name here would bind to this method and recurse.
            ClientBase.ValidateDiagnosticInfos(response, request);
        }

        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "request")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public static void ValidateResponse(IList response, IList request)
        {
            // Forwards to the four-argument overload with both extra flags false, so this
            // two-argument form only passes the lists through.
            ClientBaseShim.ValidateResponse(response, request, false, false);
        }

        #endregion

    }
}
