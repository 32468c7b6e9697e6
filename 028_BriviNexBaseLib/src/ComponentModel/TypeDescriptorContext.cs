using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Provides a <strong>ITypeDescriptorContext</strong> implementation with minimum useful functionality.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class TypeDescriptorContext : ITypeDescriptorContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        public TypeDescriptorContext([CanBeNull] object instance, [CanBeNull] PropertyDescriptor propertyDescriptor)
        {
            // Both values may be null. The context only carries them to type converters and
            // editors.
            Instance = instance;
            PropertyDescriptor = propertyDescriptor;
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The instance</returns>
        [NotNull]
        public static TypeDescriptorContext Create(
            [NotNull] object instance, [NotNull] string propertyName
            )
        {
            // Create requires a non-null instance and property name, and it never returns null.
            ContractUtils.RequiresNotNull(instance, "instance");
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
            ContractUtils.EnsuresNotNullResult<TypeDescriptorContext>();
            var result = default(TypeDescriptorContext);
            return result;
        }

        /// <summary>
        /// Gets container representing this <strong>PropertyDescriptor</strong> request.
        /// </summary>
        [CanBeNull]
        public IContainer Container
        {
            // No container, so consumers see no design host.
            get { return null; }
        }

        /// <summary>
        /// Gets object that is to invoke the method.
        /// </summary>
        [CanBeNull]
        public object Instance { get; private set; }

        /// <summary>
        /// Gets the property descriptor that describes the property being accessed.
        /// </summary>
        public PropertyDescriptor PropertyDescriptor { get; private set; }

        /// <summary>
        /// Gets an object representing a service provider for this <strong>PropertyDescriptor</strong> request.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // The service type must not be null. No service is ever provided.
            NoContract.RequiresNotNull(serviceType, "serviceType");
            return null;
        }

        /// <summary>
        /// Raises the ComponentChanging event.
        /// </summary>
        public bool OnComponentChanging()
        {
            // Always true, so a change is never vetoed.
            return true;
        }

        /// <summary>
        /// Raises the ComponentChanged event.
        /// </summary>
        public void OnComponentChanged()
        {
            // Ignore
        }
    }
}
