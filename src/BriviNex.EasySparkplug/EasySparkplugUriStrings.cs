/*
 * Plugin identifier URIs as public constants; const values are copied into calling assemblies when
 * those are compiled, so changing them needs callers rebuilt.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using System.Runtime.InteropServices;

namespace BriviNex.EasySparkplug
{
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public static class EasySparkplugUriStrings
    {
        #region Plugins

        public const string ConsoleInteractionPlugin = "http://brivinex.com/Plugins/BaseLib/ConsoleInteraction";
        public const string WindowsFormsInteractionPlugin = "http://brivinex.com/Plugins/BaseLib/WindowsFormsInteraction";

        #endregion
    }
}
