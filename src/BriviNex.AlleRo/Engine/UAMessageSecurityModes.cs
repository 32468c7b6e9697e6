using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

#region Enumeration UAMessageSecurityModes
/// <summary>
/// Specifies what security should be applied to messages exchanged during a Session or in PubSub.
/// </summary>
/// <seealso cref="UAEndpointDescription.SecurityMode"/>
/// <seealso cref="UADatagramConnectionTransportSettings.SecurityMode"/>
/// <seealso cref="IUADatagramConnectionSetup.SecurityMode"/>
/// <seealso cref="IUAEndpointReferenceSetup.SecurityMode"/>
/// <seealso cref="IUASubscriptionSetup.SecurityMode"/>
/// <seealso cref="IUAReaderGroupSetup.SecurityMode"/>
/// <seealso cref="IUAWriterGroupSetup.SecurityMode"/>
/// <seealso cref="IUASmartClientSessionSetup.SecurityMode"/>
/// <seealso cref="IUASmartClientPubSubSetup.SecurityMode"/>
/// <seealso cref="IUAClientSigningSetup.SecurityMode"/>
/// <seealso cref="IUAClientEncryptionSetup.SecurityMode"/>
/// <seealso cref="IUAClientWriteSigningSetup.SecurityMode"/>
/// <seealso cref="IUAClientWriteEncryptionSetup.SecurityMode"/>
/// <seealso cref="IUAClientHistoryUpdateSigningSetup.SecurityMode"/>
/// <seealso cref="IUAClientHistoryUpdateEncryptionSetup.SecurityMode"/>
[Description("Specifies what security should be applied to messages exchanged during a Session or in PubSub.")]
[BaseLib.Annotations.Designable]
[DisplayName2("OPC-UA Message Security Modes")]
[ComVisible(true)]
[Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Guid("9E047321-4643-4BA1-8CD8-5CD6F3F3B464")]
[Flags]
[CLSCompliant(true)]
public enum UAMessageSecurityModes
{
    #region Enumerators
#pragma warning disable 618
    /// <summary>
    /// No security mode is specified. DO NOT USE IN CLIENT-SERVER MODEL: ENDPOINT SELECTION WILL ALWAYS FAIL
    /// Did you mean SecurityNone?
    /// </summary>
#pragma warning restore 618
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Description("No security mode is specified. DO NOT USE IN CLIENT-SERVER MODEL: ENDPOINT SELECTION WILL ALWAYS FAIL. Did you mean SecurityNone?")]
#pragma warning disable 618
    [Obsolete("In client-server model, this choice disables all message security modes, therefore it is not possible to select any endpoint with it. To allow endpoints with no message security, use SecurityNone instead.")]
    None = 0,
#pragma warning restore 618

    /// <summary>
    /// No security is applied.
    /// </summary>
    [Description("No security is applied.")]
    SecurityNone = 0x01,

    /// <summary>
    /// All messages are signed but not encrypted.
    /// </summary>
    [Description("All messages are signed but not encrypted.")]
    SecuritySign = 0x02,

    /// <summary>
    /// All messages are signed and encrypted.
    /// </summary>
    [Description("All messages are signed and encrypted.")]
    SecuritySignAndEncrypt = 0x04,

    /// <summary>
    /// Any mode that is secure.
    /// </summary>
    [Description("Any mode that is secure.")]
    Secure = SecuritySign | SecuritySignAndEncrypt,

    /// <summary>
    /// All possible security modes, including no security.
    /// </summary>
    [Description("All possible security modes, including no security.")]
    All = SecurityNone | SecuritySign | SecuritySignAndEncrypt,
    #endregion
}
#endregion
