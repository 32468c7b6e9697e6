using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Data of the events about an instance created or removed by a collection editor. A handler of the creating event
    /// can supply the instance itself, or change its type.
    /// </summary>
    [ComVisible(false)]
    public class NewInstanceEventArgs : HandledEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewInstanceEventArgs"/> class.
        /// </summary>
        /// <param name="instanceType">The type of the instance. Can be <b>null</b>.</param>
        /// <param name="instance">The instance; <b>null</b> when it is yet to be created.</param>
        public NewInstanceEventArgs([CanBeNull] Type instanceType, [CanBeNull] object instance)
        {
            InstanceType = instanceType;
            Instance = instance;
        }

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        [CanBeNull]
        public object Instance { get; set; }

        /// <summary>
        /// Gets or sets the type of the instance.
        /// </summary>
        [CanBeNull]
        public Type InstanceType { get; set; }
    }
}
