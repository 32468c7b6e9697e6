using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using Opc.Ua.Configuration;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Interface of a component that is capable of creating an instance of Configuration,
    /// an internal class of OPC UA .NET SDK that holds client configuration information.
    /// </summary>
    /// <remarks>
    /// For internal use only!</remarks>
    [SecuritySafeCritical]
    [ContractClass(typeof(SdkConfigurationProviderContract))]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
    // Note: This interface is for internal use only! It can change at any time.
    internal interface ISdkConfigurationProvider
    {
        /// <summary>
        /// Returns an instance of Configuration, an internal class of OPC UA .NET SDK that holds client configuration information.
        /// </summary>
        /// <remarks>
        /// For internal use only!</remarks>
        [SecuritySafeCritical]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        Exception GetConfiguration(
            [NotNull] ApplicationInstance sdkApplicationInstance,
            [CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration);
    }
}
