using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.KeyManagement;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes
{
    /// <summary>
    /// Provides read-only access to OPC UA PubSub Security Key Service model (SKS).
    /// </summary>
    [CLSCompliant(false)]
    [Description("Provides read-only access to OPC UA PubSub Security Key Service model (SKS).")]
    [Guid("94E67087-2DA5-4BB1-9F2C-05824A1D06B5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Service)]
    public interface _UAReadOnlyPubSubSecurityKeyService
    {
        #region Extended

        #region Methods

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region Properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // DispId 0 makes this the default member for scripting clients, so a bare reference to
            // the object reads this value. The ImplementedThrough attribute names object.ToString
            // as its source, so the interface declares no storage of its own for it. The
            // description is attached to the getter, as elsewhere in these COM interfaces, so
            // accessor metadata readers pick it up there.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieves the security keys for a security group.
        /// </summary>
        /// <param name="securityGroupId">The security group id of the security group.</param>
        /// <param name="startingTokenId">ID of the current security token of the security group. Can be <c>null</c>.</param>
        /// <param name="requestedKeyCount">The number of requested keys. This parameter can be <c>null</c>.</param>
        /// <returns>The security keys.</returns>
        /// <exception cref="T:System.Exception">Generic error.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.NodeService.IUANodeManager.ExecuteCall(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.NodeOperationModel.UAExecuteCallArguments)"/> on the SKS GetSecurityKeys method.</remarks>
        [NotNull]
        [Description("Retrieves the security keys for a security group.")]
        [Throws(typeof(Exception))]
        SecurityKeysInfo GetSecurityKeys([CanBeNull] string securityGroupId, [NotNull] object startingTokenId, [NotNull] object requestedKeyCount);

        #endregion

        #endregion
    }
}
