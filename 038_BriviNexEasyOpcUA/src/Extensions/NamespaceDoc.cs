namespace BriviNex.EasyOpc.UA.Extensions;

#region Using Directives

using System.Runtime.CompilerServices;

#endregion

/// <summary>
/// This class only exists to provide Namespace-level documentation.
/// </summary>
// ReSharper disable once UnusedMember.Global
internal class NamespaceDoc;
