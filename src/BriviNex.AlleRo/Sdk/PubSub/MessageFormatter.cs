using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Formatting of UA PubSub messages.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once UnusedType.Global
    public class MessageFormatter
    {
        /// <summary>
        /// The default service-message context.
        /// </summary>
        [NotNull]
        protected ServiceMessageContext ServiceMessageContext { get; } =
            ServiceMessageContextUtilities.CreateDefaultBetter();
    }
}
