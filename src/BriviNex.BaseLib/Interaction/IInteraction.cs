using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// The common base of the interaction interfaces (such as <see cref="IGenericInteraction"/> or
/// <see cref="ISystemInteraction"/>) that an <see cref="IInteractionProvider"/> gives as services.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IInteraction
{
}
