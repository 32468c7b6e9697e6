using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    ///   A system interface specialized for interaction purposes.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface ISystemInteraction : IInteraction, ICloneable
    {
        /// <summary>
        ///   Asynchronously reports a fatal situation.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="faultObject">An object, usually an exception, indicating the fault.
        ///   Pass <strong>null</strong> if not available.</param>
        /// <remarks>
        ///   <para>
        ///     The situation is described by a <paramref name="faultObject"/>. Typically it is an exception.
        ///   </para>
        ///   <para>
        ///     The implementation of this method should <strong>not</strong> block.
        ///   </para>
        /// </remarks>
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(ObjectDisposedException))]
        void Fault([NotNull] IServiceProvider serviceProvider, [NotNull] string title, [CanBeNull] Object faultObject);

        /// <summary>
        ///   Asynchronously reports a warning.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="faultObject">An object, usually an exception, indicating the warning.
        ///        Pass <strong>null</strong> if not available.</param>
        /// <remarks>
        ///   <para>
        ///     The situation is described by a <paramref name="faultObject"/>. Typically it is an exception.
        ///   </para>
        ///   <para>
        ///     The implementation of this method should <strong>not</strong> block.
        ///   </para>
        /// </remarks>
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(ObjectDisposedException))]
        void Warning([NotNull] IServiceProvider serviceProvider, [NotNull] string title, [CanBeNull] Object faultObject);
    }
}
