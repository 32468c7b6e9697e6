/*
 * Fans one observer stream out to many observers. The constructor registers each supplied observer
 * through the base compositor's Add, and each notification then goes to every entry of Interfaces
 * through ParallelUtilities.OptimizedForEach. NullOrSingleOrComposite skips the wrapper when there
 * are zero or one observers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Class that implements the observer interface using forwarding to any number of observer instances.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class ObserverCompositor<T> : InterfaceCompositorBase<IObserver<T>>, IObserver<T>
    {
        public ObserverCompositor([NotNull] IEnumerable<IObserver<T>> observers)
        {
            Always.RequiresNotNull(observers, nameof(observers));

            // The observers sequence is enumerated here, once; later notifications use only the
            // registered Interfaces.
            observers.ForAll(Add);
        }

        #region Public Methods

        [NotNull]
        public static IObserver<T> NullOrSingleOrComposite([NotNull] IEnumerable<IObserver<T>> observers)
        {
            Always.RequiresNotNull(observers, nameof(observers));

            // Materializes the sequence so it is enumerated once and its count is known before
            // choosing the result.
            List<IObserver<T>> list = observers.ToList();

            switch (list.Count)
            {
                // With no observers, the shared NullObserver instance is returned instead of an
                // empty compositor.
                case 0:
                    return NullObserver<T>.Instance;
                // A single observer is returned as it is, without a forwarding layer.
                case 1:
                    return list[0];
                default:
                    return new ObserverCompositor<T>(list);
            }
        }

        public void OnNext([CanBeNull] T value)
        {
            ParallelUtilities.OptimizedForEach(Interfaces, observer => observer.OnNext(value));
        }

        public void OnError(Exception error)
        {
            Always.RequiresNotNull(error, nameof(error));

            ParallelUtilities.OptimizedForEach(Interfaces, observer => observer.OnError(error));
        }

        public void OnCompleted()
        {
            ParallelUtilities.OptimizedForEach(Interfaces, observer => observer.OnCompleted());
        }

        #endregion
    }
}
