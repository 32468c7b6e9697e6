/*
 * Wraps another Alarms and Events client and fills in a missing CLSID from the ProgID by a server
 * database lookup. WillTransformServerDescriptor decides whether a descriptor qualifies, and
 * TransformServerDescriptor returns a copy carrying the CLSID found.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Optimization.Implementation
{
    /// OPC Alarms and Events client that uses ProgID to CLSID translation database.
    internal class ServerDatabaseEasyAEClient : DelegatingEasyAEClient
    {
        [NotNull]
        private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;

        public ServerDatabaseEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(
                Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        protected override bool DoesTransformServerDescriptor => true;

        protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            string progId = serverDescriptor.ProgId;
            // Looks the ProgID up again, since the result of the earlier check is not kept.
            Guid clsid = this._serverDatabase.FindClsid(progId);
            // Only the copy gets the CLSID, so the passed-in descriptor itself is not changed
            // here.
            return ValueResult.Success(new ServerDescriptor(serverDescriptor) {Clsid = clsid});
        }

        protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            // True only for a non-null descriptor with a ProgID, no CLSID, and a non-empty
            // database result.
            return (serverDescriptor is not null) && (!serverDescriptor.HasClsid) && serverDescriptor.HasProgId &&
                (this._serverDatabase.FindClsid(serverDescriptor.ProgId) != Guid.Empty);
        }
    }
}
