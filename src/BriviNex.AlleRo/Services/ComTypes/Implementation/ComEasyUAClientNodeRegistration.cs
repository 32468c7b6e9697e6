/*
 * Exposes node registration to COM clients over the forwarding base class, turning COM-shaped
 * arguments such as untyped arrays, possibly null strings and boxed handles into the typed
 * descriptors and handle lists the .NET side expects. The single-node methods go through the
 * IEasyUAClientNodeRegistration extension methods, which wrap one item in a one-element array for
 * the multiple-node call and, when registering, take element 0 of the result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Services.Implementation;

// ReSharper disable RedundantNameQualifier - keep explicit, as this will be efficiently generated.

namespace BriviNex.EasyOpc.UA.Services.ComTypes.Implementation
{
    /// <summary>
    /// COM object that provides methods to register repeatedly accessed nodes.
    /// </summary>
	[ComVisible(true)]
    [Guid("53387064-CD24-427D-AB58-F9FCEA55149E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAClientNodeRegistration))]
    [CLSCompliant(false)]
    [SurfacesPublicly(typeof(_EasyUAClientNodeRegistration))]
    [DisplayName("COM AlleRo Client Node Registration")]
    [Description("COM object that provides methods to register repeatedly accessed nodes.")]
    public sealed class ComEasyUAClientNodeRegistration : ForwardingEasyUAClientNodeRegistration, _EasyUAClientNodeRegistration
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientNodeRegistration">The inner client node registration to use.</param>
        public ComEasyUAClientNodeRegistration([NotNull] IEasyUAClientNodeRegistration innerClientNodeRegistration)
            : base(Always.PassThroughNonNull(innerClientNodeRegistration, nameof(innerClientNodeRegistration)))
        {
        }

        #endregion

        #region _EasyUAClientNodeRegistration Members

        /// <inherit/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientNodeRegistration.DisplayString => ToString();

        /// <inherit/>
        object[] _EasyUAClientNodeRegistration.RegisterMultipleNodes(object nodeArgumentsArray)
        {
            // The COM array arrives as object and is cast to object[]; each element must be a
            // UANodeArguments or Cast throws InvalidCastException, and the returned int handles
            // are boxed back into an object array.
            return RegisterMultipleNodes(Always.PassThroughAllNonNull((object[])nodeArgumentsArray, nameof(nodeArgumentsArray)).Cast<UANodeArguments>().ToArray()).Cast<object>().ToArray();
        }

        /// <inherit/>
        int _EasyUAClientNodeRegistration.RegisterNode(string endpointDescriptorString, string nodeDescriptorString)
        {
            // Null strings become empty strings before the explicit conversions to descriptors;
            // the extension then builds one UANodeArguments and returns its single handle.
            return this.RegisterNode((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
        }

        /// <inherit/>
        void _EasyUAClientNodeRegistration.UnregisterMultipleNodes(object handlesToUnregisterArray)
        {
            // Handles are converted with Convert.ToInt32 in invariant culture, so a boxed short 7
            // and the string "7" both become 7; Select is lazy, so conversion errors are thrown
            // while UnregisterMultipleNodes enumerates.
            UnregisterMultipleNodes(((object[])Always.PassThroughNonNull(handlesToUnregisterArray, nameof(handlesToUnregisterArray))).Select(o => Convert.ToInt32(o, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <inherit/>
        void _EasyUAClientNodeRegistration.UnregisterNode(int registrationHandle)
        {
            // The extension wraps the handle in a one-element array for UnregisterMultipleNodes.
            this.UnregisterNode(registrationHandle);
        }

        /// <inherit/>
        Type _EasyUAClientNodeRegistration.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
