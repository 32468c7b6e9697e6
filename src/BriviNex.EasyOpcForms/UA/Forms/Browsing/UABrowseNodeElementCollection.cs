namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

#if OLDER_COMTYPES // the 5.84 copy of this interface stands in 036 UA/Forms/Browsing/ComTypes
    #region Interface

    /// <exclude/>
    namespace ComTypes
    {
        #region _UABrowseNodeElementCollection Interface

        /// <exclude/>
        [CLSCompliant(false)]
        [ComVisible(true)]
        [Guid("94786462-4869-43aa-AA6C-FD4EBB1E9CBD")]
        public interface _UABrowseNodeElementCollection
        {
            #region Public Methods

            /// <exclude/>
            void Add([NotNull] object item);
            
            /// <exclude/>
            bool Contains([NotNull] object item);
            
            /// <exclude/>
            [NotNull]
            IEnumerator GetEnumerator();
            
            /// <exclude/>
            int IndexOf([NotNull] object item);
            
            /// <exclude/>
            void Insert(int index, [NotNull] object item);
            
            /// <exclude/>
            bool Remove([NotNull] object item);

            #endregion
        }

        #endregion
    }

    #endregion
#endif

    #region Main Class

    #region UABrowseNodeElementCollection Class

    /// <summary>
    /// A collection of UABrowseNodeElements.
    /// </summary>
    [Description("A collection of UABrowseNodeElements.")]
    [GeneratedTestCategory("OpcUA")]
    [Guid("DD59B9AD-785E-49E9-A0CB-CB0ECA2CEF90")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "Not relevant.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UABrowseNodeElements")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "May or may not make any sense.")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UABrowseNodeElementCollection))]
    [ComVisible(true)]
    [Designable]
    [Serializable]
    public class UABrowseNodeElementCollection : 
        Collection<UABrowseNodeElement>,
        ComTypes._UABrowseNodeElementCollection
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the UABrowseNodeElementCollection class.
        /// </summary>
        public UABrowseNodeElementCollection()
        {
        }

        /// <summary>
        /// Creates a new instance of the UABrowseNodeElementCollection class with given items.
        /// </summary>
        /// <param name="items"></param>
        public UABrowseNodeElementCollection([NotNull] IEnumerable<UABrowseNodeElement> items)
                : base(items.ToList())
        {
            // items is enumerated by ToList in the base call before this check runs, so a null
            // argument fails there first. The copy means the collection does not wrap the caller's
            // sequence.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion

        #region ComTypes._UABrowseNodeElementCollection Members

        void ComTypes._UABrowseNodeElementCollection.Add(object item)
        {
            // COM callers pass an untyped object. The cast throws InvalidCastException for any
            // other type, and a null passes through the cast unchanged.
            Add((UABrowseNodeElement) item);
        }

        bool ComTypes._UABrowseNodeElementCollection.Contains(object item)
        {
            // The cast throws for a foreign type instead of returning false.
            return Contains((UABrowseNodeElement) item);
        }

        IEnumerator ComTypes._UABrowseNodeElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            return null;
        }

        int ComTypes._UABrowseNodeElementCollection.IndexOf(object item)
        {
            // The same cast rule applies as for Add. A foreign type throws rather than yielding
            // -1.
            return IndexOf((UABrowseNodeElement) item);
        }

        void ComTypes._UABrowseNodeElementCollection.Insert(int index, object item)
        {
            // The index goes straight to Collection.Insert, which rejects values below zero or
            // above Count.
            Insert(index, (UABrowseNodeElement) item);
        }

        bool ComTypes._UABrowseNodeElementCollection.Remove(object item)
        {
            // Returns false when an element of the right type is absent, but throws for a foreign
            // type.
            return Remove((UABrowseNodeElement) item);
        }

        #endregion
    }

    #endregion

    #endregion
}
