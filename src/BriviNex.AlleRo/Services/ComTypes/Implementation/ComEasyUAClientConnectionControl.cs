using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Services.Implementation;

// ReSharper disable RedundantNameQualifier - keep explicit, as this will be efficiently generated.

namespace BriviNex.EasyOpc.UA.Services.ComTypes.Implementation
{
    /// <summary>
    /// COM object that provides methods to control the OPC UA client connections to the server.
    /// </summary>
    /// <seealso cref="EasyUAClientConnectionControl"/>
    [ComVisible(true)]
    [Guid("D092EB7F-D060-4A5E-8332-2EFB89DEFC56")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAClientConnectionControl))]
    [CLSCompliant(false)]
    [SurfacesPublicly(typeof(_EasyUAClientConnectionControl))]
    [DisplayName("COM AlleRo Client Connection Control")]
    [Description("COM object that provides methods to control the OPC UA client connections to the server.")]
    public sealed class ComEasyUAClientConnectionControl : ForwardingEasyUAClientConnectionControl,
        _EasyUAClientConnectionControl
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientConnectionControl">The inner client connection control to use.</param>
        public ComEasyUAClientConnectionControl([NotNull] IEasyUAClientConnectionControl innerClientConnectionControl)
            : base(Always.PassThroughNonNull(innerClientConnectionControl, nameof(innerClientConnectionControl)))
        {
        }

        #endregion

        #region _EasyUAClientConnectionControl Members

        /// <summary>
        /// Hidden from the debugger because it just repeats ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientConnectionControl.DisplayString => ToString();

        /// <summary>
        /// COM passes the endpoint as an untyped object; the explicit cast may convert it, such as
        /// from a string, if the type defines such an operator.
        /// </summary>
        int _EasyUAClientConnectionControl.LockConnection(object endpointDescriptor)
        {
            // A null is rejected before the cast, so COM callers get an argument error naming this
            // parameter.
            return LockConnection((UAEndpointDescriptor)Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)));
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot call the hidden System.Object
        /// member.
        /// </summary>
        Type _EasyUAClientConnectionControl.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
