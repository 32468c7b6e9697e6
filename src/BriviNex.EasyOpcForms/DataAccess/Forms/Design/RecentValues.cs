using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Forms.Design
{
    /// <summary>
    /// A repository for "recently used" values in the Toolkit's design-time user interface.
    /// </summary>
    [ComVisible(false)]
    public static class RecentValues
    {
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DANodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        [CanBeNull]
        public static DANodeDescriptor NodeDescriptor
        {
            get => _nodeDescriptor;
            set
            {
                // A new descriptor is built from value, and null clears the stored node.
                _nodeDescriptor = (value is null) ? null : new DANodeDescriptor(value);
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DAPropertyDescriptor _propertyDescriptor;

        /// <summary>
        /// Gets the property descriptor.
        /// </summary>
        [CanBeNull]
        public static DAPropertyDescriptor PropertyDescriptor
        {
            get => _propertyDescriptor;
            set
            {
                // This is kept independently of the node descriptor, so changing the node does not
                // clear a remembered property.
                _propertyDescriptor = (value is null) ? null : new DAPropertyDescriptor(value);
            }
        }
    }
}
