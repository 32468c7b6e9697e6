
// ReSharper disable IdentifierTypo
// ReSharper disable CommentTypo

namespace BriviNex.BaseLib.ComplexEventProcessing;

#region Overview
/// <summary>
/// Overview.
/// </summary>
/// <remarks>
/// <para>
/// You can use <see cref="Engine.BaseEngine" /> to implement a very simple CEP engine. Typically, you
/// extend your derived class from <see cref="Engine.BaseEngine" />.
/// The configuration of the engine instance would typically be done using the
/// <see cref="BaseEngine.RegisterInputEventType" />, <see cref="BaseEngine.RegisterOutputEventType" />, <see cref="BaseEngine.SubscribeToWindowNotification" />,
/// <see cref="BaseEngine.SetWindowDescriptor" /> methods within the constructor of your derived class.
/// If more flexibility is required, you can use the <see cref="Engine.EngineConfiguration" />
/// approach. The engine is then constructed using <see cref="Engine.EngineFactory.NewEngine" />.
/// </para>
/// </remarks>
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
#endregion
