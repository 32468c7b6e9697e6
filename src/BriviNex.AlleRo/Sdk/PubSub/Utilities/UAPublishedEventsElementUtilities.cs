/*
 * Converts an SDK PublishedEventsDataType into a UAPublishedEventsElement: content filter, event
 * notifier and selected fields. Each part goes through a UAConverter method. Where the code checks
 * the result, a null return is treated as success. A failed notifier leaves the target value
 * unchanged, while a failed or null selected field is kept as an empty operand, so positions match
 * the SDK list.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPublishedEventsElementUtilities
    {
        public static void AssignFrom([NotNull] UAPublishedEventsElement uaPublishedEventsElement,
            [NotNull] PublishedEventsDataType sdkPublishedEventsDataType, [NotNull] UAConverter converter)
        {
            if (sdkPublishedEventsDataType.Filter is not null)
            {
                // The return value is not checked; whatever filter element the converter outputs
                // is assigned.
                converter.ConvertToContentFilterElement(sdkPublishedEventsDataType.Filter,
                    out UAContentFilterElement uaContentFilterElement);
                uaPublishedEventsElement.ContentFilter = uaContentFilterElement;
            }

            if (sdkPublishedEventsDataType.EventNotifier is not null)
            {
                // The notifier is set only when conversion returns null; otherwise the element
                // keeps its previous EventNotifier.
                if (converter.ConvertToNodeId(sdkPublishedEventsDataType.EventNotifier, out UANodeId uaEventNotifierNodeId)
                    is null)
                    uaPublishedEventsElement.EventNotifier = uaEventNotifierNodeId;
            }

            if (sdkPublishedEventsDataType.SelectedFields is not null)
            {
                foreach (SimpleAttributeOperand sdkSimpleAttributeOperand in
                    sdkPublishedEventsDataType.SelectedFields)
                {
                    // A null or failed entry becomes an empty UASimpleAttributeOperand, so the
                    // count and order stay the same. For example, three SDK fields where the
                    // second fails give three entries, with the middle one empty.
                    if (sdkSimpleAttributeOperand is null ||
                        converter.ConvertToSimpleAttributeOperand(sdkSimpleAttributeOperand,
                            out UASimpleAttributeOperand uaSimpleAttributeOperand) is not null)
                    {
                        uaSimpleAttributeOperand = new UASimpleAttributeOperand();
                    }

                    uaPublishedEventsElement.SelectedFields.Add(uaSimpleAttributeOperand);
                }
            }
        }

        /// <summary>
        /// Returns a new element filled by AssignFrom.
        /// </summary>
        [NotNull]
        public static UAPublishedEventsElement CreateFrom([NotNull] PublishedEventsDataType sdkPublishedEventsDataType,
            [NotNull] UAConverter converter)
        {
            var uaPublishedEventsElement = new UAPublishedEventsElement();
            AssignFrom(uaPublishedEventsElement, sdkPublishedEventsDataType, converter);
            return uaPublishedEventsElement;
        }
    }
}
