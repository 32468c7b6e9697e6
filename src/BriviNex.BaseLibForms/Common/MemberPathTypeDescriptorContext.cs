/*
 * Gives type converters and editors a descriptor context for one property of a target type, with
 * an optional instance and value control. The property descriptor is looked up on first access and
 * reused, and a change notification refreshes the control from the instance.
 */
using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class MemberPathTypeDescriptorContext : ITypeDescriptorContext
    {
        [CanBeNull]
        private PropertyDescriptor _propertyDescriptor;

        public MemberPathTypeDescriptorContext([NotNull] Type targetType, [NotNull] string memberPath, [CanBeNull] object instance, [CanBeNull] IValueControl valueControl)
        {
            Instance = instance;
            MemberPath = memberPath;
            TargetType = targetType;
            ValueControl = valueControl;
        }

        [NotNull]
        public Type TargetType { get; }
        [NotNull]
        public string MemberPath { get; }
        [CanBeNull]
        public IValueControl ValueControl { get; }
        [CanBeNull]
        public IContainer Container => null;
        [CanBeNull]
        public object Instance { get; }

        public PropertyDescriptor PropertyDescriptor
        {
            get
            {
                if (_propertyDescriptor == null)
                {
                    // The indexer treats the whole path as one property name and yields null when
                    // none matches; a null result is not cached, so each later get repeats the
                    // lookup.
                    _propertyDescriptor = TypeDescriptor.GetProperties(TargetType)[MemberPath];
                }
                return _propertyDescriptor;
            }
        }

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            return null;
        }

        public void OnComponentChanged()
        {
            // Passes the whole instance, not the member's value, to the control; with no control
            // this does nothing.
            ValueControl?.SetControlValue(Instance);
        }

        public bool OnComponentChanging()
        {
            // Returning true lets every change proceed.
            return true;
        }
    }
}
