/*
 * Subclasses the OPC UA client MonitoredItem so that its attributes-modified flag, read through
 * the base property, can also be set by derived code. The write goes through reflection on a
 * private field of the base type, and the FieldInfo is looked up once and then kept in a static
 * field shared by every instance.
 */
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal class MonitoredItemShim : MonitoredItem
    {
        [CanBeNull]
        private static FieldInfo _attributesModifiedFieldInfo;

        public MonitoredItemShim()
        {
        }

        public MonitoredItemShim([CanBeNull] MonitoredItem template)
            : base(template)
        {
        }

        public MonitoredItemShim([CanBeNull] MonitoredItem template, bool copyEventHandlers)
            : base(template, copyEventHandlers)
        {
        }

        [NotNull]
        private static FieldInfo AttributesModifiedFieldInfo
        {
            get
            {
                // GetField yields null when the base type has no such field, and in that case the
                // lookup is simply retried on the next access.
                if (_attributesModifiedFieldInfo == null)
                {
                    _attributesModifiedFieldInfo = typeof(MonitoredItem).GetField(
                        "m_attributesModified", BindingFlags.Instance | BindingFlags.NonPublic);
                }

                return _attributesModifiedFieldInfo;
            }
        }

        /// <summary>
        /// Pass-through to internal attributes-modified property of the base class.
        /// </summary>
        public bool AttributesModified
        {
            get { return base.AttributesModified; }
            // The setter is protected, so only this class and its subclasses can change the flag,
            // and it writes the base field directly.
            protected set { AttributesModifiedFieldInfo.SetValue(this, value); }
        }
    }
}
