/*
 * Wraps an inner service container and, when a request for IAccumulate<T> finds nothing there,
 * builds an interface compositor for T on demand. GetService first asks the inner container. Only
 * on a miss for a closed IAccumulate<> type does it consult the compositor cache keyed by T,
 * calling the factory with the supplied service provider on first use. A newly built compositor is
 * also registered in the inner container under T, unless T is already registered there. All
 * AddService and RemoveService overloads forward to the inner container after their argument
 * checks, so registrations live only there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class AutoAccumulatingServiceContainer : IServiceContainer
    {
        /// <summary>
        /// Holds every registration: the lookups and the compositor registrations made by
        /// GetService both go here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly IServiceContainer _innerServiceContainer;

        /// <summary>
        /// Handed to the compositor factory for each new element type; GetService never queries it
        /// directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Cache keyed by the element type T of IAccumulate&lt;T&gt;. It is also the lock object,
        /// so concurrent requests for the same T build only one compositor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), ElementsNotNull, NotNull]
        private readonly Dictionary<Type, IInterfaceCompositor> _interfaceCompositorDictionary = new Dictionary<Type, IInterfaceCompositor>();

        /// <summary>
        /// Fixed to the attribute-based factory singleton; the constructor offers no way to replace
        /// it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly IInterfaceCompositorFactory _interfaceCompositorFactory = AttributeBasedInterfaceCompositorFactory.Instance;

        public AutoAccumulatingServiceContainer([NotNull] IServiceContainer innerServiceContainer, [NotNull] IServiceProvider serviceProvider)
        {
            Always.RequiresNotNull(innerServiceContainer, nameof(innerServiceContainer));
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            _innerServiceContainer = innerServiceContainer;
            _serviceProvider = serviceProvider;
        }

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Delegate to the inner container
            object service = _innerServiceContainer.GetService(serviceType);
            // A non-null result from the inner container wins, so a service registered explicitly
            // for IAccumulate<T> is returned instead of a compositor.
            if (service != null)
                return service;

            // If the service type is IAccumulate<ElementType> generic interface...
            if (serviceType.IsGenericType && (serviceType.GetGenericTypeDefinition() == typeof(IAccumulate<>)))
            {
                // Get the IAccumulate--s element type
                Type type = serviceType.GetGenericArguments()[0];

                // In a thread-safe way...
                lock(_interfaceCompositorDictionary)
                {
                    // Try to find the compositor
                    IInterfaceCompositor interfaceCompositor;
                    // Lookup and creation happen under one lock. For example, if two threads ask
                    // for IAccumulate<IFoo> at once, the second finds the entry the first added
                    // and gets the same compositor.
                    if (!_interfaceCompositorDictionary.TryGetValue(type, out interfaceCompositor))
                    {
                        // Create the compositor                    
                        interfaceCompositor = _interfaceCompositorFactory.Create(type, _serviceProvider);
                        // Stored before the null check below, so a later request for the same T is
                        // answered from this cache. Removing T from the inner container with
                        // RemoveService neither clears this entry nor registers it again.
                        _interfaceCompositorDictionary.AddNew(type, interfaceCompositor);

                        // Save it in the container
                        if (interfaceCompositor != null && _innerServiceContainer.GetService(type) == null)
                        {
                            // The compositor is registered under the element type T, not under
                            // IAccumulate<T>, so a request for T itself then finds it in the inner
                            // container; a service already registered for T is kept.
                            _innerServiceContainer.AddService(type, interfaceCompositor);
                        }
                    }
                    // Returns the compositor object itself, or null if the factory produced none,
                    // not a lookup in the inner container.
                    return interfaceCompositor;
                }
            }

            // No discovery
            return null;
        }

        public void AddService([NotNull] Type serviceType, [NotNull] object serviceInstance)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(serviceInstance, nameof(serviceInstance));
            // Forwarded unchanged; this wrapper keeps no registrations of its own.
            _innerServiceContainer.AddService(serviceType, serviceInstance);
        }

        public void AddService([NotNull] Type serviceType, [NotNull] object serviceInstance, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(serviceInstance, nameof(serviceInstance));
            _innerServiceContainer.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService([NotNull] Type serviceType, [NotNull] ServiceCreatorCallback callback)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(callback, nameof(callback));
            _innerServiceContainer.AddService(serviceType, callback);
        }

        public void AddService([NotNull] Type serviceType, [NotNull] ServiceCreatorCallback callback, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(callback, nameof(callback));
            _innerServiceContainer.AddService(serviceType, callback, promote);
        }

        public void RemoveService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            _innerServiceContainer.RemoveService(serviceType);
        }

        public void RemoveService([NotNull] Type serviceType, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            _innerServiceContainer.RemoveService(serviceType, promote);
        }
    }
}
