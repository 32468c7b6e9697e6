/*
 * Service container that answers lookups only from its inner container but copies every AddService
 * and RemoveService call to a list of side-fed containers, which it also enumerates. Each call
 * reaches the inner container first, then each side-fed container in the order Add received them.
 * GetService never queries the side-fed containers, so they only mirror registrations. No locking
 * is done, so concurrent Add calls and service changes are not coordinated with each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class SideFeedingServiceContainer : IServiceContainer, INonNullEnumerable<IServiceContainer>
    {
        public SideFeedingServiceContainer([NotNull] IServiceContainer innerServiceContainer)
        {
            Always.RequiresNotNull(innerServiceContainer, nameof(innerServiceContainer));
            _innerServiceContainer = innerServiceContainer;
        }

        public void Add([NotNull] IServiceContainer sideFedServiceContainer)
        {
            Always.RequiresNotNull(sideFedServiceContainer, nameof(sideFedServiceContainer));
            // Only later calls reach the new container; services added earlier are not replayed.
            // The list accepts duplicates, so a container added twice receives each call twice.
            _sideFedServiceContainers.Add(sideFedServiceContainer);
        }

        public IEnumerator<IServiceContainer> GetEnumerator()
        {
            // Returns the list's own enumerator, so calling Add while enumerating makes the next
            // MoveNext throw InvalidOperationException.
            return _sideFedServiceContainers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region IServiceContainer Members

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // Side-fed containers are not consulted, even when the inner container returns null.
            return _innerServiceContainer.GetService(serviceType);
        }

        public void AddService([NotNull] Type serviceType, [NotNull] object serviceInstance)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(serviceInstance, nameof(serviceInstance));
            // The inner container goes first. If it throws, no side-fed container sees the call.
            // If a side-fed container throws, the inner one and the earlier side-fed containers
            // keep the service while the later ones miss it.
            _innerServiceContainer.AddService(serviceType, serviceInstance);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.AddService(serviceType, serviceInstance);
            }
        }

        public void AddService([NotNull] Type serviceType, [NotNull] object serviceInstance, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(serviceInstance, nameof(serviceInstance));
            // The same promote flag goes to every side-fed container as to the inner one.
            _innerServiceContainer.AddService(serviceType, serviceInstance, promote);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.AddService(serviceType, serviceInstance, promote);
            }
        }

        public void AddService([NotNull] Type serviceType, [NotNull] ServiceCreatorCallback callback)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(callback, nameof(callback));
            // The same callback instance is given to each container, so each one may invoke it
            // separately and end up with its own service object.
            _innerServiceContainer.AddService(serviceType, callback);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.AddService(serviceType, callback);
            }
        }

        public void AddService([NotNull] Type serviceType, [NotNull] ServiceCreatorCallback callback, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(callback, nameof(callback));
            _innerServiceContainer.AddService(serviceType, callback, promote);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.AddService(serviceType, callback, promote);
            }
        }

        public void RemoveService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // Removal follows the same order and the same partial-failure behaviour as addition.
            _innerServiceContainer.RemoveService(serviceType);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.RemoveService(serviceType);
            }
        }

        public void RemoveService([NotNull] Type serviceType, bool promote)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            _innerServiceContainer.RemoveService(serviceType, promote);
            foreach (IServiceContainer serviceContainer in _sideFedServiceContainers)
            {
                serviceContainer.RemoveService(serviceType, promote);
            }
        }

        #endregion IServiceContainer Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly IServiceContainer _innerServiceContainer;

        /// <summary>
        /// Only Add appends to this list, and nothing removes entries from it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), ItemNotNull, NotNull]
        private readonly List<IServiceContainer> _sideFedServiceContainers = new List<IServiceContainer>();
    }
}
