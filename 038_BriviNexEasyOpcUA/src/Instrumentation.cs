/*
 * Defines trace switches that gate diagnostic output of the OPC UA toolkit. Each one is a
 * System.Diagnostics.BooleanSwitch whose default value can be overridden by a same-named entry in
 * the switches section of the application configuration. The class invariant requires both
 * switches to be non-null.
 */
namespace BriviNex.EasyOpc.UA
{
    #region Using Directives

    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Instrumentation support.
    /// </summary>
    [ComVisible(false)]
    public static class Instrumentation
    {
        #region Public Constants

        /// <summary>
        /// BooleanSwitch reads this default as zero, meaning disabled unless configuration says
        /// otherwise.
        /// </summary>
        public const string DebugSwitchValue = "0";

        #endregion

        #region Public Classes
        /// <summary>
        /// OPC UA Toolkit instrumentation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [ComVisible(false)]
        public static class Toolkit
        {
            #region Public Class Invariant

            /// <summary>
            /// Both fields are static readonly and initialized at declaration, so this invariant
            /// holds for the lifetime of the class.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            private static void ClassInvariant()
            {
                Contract.Invariant(TraceSelectEndpointSwitch != null);
                Contract.Invariant(TraceSdkSwitch != null);
            }
            #endregion

            #region Public Fields

            /// <summary>
            /// The switch for tracing endpoint selection.
            /// </summary>
            [NotNull]
            public static readonly System.Diagnostics.BooleanSwitch TraceSelectEndpointSwitch =
               new System.Diagnostics.BooleanSwitch("BriviNex.UA.Toolkit.TraceSelectEndpoint", "Trace endpoint selection.", Instrumentation.DebugSwitchValue);

            /// <summary>
            /// Unlike the endpoint switch, this one defaults to '1', so it is enabled unless
            /// configuration sets it to zero.
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
            public static readonly System.Diagnostics.BooleanSwitch TraceSdkSwitch =
               new System.Diagnostics.BooleanSwitch("BriviNex.UA.Toolkit.TraceSdk", "Trace endpoint selection.", "1");

            #endregion
        }
        #endregion
    }
}
