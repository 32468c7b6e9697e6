using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.KeyManagement;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes
{
    /// <summary>
    /// Provides access to OPC UA PubSub Security Key Service model (SKS).
    /// </summary>
    [CLSCompliant(false)]
    [Description("Provides access to OPC UA PubSub Security Key Service model (SKS).")]
    [Guid("19406528-82E3-4F71-9755-9981A1ED9CD7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Service)]
    [MembersFrom(typeof(_UAReadOnlyPubSubSecurityKeyService))]
    public interface _UAPubSubSecurityKeyService
    {
        #region Extended

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // DispId 0 makes this the default member for COM and scripting clients, so evaluating
            // the object without naming a member reads this value. The value is mapped to
            // object.ToString through the ImplementedThrough attribute. The description sits on
            // the getter, as elsewhere in these COM interfaces, so tools reading accessor metadata
            // find it there.
            [Description("The display string for the current object.")]
            get;
        }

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
    }
}
