using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Receives notifications about changes of the model on an endpoint.
/// </summary>
internal interface IUANotifyModelChange
{
    /// <summary>
    /// Notifies about a model change on the endpoint.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="modelChangeElementList">The list of model change elements.</param>
    void NotifyModelChange([NotNull] UAEndpointDescriptor endpointDescriptor,
        [CanBeNull, ItemNotNull] IReadOnlyList<UAModelChangeElement> modelChangeElementList);
}

/// <summary>
/// Describes the verb of the model change (semantics).
/// </summary>
[ComVisible(false)]
[Flags]
public enum UAModelChangeVerbs
{
    /// <summary>
    /// Node has been added.
    /// </summary>
    NodeAdded = 1,

    /// <summary>
    /// Node has been deleted.
    /// </summary>
    NodeDeleted = 1 << 1,

    /// <summary>
    /// Reference has been added.
    /// </summary>
    ReferenceAdded = 1 << 2,

    /// <summary>
    /// Reference has been deleted;
    /// </summary>
    ReferenceDeleted = 1 << 3,

    /// <summary>
    /// Data type has been changed.
    /// </summary>
    DataTypeChanged = 1 << 4,
}
