/*
 * Exposes connection monitoring to COM clients by adding an explicit COM interface on top of the
 * forwarding base class, which relays calls and the ServerConditionChanged event to an inner
 * monitoring object. Each COM method checks its arguments, calls the base pull logic and reshapes
 * the typed .NET result into a form a COM caller can hold: a plain object array, a single event
 * args object or an ElasticVector. A null result from the inner object stays null in each of these
 * shapes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Services.Implementation;

// ReSharper disable RedundantNameQualifier - keep explicit, as this will be efficiently generated.

namespace BriviNex.EasyOpc.UA.Services.ComTypes.Implementation
{
    /// <summary>
    /// COM object that provides methods to monitor the OPC UA client connections to the server.
    /// </summary>
	[ComVisible(true)]
    [Guid("A4DFD966-06AA-4874-9E24-436E2C235652")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAClientConnectionMonitoring))]
    [ComSourceInterfaces(typeof(DEasyUAClientConnectionMonitoringEvents))]
    [CLSCompliant(false)]
    [SurfacesPublicly(typeof(_EasyUAClientConnectionMonitoring))]
    [DisplayName("COM AlleRo Client Connection Monitoring")]
    [Description("COM object that provides methods to monitor the OPC UA client connections to the server.")]
    public sealed class ComEasyUAClientConnectionMonitoring : ForwardingEasyUAClientConnectionMonitoring,
        _EasyUAClientConnectionMonitoring
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">The inner client connection monitoring to use.</param>
        public ComEasyUAClientConnectionMonitoring(
            [NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring)
            : base(Always.PassThroughNonNull(innerClientConnectionMonitoring, nameof(innerClientConnectionMonitoring)))
        {
        }

        #endregion

        #region _EasyUAClientConnectionMonitoring Members

        /// <summary>
        /// Hidden from the debugger view because it only repeats ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientConnectionMonitoring.DisplayString => ToString();

        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] _EasyUAClientConnectionMonitoring.PullMultipleServerConditionChanges(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Check parameters
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // The ValueLimits attributes allow -1 up to Int32.MaxValue for the timeout, and the
            // base method repeats both checks before forwarding.
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            //
            EasyUAServerConditionChangedEventArgs[] e =
                base.PullMultipleServerConditionChanges(maximumCount, millisecondsTimeout);
            // The typed array is copied into object[] so that COM receives a variant array; for
            // example, two event args give a two-element object array, and a null result is
            // returned as null.
            return e?.Cast<object>().ToArray();
        }

        EasyUAServerConditionChangedEventArgs _EasyUAClientConnectionMonitoring.PullServerConditionChanged(int millisecondsTimeout)
        {
            // After the check, the call below resolves to the IEasyUAClientConnectionMonitoring
            // extension method, which pulls at most one change and returns element 0, or null when
            // the pull returns null.
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            //
            return this.PullServerConditionChanged(millisecondsTimeout);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector _EasyUAClientConnectionMonitoring.PullServerConditionChangeList(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Check parameters
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            //
            EasyUAServerConditionChangedEventArgs[] e =
                base.PullMultipleServerConditionChanges(maximumCount, millisecondsTimeout);
            // A null pull result is returned as null rather than as an empty vector.
            if (e != null)
            {
                return new ElasticVector(e);
            }
            else
                return null;
        }

        /// <summary>
        /// Explicit implementation so COM clients can get the runtime type; since the class is
        /// sealed, object.GetType always yields ComEasyUAClientConnectionMonitoring here.
        /// </summary>
        Type _EasyUAClientConnectionMonitoring.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
