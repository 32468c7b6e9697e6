/*
 * Fills in a missing CLSID on an Alarms and Events server descriptor by looking up its ProgId in
 * ProgIdDatabase. Every other call is passed unchanged to the wrapped client.
 * WillTransformServerDescriptor decides whether a descriptor is changed, and
 * TransformServerDescriptor builds the changed copy.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;
using BriviNex.EasyOpc.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Optimization.Implementation;

internal class ProgIdDatabaseEasyAEClient : DelegatingEasyAEClient
{
    public ProgIdDatabaseEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
    }

    protected override bool DoesTransformServerDescriptor => true;

    protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor)
    {
        Guid clsid = ProgIdDatabase.FindClsid(serverDescriptor.ProgId);
        // The CLSID is set on a copy made from the original descriptor, so the caller's descriptor
        // is not changed.
        return ValueResult.Success(new ServerDescriptor(serverDescriptor)
        {
            Clsid = clsid,
        });
    }

    protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
    {
        // A descriptor is changed only if it has a ProgId but no CLSID, and the lookup finds a
        // non-empty GUID. Otherwise the descriptor is used as is.
        return !serverDescriptor.HasClsid && serverDescriptor.HasProgId && ProgIdDatabase.FindClsid(serverDescriptor.ProgId) != Guid.Empty;
    }
}
