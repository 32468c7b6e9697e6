/*
 * Fills in a missing CLSID on server descriptors by looking up their ProgID in ProgIdDatabase, on
 * top of another IEasyDAClient that it delegates to. WillTransformServerDescriptor selects only
 * descriptors that have a ProgID, lack a CLSID and get a lookup result other than Guid.Empty.
 * TransformServerDescriptor then sets Clsid on a new descriptor built from the given one.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    internal class ProgIdDatabaseEasyDAClient : BriviNex.EasyOpc.DataAccess.Implementation.DelegatingEasyDAClient
    {
        public ProgIdDatabaseEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // nothing
        }

        protected override bool DoesTransformServerDescriptor => true;

        protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            System.Guid clsid = ProgIdDatabase.FindClsid(serverDescriptor.ProgId);
            return ValueResult.Success(new ServerDescriptor(serverDescriptor) { Clsid = clsid });
        }

        protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            return !serverDescriptor.HasClsid && serverDescriptor.HasProgId
                   && ProgIdDatabase.FindClsid(serverDescriptor.ProgId) != System.Guid.Empty;
        }
    }
}
