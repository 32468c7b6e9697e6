/*
 * Empty placeholder class for the Sdk.Extensions namespace.
 */
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal class NamespaceDoc
    {
    }
}
