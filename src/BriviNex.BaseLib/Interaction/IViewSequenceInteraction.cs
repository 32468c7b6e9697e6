using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which viewing a sequence of values can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IViewSequenceInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Views a sequence of values.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="elementType">A type of the objects or values in the <paramref name="sequence"/>.
        /// Some implementations may use the more concrete type to optimize the layout and behaviour
        /// of the user interface.</param>
        /// <param name="sequence">The sequence of objects or values to be viewed.</param>
        /// <param name="title">A title to be used by the top-level object viewing window.</param>
        void ViewSequence([NotNull] IServiceProvider serviceProvider, [NotNull] Type elementType,
            [NotNull] IEnumerable sequence, [NotNull] string title);
    }
}
