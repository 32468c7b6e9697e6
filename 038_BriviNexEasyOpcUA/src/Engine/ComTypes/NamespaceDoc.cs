// System
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;

// BriviNex
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Empty internal class with only a public parameterless constructor, so the namespace it sits in
/// has a type of its own.
/// </summary>
internal class NamespaceDoc
{
    public NamespaceDoc()
    {
    }
}
}
