using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.LiveMapping;

/// <summary>
/// A utility base class objects mapped to OPC "Classic".
/// Contains commonly used meta-members.
/// </summary>
[ComVisible(false)]
[Description("A utility base class objects mapped to OPC \"Classic\". Contains commonly used meta-members.")]
[DisplayName("Common OPC Mapped Node")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CommonMappedNode : MappedObject
{
    /// <summary>
    /// The OPC server involved in the operation.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The OPC server involved in the operation.")]
    [DisplayName("Server Descriptor")]
    [MetaMember("ServerDescriptor")]
    public ServerDescriptor? ServerDescriptor { get; set; }
}
