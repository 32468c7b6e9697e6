using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// Instance event arguments.
    /// </summary>
    [ComVisible(false)]
    public class InstanceCloningEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the instance type.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type _instanceType;


        /// <summary>
        /// Constructor.
        /// </summary>
        public InstanceCloningEventArgs(CloneInstanceMethod method, [NotNull] Type instanceType)
        {
            // InstanceType is guaranteed non-null from here on, so handlers need no null check.
            Always.RequiresNotNull(instanceType);

            // Method has a private setter, so handlers see the method as chosen and cannot change
            // which cloning path is taken.
            Method = method;
            _instanceType = instanceType;
        }


        /// <summary>
        /// Gets the cloning method that is about to be employed.
        /// </summary>
        public CloneInstanceMethod Method { get; private set; }

        /// <summary>
        /// Gets the type of the instance.
        /// </summary>
        [NotNull]
        public Type InstanceType
        {
            get { return _instanceType; }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
