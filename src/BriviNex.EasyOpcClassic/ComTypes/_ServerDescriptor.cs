using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.ComTypes
{
    /// <summary>
    /// COM interface of <c>ServerDescriptor</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ServerDescriptor
    {
        string DisplayString { get; }
        string AliasName { get; set; }
        string DescriptorString { get; set; }
        string ServerClass { get; set; }
        string ServerProgram { get; set; }
        string UrlString { get; set; }
        string ClsidString { get; set; }
        string Location { get; set; }
        string MachineName { get; set; }
        string ObjectId { get; set; }
        string ProgId { get; set; }
        new Type GetType();
    }
}
