using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService
{
    /// <summary>
    /// Provides read-only access to the PubSub security key service information model (SKS).
    /// </summary>
    [ComVisible(false)]
    public interface IUAReadOnlyPubSubSecurityKeyService
    {
        /// <summary>
        /// Gets the configuration element of a security group.
        /// </summary>
        /// <param name="securityGroupId">The security group id of the security group.</param>
        /// <param name="securityGroupFolderPath">The path of the folder where the search begins (in reverse order).
        /// Use <c>null</c> for the top SKS folder.</param>
        /// <returns>Found configuration element or <c>null</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UALogicalException">Logical error on OPC UA protocol level.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.FindNode(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UABrowsePath)"/> and
        /// <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.GetChildOrSelfProperties(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeId)"/>.</remarks>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        SecurityGroupElement FindSecurityGroupElement([NotNull] string securityGroupId, [ItemNotNull] [CanBeNull] IReadOnlyList<string> securityGroupFolderPath);

        /// <summary>
        /// Retrieves the security keys for a security group.
        /// </summary>
        /// <param name="securityKeysArguments">Retrieve security keys arguments.</param>
        /// <returns>The security keys.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UALogicalException">Logical error on OPC UA protocol level.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.NodeService.IUANodeManager.ExecuteCall(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.NodeOperationModel.UAExecuteCallArguments)"/> on the SKS GetSecurityKeys method.</remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        SecurityKeysInfo GetSecurityKeys([NotNull] UAGetSecurityKeysArguments securityKeysArguments);

        /// <summary>
        /// Lists the security group folder names.
        /// </summary>
        /// <param name="securityGroupFolderPath">The path of the folder where the search begins (in reverse order).</param>
        /// <returns>String collection, containing the folder names.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UALogicalException">Logical error on OPC UA protocol level.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.FindNode(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UABrowsePath)"/> and
        /// <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.BrowseChildNodes(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeId,BriviNex.EasyOpc.UA.UABrowseFilterArguments)"/>.</remarks>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        StringCollection ListSecurityGroupFolderNames([ItemNotNull] [NotNull] IReadOnlyList<string> securityGroupFolderPath);

        /// <summary>
        /// Lists the security group ids.
        /// </summary>
        /// <param name="securityGroupFolderPath">The path of the folder where the search begins (in reverse order).</param>
        /// <param name="recursive">If <c>true</c>, perform recursive traversal of the subfolders.</param>
        /// <returns>String collection, containing the SecurityGroupIds.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UALogicalException">Logical error on OPC UA protocol level.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.FindNode(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UABrowsePath)"/> and
        /// <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.GetChildOrSelfProperties(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeId)"/>.</remarks>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        StringCollection ListSecurityGroupIds([ItemNotNull] [NotNull] IReadOnlyList<string> securityGroupFolderPath, bool recursive);
    }
}
