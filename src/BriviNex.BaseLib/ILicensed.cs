using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Indicates that the object is associated with a license.
    /// </summary>
    [InterfaceCompositor(typeof(LicensedCompositor))]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILicensed
    {
        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibVSDesign, Version=5.53.405.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, " +
            "Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [NotNull]
        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        StringObjectDictionary LicenseInfo { get; }
    }
}
