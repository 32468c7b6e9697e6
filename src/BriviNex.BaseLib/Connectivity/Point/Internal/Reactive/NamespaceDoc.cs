namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive;

using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// The namespace <see cref="BriviNex.BaseLib.Connectivity.Point.Internal.Reactive" /> contains internal classes to subscribe to changes of points using reactive extensions (Rx).
/// </summary>
class NamespaceDoc
{
}
