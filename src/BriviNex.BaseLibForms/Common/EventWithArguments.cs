/*
 * Pairs a reflected event with an array of argument values; the converter attribute lets
 * type-descriptor based editors expand it to show both as sub-properties.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms.Common.ComponentModel;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents an event and a dynamic array of its arguments.
    /// </summary>
    /// <seealso cref="EventTypeDescriptor"/>
    [ComVisible(false)]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class EventWithArguments
    {
        /// <summary>Constructor.</summary>
        public EventWithArguments([NotNull] System.Reflection.EventInfo eventInfo,
                                  [NotNull] [ItemCanBeNull] object[] arguments)
        {
            // Both checks run before any assignment, so a failed check leaves no partly built
            // instance.
            Diagnostics.Always.RequiresNotNull(eventInfo, nameof(eventInfo));
            Diagnostics.Always.RequiresNotNull(arguments, nameof(arguments));

            EventInfo = eventInfo;
            // The array is stored by reference, so elements the caller changes after construction
            // are seen through Arguments; individual elements may be null.
            Arguments = arguments;
        }


        /// <summary>The event info.</summary>
        [NotNull]
        public System.Reflection.EventInfo EventInfo { get; }

        /// <summary>The arguments.</summary>
        [NotNull, ItemCanBeNull]
        public object[] Arguments { get; }
    }
}
