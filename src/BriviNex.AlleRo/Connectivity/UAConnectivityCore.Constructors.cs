// The constructors of UAConnectivityCore that its derived component (UAConnectivity) and DeepClone call.
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Connectivity;

public partial class UAConnectivityCore
{
    /// <summary>
    /// Designer constructor (the component adds itself to the container).
    /// </summary>
    /// <param name="container">The container.</param>
    protected UAConnectivityCore([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container, nameof(container)))
    {
    }

    /// <summary>
    /// Deserialization constructor: restores what <see cref="GetObjectData"/> writes.
    /// </summary>
    protected UAConnectivityCore([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        AttributeReadParametersTemplate = (UAAttributePointReadParameters)info.GetValue(@"AttributeReadParametersTemplate", typeof(UAAttributePointReadParameters));
        AttributeSubscribeParametersTemplate = (UAAttributePointSubscribeParameters)info.GetValue(@"AttributeSubscribeParametersTemplate", typeof(UAAttributePointSubscribeParameters));
        AttributeWriteParametersTemplate = (UAAttributePointWriteParameters)info.GetValue(@"AttributeWriteParametersTemplate", typeof(UAAttributePointWriteParameters));
        ClientInstanceParameters = (EasyUAClientInstanceParameters)info.GetValue(@"InstanceParameters", typeof(EasyUAClientInstanceParameters));
        ClientIsolatedParameters = (EasyUAClientAdaptableParameters)info.GetValue(@"IsolatedParameters", typeof(EasyUAClientAdaptableParameters));
    }

    /// <summary>
    /// Copy constructor (used by <see cref="DeepClone"/>): a new instance with a copy of the configuration and the same
    /// alias provider; the client is not shared, the copy obtains its own.
    /// </summary>
    /// <param name="connectivity">The instance to copy from.</param>
    protected UAConnectivityCore([NotNull] UAConnectivityCore connectivity)
        : base(Always.PassThroughNonNull(connectivity, nameof(connectivity)))
    {
        _aliasProvider = connectivity._aliasProvider;
        _configuration = (UAConnectivityConfiguration)connectivity._configuration.Clone();
    }
}
