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
/// An exception arising in OPC-UA model client.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_Exception))]
[Description("An exception arising in OPC-UA model client.")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
[Guid("6B87C067-8FB0-4C92-B28E-CB253135EBAB")]
public class UAModelClientException : Exception
{
    /// <summary>Initializes a new instance of the <see cref="UAModelClientException"/> class.</summary>
    public UAModelClientException()
    {
    }

    /// <summary>Initializes a new instance of the <see cref="UAModelClientException"/> class.</summary>
    public UAModelClientException([NotNull] [LocalizationRequired(true)] string message)
            : base(message)
    {
        // Contract
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>Initializes a new instance of the <see cref="UAModelClientException"/> class.</summary>
    public UAModelClientException([NotNull] [LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
    {
        // Contract
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>Initializes a new instance of the <see cref="UAModelClientException"/> class.</summary>
    protected UAModelClientException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
    {
        // Contract
        ContractUtils.RequiresNotNull(info, "info");
    }


}
}
