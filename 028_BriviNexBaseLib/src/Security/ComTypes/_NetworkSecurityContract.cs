/*
 * Holds the Code Contracts conditions for the _NetworkSecurity interface. Clone and the
 * NetworkCredential getter must return non-null values, and the NetworkCredential setter rejects
 * null. DisplayString, the flags and their setters have no conditions.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;

namespace BriviNex.BaseLib.Security.ComTypes
{
#region _NetworkSecurityContract Class

[ContractClassFor(typeof(_NetworkSecurity))]
abstract class _NetworkSecurityContract : _NetworkSecurity
{

#region _NetworkSecurity Members

    string _NetworkSecurity.DisplayString
    {
        get { return null; }
    }

    object _NetworkSecurity.Clone()
    {
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }

    bool _NetworkSecurity.CustomNetworkCredential
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    bool _NetworkSecurity.IsConfigured
    {
        get { return false; }
    }

    bool _NetworkSecurity.IsCurrentUser
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    bool _NetworkSecurity.IsNull
    {
        get { return false; }
    }

    /// <summary>
    /// Both directions are guarded, so an implementation can neither hand out a null credential nor
    /// be given one.
    /// </summary>
    NetworkCredential2 _NetworkSecurity.NetworkCredential
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<NetworkCredential2>();

            return null;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    /// <summary>
    /// Answers the interface's GetType with the object's runtime type.
    /// </summary>
    System.Type _NetworkSecurity.GetType()
    {
        return GetType();
    }

    #endregion
}

#endregion

}
