using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// Injector of deferred instances to instance stores.
    /// </summary>
    [ComVisible(false)]
    public class DeferredInstanceInjector : IInstanceStore
    {
        #region Nested type: DeferredInstance

        /// <summary>
        /// Holds the declared type and factory for an instance that is not created until it is
        /// first loaded.
        /// </summary>
        private class DeferredInstance
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly Func<object> _creator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly Type _type;

            public DeferredInstance([NotNull] Type type, [NotNull] Func<object> creator)
            {
                _type = type;
                _creator = creator;
            }

            [NotNull]
            public Func<object> Creator
            {
                get { return _creator; }
            }

            [NotNull]
            public Type Type
            {
                get { return _type; }
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
        #endregion

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="innerInstanceStore">Inner instance store.</param>
        public DeferredInstanceInjector([NotNull] IInstanceStore innerInstanceStore)
        {
            // All lookups fall through to this store whenever a name is not deferred.
            Always.RequiresNotNull(innerInstanceStore, nameof(innerInstanceStore));

            _innerInstanceStore = innerInstanceStore;
        }

        /// <summary>
        /// Inner instance store.
        /// </summary>
        [NotNull]
        public IInstanceStore InnerInstanceStore => _innerInstanceStore;

        /// <summary>
        /// Adds a deferred instance.
        /// </summary>
        /// <param name="name">Name of the instance (in an instance store) to create.</param>
        /// <param name="type">Type of the instance (in an instance store) to create.</param>
        /// <param name="creator">Function which is used to create the instance.</param>
        public void AddDeferredInstance([NotNull] string name, [NotNull] Type type, [NotNull] Func<object> creator)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(creator, nameof(creator));
            // Duplicate deferred names are rejected. The inner store is not consulted, so a name
            // may exist in both.
            Always.Requires(!ContainsDeferredInstance(name), nameof(name));

            _deferredInstanceDictionary.AddNew(name, new DeferredInstance(type, creator));
        }

        /// <summary>
        /// Determines whether the store contains a deferred instance with the specified name.
        /// </summary>
        /// <param name="name">Name to check.</param>
        /// <returns>True if the store contains.</returns>
        [MustUseReturnValue]
        [Pure]
        public bool ContainsDeferredInstance([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            return _deferredInstanceDictionary.ContainsKeyWithCheck(name);
        }

        #region IInstanceStore Members

        /// <summary>
        /// Returns the type of the specified persistent instance.
        /// </summary>
        /// <remarks>
        /// Same rules for the existence of the specified persistent object instance apply as in the LoadInstance method.
        /// Call InstanceExists to verify that the specified persistent object instance exists, before calling this
        /// method.
        /// </remarks>
        public Type GetInstanceType(string instanceName)
        {
            Always.RequiresNotNull(instanceName, nameof(instanceName));
            Always.Requires(!string.IsNullOrEmpty(instanceName), @"Name of an instance (in an instance store) must not be empty.");

            // First check in deferred instances
            if (_deferredInstanceDictionary.TryGetValue(instanceName, out var deferredInstance))
            {
                // The declared type is returned without running the creator.
                return deferredInstance.Type;
            }
            return InnerInstanceStore.GetInstanceType(instanceName);
        }

        /// <summary>
        /// Determines whether the specified persistent instance exists.
        /// </summary>
        public bool InstanceExists(string instanceName)
        {
            Always.RequiresNotNull(instanceName, nameof(instanceName));
            Always.Requires(!string.IsNullOrEmpty(instanceName), @"Name of an instance (in an instance store) must not be empty.");

            // First check in deferred instances
            if (_deferredInstanceDictionary.ContainsKey(instanceName))
            {
                // A deferred entry counts as existing even though it has not been created yet.
                return true;
            }

            return InnerInstanceStore.InstanceExists(instanceName);
        }

        /// <summary>
        /// Loads an object instance.
        /// </summary>
        /// <remarks>
        /// The caller is required to know the type of the object passed in by the method.
        /// </remarks>
        public object LoadInstance(string instanceName)
        {
            Always.RequiresNotNull(instanceName, nameof(instanceName));
            Always.Requires(!string.IsNullOrEmpty(instanceName), @"Name of an instance (in an instance store) must not be empty.");

            // First check in deferred instances
            if (_deferredInstanceDictionary.TryGetValue(instanceName, out var deferredInstance))
            {
                // The creator runs only on the first load. The result is saved to the inner store
                // and the deferred entry is removed. Later loads read the saved instance.
                var instance = deferredInstance.Creator();
                InnerInstanceStore.SaveInstance(instanceName, instance); // Store it for future use
                // If the creator or the save throws, this line is not reached and the entry stays
                // deferred.
                _deferredInstanceDictionary.RemoveExisting(instanceName);
                return instance;
            }
            return InnerInstanceStore.LoadInstance(instanceName);
        }

        /// <summary>
        /// Returns a list of names of all instances in the store.
        /// </summary>
        /// <returns>List of names of the instances.</returns>
        public IEnumerable<string> ListInstances()
        {
            // Union removes names that appear both as deferred entries and in the inner store.
            return _deferredInstanceDictionary.Keys.Union(InnerInstanceStore.ListInstances());
        }

        /// <summary>
        /// Removes a particular instance.
        /// </summary>
        public void RemoveInstance(string instanceName)
        {
            Always.RequiresNotNull(instanceName, nameof(instanceName));
            Always.Requires(!string.IsNullOrEmpty(instanceName), @"Name of an instance (in an instance store) must not be empty.");

            // Remove from the deferred dictionary
            _deferredInstanceDictionary.Remove(instanceName);

            // Must also check whether the instance exists in the store and remove it if exists there
            if (InnerInstanceStore.InstanceExists(instanceName))
            {
                // The existence check avoids asking the inner store to remove an instance it does
                // not have.
                InnerInstanceStore.RemoveInstance(instanceName);
            }
        }

        /// <summary>
        /// Stores an object instance, with the specified persistent instance name.
        /// </summary>
        public void SaveInstance(string instanceName, object instance)
        {
            Always.RequiresNotNull(instanceName, nameof(instanceName));
            Always.Requires(!string.IsNullOrEmpty(instanceName), @"Name of an instance (in an instance store) must not be empty.");

            // Remove from the deferred dictionary
            _deferredInstanceDictionary.Remove(instanceName);

            // Delegate
            InnerInstanceStore.SaveInstance(instanceName, instance);
        }
        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IInstanceStore _innerInstanceStore;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        private readonly Dictionary<string, DeferredInstance> _deferredInstanceDictionary = new Dictionary<string, DeferredInstance>();
        #endregion

        #region Private methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
