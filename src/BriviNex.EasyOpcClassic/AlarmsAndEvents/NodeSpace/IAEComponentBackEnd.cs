using JetBrains.Annotations;
using System;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
using System.Runtime.InteropServices;

/// <summary>
/// An interface that must be supported by all back-ends of OPC-A&amp;E client components.
/// </summary>
/// <exclude />
[ComVisible(false)]
public interface IAEComponentBackEnd : IDisposable
{
/// <summary>
/// Root of the OPC-A&amp;E event space.
/// </summary>
[NotNull]
IAEAreaBackEnd RootBackEnd { get; }

} // interface IAEComponentBackEnd

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
