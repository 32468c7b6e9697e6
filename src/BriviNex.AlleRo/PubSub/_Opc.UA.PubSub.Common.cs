#region Using Directives

using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.PubSub.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA.PubSub
{
    #region Public Delegates

    /// <summary>
    /// Delegate for accessing resolver.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void EasyUAResolverAccessEventHandler([NotNull]object sender, [NotNull]EasyUAResolverAccessEventArgs e);

    /// <summary>
    /// Delegate for the notification that subscription has been resolved.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void EasyUASubscriptionResolvedEventHandler([NotNull]object sender, [NotNull]EasyUASubscriptionResolvedEventArgs e);

    #endregion
}
