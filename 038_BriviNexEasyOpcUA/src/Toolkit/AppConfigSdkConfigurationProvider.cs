/*
 * Declares an internal ISdkConfigurationProvider implementation with no members of its own, marked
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
    internal class AppConfigSdkConfigurationProvider : ISdkConfigurationProvider
    {
    }
}
