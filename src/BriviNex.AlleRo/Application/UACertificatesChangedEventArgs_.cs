/*
 * Explicitly implements the COM interface members by forwarding each one to the class's own
 * members: DisplayString to ToString, Merge to the typed Merge, and GetType to object.GetType.
 */
#nullable enable

namespace BriviNex.EasyOpc.UA.Application;

#region _UACertificatesChangedEventArgs interface

public partial class UACertificatesChangedEventArgs
{
    #region _UACertificatesChangedEventArgs Members

    #region _UACertificatesChangedEventArgs ("DisplayString" Property)

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    System.String BriviNex.EasyOpc.UA.Application.ComTypes._UACertificatesChangedEventArgs.DisplayString
    {
        get => ToString();
    }

    #endregion

    #region _UACertificatesChangedEventArgs ("Merge" Method)

    void BriviNex.EasyOpc.UA.Application.ComTypes._UACertificatesChangedEventArgs.Merge(System.Object other)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(other);
        // An argument of any other type fails this cast with InvalidCastException before either
        // set is changed.
        Merge((UACertificatesChangedEventArgs)other);
    }

    #endregion

    #region _UACertificatesChangedEventArgs ("GetType" Method)

    System.Type BriviNex.EasyOpc.UA.Application.ComTypes._UACertificatesChangedEventArgs.GetType()
    {
        // The explicit implementation is not found by a plain name lookup, so this call binds to
        // object.GetType and does not recurse.
        return GetType();
    }

    #endregion

    #endregion
}

#endregion
