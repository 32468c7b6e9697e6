using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Interface implemented by licensed components, providing their license information.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This interface can typically be implemented explicitly. In C#, just write e.g.
    /// <code>
    /// StringObjectDictionary ILicensed.LicenseInfo { get; }
    /// </code>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ContractClass(typeof(ILicensedContract))]
    [InterfaceCompositor(typeof(LicensedCompositor))]
    public interface ILicensed
    {
        /// <summary>
        /// Gets license data specific to particular implementation.
        /// </summary>
        [Description("Provides dictionary of license data fields and their values.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.ReadOnlyDictionaryPropertyGridFormEditor, " + AssemblyNames.BaseLibVSDesign, typeof(UITypeEditor))]
        StringObjectDictionary LicenseInfo { get; }
    }
}
