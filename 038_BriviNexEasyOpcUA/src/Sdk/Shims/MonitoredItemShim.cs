/*
 * Derives from the OPC UA client MonitoredItem so that derived code can write its
 * AttributesModified flag. The getter reads the base property. The protected setter writes the
 * non-public base field m_attributesModified through a FieldInfo that is looked up by name on
 * first use and kept in one static field shared by all instances. The three constructors mirror
 * the base ones: they create an empty item or copy one from a template, optionally together with
 * the template's event handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Exposes additional <see cref="MonitoredItem"/> methods of the base class.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1009:OverrideVirtualClone", MessageId = "Opc.Ua.Client.MonitoredItem.Clone")]
    [SuppressMessage("BriviNex.Design", "CX1008:ReimplementICloneableClone")]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")] // No concerns.
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")] // Intended for deeper .NET Standard Library SDK customization.
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class MonitoredItemShim : MonitoredItem
    {
        /// <summary>
        /// Stores information about the private field "m_attributesModified" of the <see cref="MonitoredItem"/>
        /// class.
        /// </summary>
        [CanBeNull]
        private static FieldInfo _attributesModifiedFieldInfo;

        #region Constructors

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public MonitoredItemShim()
        {
        }

        /// <summary>
        /// Copies settings from template; the null annotation leaves the handling of a null
        /// template to the base constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public MonitoredItemShim([CanBeNull] MonitoredItem template)
            : base(template)
        {
        }

        /// <summary>
        /// Like the template constructor, with copyEventHandlers deciding whether the template's
        /// event handlers are carried over.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public MonitoredItemShim([CanBeNull] MonitoredItem template, bool copyEventHandlers)
            : base(template, copyEventHandlers)
        {
        }

        #endregion

        #region AttributesModifiedFieldInfo

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        private static FieldInfo AttributesModifiedFieldInfo
        {
            get
            {
                // The lookup runs on first access; concurrent first accesses may each run it and
                // store the same FieldInfo. If the field is not found, GetField returns null, the
                // static field stays null and the lookup repeats on the next access.
                if (_attributesModifiedFieldInfo == null)
                {
                    _attributesModifiedFieldInfo = typeof(MonitoredItem).GetField("m_attributesModified",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                }

                return _attributesModifiedFieldInfo;
            }
        }

        #endregion

        #region AttributesModified

        /// <summary>
        /// Exposes a settable <see cref="MonitoredItem"/> property named "AttributesModified".
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public new bool AttributesModified
        {
            get
            {
                // Reads through the base property; this wrapper keeps no state of its own.
                return base.AttributesModified;
            }
            protected set
            {
                // Writes the value into this instance's m_attributesModified field, declared on
                // MonitoredItem, by reflection.
                AttributesModifiedFieldInfo.SetValue(this, value);
            }
        }

        #endregion
    }
}
