/*
 * Declares a second member-less ISdkConfigurationProvider implementation, also marked
 * SecuritySafeCritical.
 */
#region Using directives

using System.Security;

using JetBrains.Annotations;

using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    internal class EmptySdkConfigurationProvider : ISdkConfigurationProvider
    {
    }
}
