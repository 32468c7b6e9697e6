using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.CompilerServices;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA;

#pragma warning disable CA1506 // Avoid excessive class coupling

/// <content>
/// Contains the general methods of the IEasyUAClient interface.
/// </content>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static partial class IEasyUAClientExtension
{
    #region Alarms and Conditions

    /// <summary>
    /// Converts this instance to an AlarmsAndConditions client.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEasyUAAlarmsAndConditionsClient AsAlarmsAndConditionsClient([NotNull] this IEasyUAClient client)
    {
        Always.RequiresNotNull(client);

        // The same instance is returned on every call for a given client; the core wraps the
        // client it is given as key.
        return AlarmsAndConditionsClientTable.SerializedGetValue(client,
            key => new EasyUAAlarmsAndConditionsClientCore(key));
    }

    #endregion

    #region Certificate manager client

    /// <summary>
    /// Converts this instance to a certificate management client.
    /// </summary>
    /// <returns>Certificate management client.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEasyUACertificateManagementClient AsCertificateManagementClient([NotNull] this IEasyUAClient client)
    {
        Always.RequiresNotNull(client);

        // Cached per client in its own weak table.
        return CertificateManagementClientTable.SerializedGetValue(client,
            key => new EasyUACertificateManagementClientCore(key));
    }

    #endregion

    #region File transfer client

    /// <summary>
    /// Converts this instance to a file transfer client.
    /// </summary>
    /// <returns>File transfer client.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEasyUAFileTransferClient AsFileTransferClient([NotNull] this IEasyUAClient client)
    {
        Always.RequiresNotNull(client);

        // Cached per client in its own weak table.
        return FileTransferClientTable.SerializedGetValue(client,
            key => new EasyUAFileTransferClientCore(key));
    }

    #endregion

    #region Global Discovery client

    /// <summary>
    /// Converts this instance to a global discovery client.
    /// </summary>
    /// <returns><see cref="IEasyUAGlobalDiscoveryClient"/> instance.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEasyUAGlobalDiscoveryClient AsGlobalDiscoveryClient([NotNull] this IEasyUAClient client)
    {
        Always.RequiresNotNull(client);

        // Cached per client in its own weak table.
        return GlobalDiscoveryClientTable.SerializedGetValue(client,
            key => new EasyUAGlobalDiscoveryClientCore(key));
    }

    #endregion
}
