using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// This cloning instance store holds a set of instances (objects) in a dictionary. The name of the instance
    /// is the key into the dictionary.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DictionaryInstanceStore : IInstanceStore
    {
        /// <summary>
        /// Holds the dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsCanBeNull]
        private readonly StringObjectDictionary _instanceDictionary = new StringObjectDictionary();


        /// <summary>
        /// Occurs before an instance is cloned, during <see cref="CloneInstance"/> as a result of
        /// <see cref="SaveInstance"/> or of <see cref="LoadInstance"/> operations.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<InstanceCloningEventArgs>? InstanceCloning;


        /// <summary>
        /// Gets the type of the instance. If the instance does not exist in the store,
        /// returns <c>null</c>.
        /// </summary>
        public Type? GetInstanceType(string instanceName)
        {
            Always.RequiresNotNull(instanceName);
            Always.Requires(!String.IsNullOrEmpty(instanceName), "Name of an instance (in an instance store) must not be empty.");

            // Returns null both when the name is absent and when the stored instance is null, so a
            // null result does not prove the name is missing; use InstanceExists for that.
            return GetInstance(instanceName)?.GetType();
        }

        /// <summary>
        /// Returns <c>true</c> if an instance by the specified name exists in the store.
        /// </summary>
        public bool InstanceExists(string instanceName)
        {
            Always.RequiresNotNull(instanceName);
            Always.Requires(!String.IsNullOrEmpty(instanceName), "Name of an instance (in an instance store) must not be empty.");

            // Unlike GetInstanceType, this reports true for a name saved with a null instance.
            return _instanceDictionary.ContainsKey(instanceName);
        }

        /// <summary>
        /// Loads the instance of the specified name from the instance store. In case the instance does not exist,
        /// returns <c>null</c>.
        /// </summary>
        public object? LoadInstance(string instanceName)
        {
            Always.RequiresNotNull(instanceName);
            Always.Requires(!String.IsNullOrEmpty(instanceName), "Name of an instance (in an instance store) must not be empty.");

            // The stored object is cloned again on the way out, so a caller that mutates the
            // loaded object does not change the stored copy, as far as the cloning method allows.
            return CloneInstance(GetInstance(instanceName));
        }

        /// <summary>
        /// Returns a list of names of existing instances in the store.
        /// </summary>
        public IEnumerable<string> ListInstances()
        {
            // Returns the live key collection, not a snapshot; saving or removing while
            // enumerating it may invalidate the enumeration.
            return _instanceDictionary.Keys;
        }

        /// <summary>
        /// Removes the instance of the specified name from the instance store. The instance must exist.
        /// </summary>
        public void RemoveInstance(string instanceName)
        {
            Always.RequiresNotNull(instanceName);
            Always.Requires(!String.IsNullOrEmpty(instanceName), "Name of an instance (in an instance store) must not be empty.");

            // RemoveExisting is used because the contract requires the instance to exist; removing
            // an unknown name is not a silent no-op.
            _instanceDictionary.RemoveExisting(instanceName);
        }

        /// <summary>
        /// Saves the instance to the instance store, under the specified name. Preexisting instance of such name is overwritten.
        /// </summary>
        public void SaveInstance(string instanceName, object? instance)
        {
            Always.RequiresNotNull(instanceName);
            Always.Requires(!String.IsNullOrEmpty(instanceName), "Name of an instance (in an instance store) must not be empty.");

            // The instance is cloned before storing, so later changes the caller makes to its own
            // object do not reach the store. A null instance is stored as null under the name.
            _instanceDictionary[instanceName] = CloneInstance(instance);
        }

        /// <summary>
        /// Clones the instance. The virtual method may be overridden to implement custom cloning behavior during
        /// <see cref="SaveInstance"/> and <see cref="LoadInstance"/>.
        /// </summary>
        [CanBeNull]
        protected virtual object? CloneInstance([CanBeNull] object? instance)
        {
            // Null passes through without raising InstanceCloning, since there is no type to
            // report.
            if (instance == null)
                return null;

            // Get type of instance. (It is not null because it is not a null reference.)
            Type type = instance.GetType();

            // Do we have a cloner interface?
            if (instance is ICloneable cloneable)
            {
                // Yes - use it.
                RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.Cloneable, type));
                // The order of checks matters: ICloneable wins over a copy constructor, and both
                // win over the value-type path, so a struct that implements ICloneable is cloned
                // through Clone.
                return cloneable.Clone();
            }

            // Check whether we have a clone constructor.
            ConstructorInfo? cloningConstructorInfo = type.GetConstructor(new Type[] {type});
            // Only a public constructor taking exactly the instance's own runtime type counts; a
            // constructor taking a base type is not found here.
            if (cloningConstructorInfo != null)
            {
                // Yes - use it.
                RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.Constructor, type));
                return cloningConstructorInfo.Invoke(new Object[] {instance});
            }

            // Check whether it is a value type.
            if (type.IsValueType)
            {
                // Yes - use a trick to clone it.
                RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.ValueType, type));
                // Value types reach this point only when they have neither ICloneable nor a
                // matching copy constructor.
                return TypeUtilitiesR.GetValueTypeClone(instance);
            }

            // Nothing above worked - do not clone.
            RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.None, type));
            // The same reference is returned, so the store and the caller share one mutable
            // object; subscribers can detect this case through CloneInstanceMethod.None.
            return instance;
        }

        /// <summary>
        /// Raises the <see cref="InstanceCloning"/> event.
        /// </summary>
        protected void RaiseInstanceCloning([NotNull] InstanceCloningEventArgs eventArgs)
        {
            // Handlers run synchronously before the clone is made, so an exception from a handler
            // aborts the save or load.
            Always.RequiresNotNull(eventArgs);

            this.InstanceCloning?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Gets instance with the specified instance name, or null if such does not exist.
        /// </summary>
        [CanBeNull]
        private object? GetInstance([NotNull] string instanceName)
        {
            // Relies on the dictionary indexer yielding null for a missing key rather than
            // throwing; GetInstanceType and LoadInstance depend on that.
            return _instanceDictionary[instanceName];
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
