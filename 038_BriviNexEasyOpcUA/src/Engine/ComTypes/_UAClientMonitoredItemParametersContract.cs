// System
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

// BriviNex
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OpcEnum;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Contract class for the _UAClientMonitoredItemParameters interface: Clone must return non-null
/// and a RetrialDelay setter must receive a positive value, while the abstract flag properties
/// carry no conditions.
/// </summary>
[ContractClassFor(typeof(_UAClientMonitoredItemParameters))]
internal abstract class _UAClientMonitoredItemParametersContract : _UAClientMonitoredItemParameters
{
    public abstract string DisplayString { get; }
    public abstract string StandardName { get; set; }

    public object Clone()
    {
        ContractUtils.EnsuresNotNullResult<object>();
        return null;
    }

    public abstract bool CheckMonitoredItemId { get; set; }
    public abstract bool RequireValidRevisedSamplingInterval { get; set; }
    public abstract bool RequireValidRevisedQueueSize { get; set; }

    public int RetrialDelay
    {
        // A delay of 0 or below raises ArgumentOutOfRangeException; 1 is the smallest accepted
        // value.
        set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
    }

    public abstract bool SanitizeNotificationDataValue { get; set; }

    Type _UAClientMonitoredItemParameters.GetType()
    {
        // Interface GetType routes to the object's GetType, giving the runtime type.
        return GetType();
    }
}
}
