using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Components;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// Specifies an interface exported by an interaction provider.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InterfaceCompositor(typeof(InteractionProviderCompositor), true)]
    public interface IInteractionProvider : IServiceProvider
    {
        /// <summary>
        /// An interface to request generic user interaction.
        /// </summary>
        [NotNull]
        IGenericInteraction GenericInteraction { get; }

        /// <summary>
        /// Specifies whether acquired console ("terminal") should be set to be silent during the provided interaction, 
        /// in order to not output error messages in addition to what is being requested, and to  preserve normality of the text in the console. 
        /// This setting is used during intensive console interaction, and helps in providing a better user experiece.
        /// </summary>
        bool SilenceOtherConsole { get; }

        /// <summary>
        /// Specifies whether acquired graphical user interface queue should be set to be silent during the provided interaction, 
        /// in order to not output error messages in addition to what is being requested, and to preserve normality of the text in the graphical consoles.
        /// This setting is useable during intensive graphical interaction, and helps in providing a better user experience.
        /// </summary>
        bool SilenceOtherWindows { get; }

        /// <summary>
        /// Determines whether unattended and non-silent prompts can be shown (either on console or on graphical user interface); e.g. not missing some prompts.
        /// </summary>
        bool CanInteract();
    }
}
