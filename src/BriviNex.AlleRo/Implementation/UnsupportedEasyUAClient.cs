/*
 * A FailingEasyUAClient whose inner exception is always a NotSupportedException, tagged with a
 * fixed error id, saying that no OPC UA client can satisfy the named operation.
 */
using System;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UnsupportedEasyUAClient : FailingEasyUAClient
{
    /// <summary>
    /// The arguments are ignored; only the operation name appears in the message.
    /// </summary>
    protected override Exception? CreateInnerException(string operationName, object operationArguments)
    {
        return
            new NotSupportedException(
                "There is no OPC Unified Architecture client to satisfy the request for operation name '" +
                operationName + "'.").
                SetErrorId("BriviNex.{F8132AB8}");
    }
}

#endregion
}
