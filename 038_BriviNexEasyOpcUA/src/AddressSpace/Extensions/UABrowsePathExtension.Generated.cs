/*
 * Declares a static, COM-invisible extension class for browse paths that holds no members, so it
 * adds no methods to any type.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    #region Using Directives

    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Annotations.AddressSpace;
    using BriviNex.EasyOpc.UA.Xml;

    #endregion

    [ComVisible(false)]
    public static class UABrowsePathExtension
    {
    }
}
