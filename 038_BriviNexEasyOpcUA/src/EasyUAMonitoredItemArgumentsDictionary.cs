using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    #region Exported enums

    #endregion

    #region Exported classes

    /// <summary>
    /// Contains a dictionary of <see cref="EasyUAMonitoredItemArguments"/> objects.
    /// </summary>
    /// <remarks>
    /// This type is used as a parameter or property type in a method or property.
    /// There is no need to instantiate it explicitly.
    /// </remarks>
    [Serializable]
    public class EasyUAMonitoredItemArgumentsDictionary : Dictionary<int, EasyUAMonitoredItemArguments>
    {
        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary()
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        protected EasyUAMonitoredItemArgumentsDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Dictionary implements ISerializable, so a derived type needs this constructor so it
            // can be rebuilt with the int keys and argument values intact.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
    }

    #endregion
}
