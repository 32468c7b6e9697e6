/*
 * Maps integer keys to monitored item arguments as a plain generic dictionary. The protected
 * constructor passes serialized state to the base dictionary so that the type can be deserialized.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA
{
    [Serializable]
    public class EasyUAMonitoredItemArgumentsDictionary :
        System.Collections.Generic.Dictionary<int, EasyUAMonitoredItemArguments>
    {
        public EasyUAMonitoredItemArgumentsDictionary()
        {
        }

        protected EasyUAMonitoredItemArgumentsDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
        }
    }
}
