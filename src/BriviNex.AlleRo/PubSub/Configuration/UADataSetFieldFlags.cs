using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Defines flags for DataSet fields.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("Defines flags for DataSet fields.")]
    [Guid("A2799CBA-43FF-4968-AA0F-9E82B4AA20C3")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC UA DataSet Field Flags")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public enum UADataSetFieldFlags
    {
        /// <summary>
        /// No flags.
        /// </summary>
        [Description("No flags.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("None")]
        None = 0,

        /// <summary>
        /// The flag indicates if the field is promoted to the NetworkMessages or transport protocol header.
        /// </summary>
        [Description("The flag indicates if the field is promoted to the NetworkMessages or transport protocol header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Promoted Field")]
        PromotedField = 0x00000001
    }
}
