using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Modelling
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An exception in OPC-UA modelling.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_Exception))]
[Description("An exception in OPC-UA modelling.")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Modelling")]
[SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
[Guid("3D3215C5-3253-4116-82C9-B4B2EA17A5C6")]
public class UAModellingException : Exception
{
    /// <summary>Initializes a new instance of the <see cref="UAModellingException"/> class.</summary>
    public UAModellingException()
    {
    }

    /// <summary>Initializes a new instance of the <see cref="UAModellingException"/> class.</summary>
    public UAModellingException([NotNull] [LocalizationRequired(true)] string message)
            : base(message)
    {
        // Contract
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>Initializes a new instance of the <see cref="UAModellingException"/> class.</summary>
    public UAModellingException([NotNull] [LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
    {
        // Contract
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>Initializes a new instance of the <see cref="UAModellingException"/> class.</summary>
    protected UAModellingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
    {
        // Contract
        ContractUtils.RequiresNotNull(info, "info");
    }


}
}
