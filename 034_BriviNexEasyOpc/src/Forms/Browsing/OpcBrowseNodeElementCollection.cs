#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.BaseLib.Annotations;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// A <see cref="Collection{T}"/> of <see cref="OpcBrowseNodeElement"/>s.
    /// Supports COM visibility, and others.
    /// </summary>
#if CODE_ANALYSIS
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId="CheckSpelling_OpcBrowseNodeElements")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
#endif
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcBrowseNodeElementCollection))]
    [ComVisible(true)]
    [Guid("8F0517E4-6B9C-4BE7-911D-D8607312B35E")]
    [BriviNex.BaseLib.Testing.Tester(
        @"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.40.251.1, " +
        "Culture=neutral, " +
        "PublicKeyToken=6faddca41dacb409")]
    [DesignableAttribute()]
    [Description("A collection of OpcBrowseNodeElements.")]
#if CODE_ANALYSIS
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
#endif
    [Serializable]
    public class OpcBrowseNodeElementCollection : Collection<OpcBrowseNodeElement>, _OpcBrowseNodeElementCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseNodeElementCollection"/> class.
        /// </summary>
        public OpcBrowseNodeElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseNodeElementCollection"/> class
        /// as a wrapper for the specified list.
        /// </summary>
        /// <param name="list">The list to wrap. </param>
        public OpcBrowseNodeElementCollection([NotNull] IList<OpcBrowseNodeElement> list)
            : base(list)
        {
            ContractUtils.RequiresNotNull(list, "list");
        }

        #region Explicit _OpcBrowseNodeElementCollection Interface Implementation

        void _OpcBrowseNodeElementCollection.Add(object item)
        {
            this.Add((OpcBrowseNodeElement)item);
        }

        bool _OpcBrowseNodeElementCollection.Contains(object item)
        {
            return this.Contains((OpcBrowseNodeElement)item);
        }

        [return: NotNull]
        IEnumerator _OpcBrowseNodeElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return GetEnumerator();
        }

        int _OpcBrowseNodeElementCollection.IndexOf(object item)
        {
            return this.IndexOf((OpcBrowseNodeElement)item);
        }

        void _OpcBrowseNodeElementCollection.Insert(int index, object item)
        {
            this.Insert(index, (OpcBrowseNodeElement)item);
        }

        bool _OpcBrowseNodeElementCollection.Remove(object item)
        {
            return this.Remove((OpcBrowseNodeElement)item);
        }

        #endregion
    }
}
