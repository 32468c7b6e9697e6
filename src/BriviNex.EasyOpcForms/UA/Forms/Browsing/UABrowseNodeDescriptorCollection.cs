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
        #region _UABrowseNodeDescriptorCollection Interface

        /// <exclude/>
        [CLSCompliant(false)]
        [ComVisible(true)]
        [Guid("45DDB7BE-8CBA-4ca1-A593-D65EAA9AC979")]
        public interface _UABrowseNodeDescriptorCollection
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

    #region UABrowseNodeDescriptorCollection Class

    /// <summary>
    /// A collection of UABrowseNodeDescriptors.
    /// </summary>
    [Description("A collection of UABrowseNodeDescriptors.")]
    [GeneratedTestCategory("OpcUA")]
    [Guid("085292E1-55BC-46BB-9C56-0FCB914533D9")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "Not relevant.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UABrowseNodeDescriptors")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "May or may not make any sense.")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UABrowseNodeDescriptorCollection))]
    [ComVisible(true)]
    [Designable]
    [Serializable]
    public class UABrowseNodeDescriptorCollection : 
        ObservableCollection<UABrowseNodeDescriptor>,
        ComTypes._UABrowseNodeDescriptorCollection
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the UABrowseNodeDescriptorCollection class.
        /// </summary>
        public UABrowseNodeDescriptorCollection()
        {
        }

        /// <summary>
        /// Creates a new instance of the UABrowseNodeDescriptorCollection class with given items.
        /// </summary>
        /// <param name="items"></param>
        public UABrowseNodeDescriptorCollection([NotNull] IEnumerable<UABrowseNodeDescriptor> items)
                : base(items)
        {
            // Runs after the base constructor has already enumerated items, so a null argument
            // fails in the base call before this check is reached.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion

        #region ComTypes._UABrowseNodeDescriptorCollection Members

        void ComTypes._UABrowseNodeDescriptorCollection.Add(object item)
        {
            // COM callers pass an untyped object. The cast throws InvalidCastException for any
            // other type, and a null passes through the cast unchanged.
            Add((UABrowseNodeDescriptor) item);
        }

        bool ComTypes._UABrowseNodeDescriptorCollection.Contains(object item)
        {
            // The cast throws for a foreign type instead of returning false.
            return Contains((UABrowseNodeDescriptor) item);
        }

        IEnumerator ComTypes._UABrowseNodeDescriptorCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            return null;
        }

        int ComTypes._UABrowseNodeDescriptorCollection.IndexOf(object item)
        {
            // The same cast rule applies as for Add. A foreign type throws rather than yielding
            // -1.
            return IndexOf((UABrowseNodeDescriptor) item);
        }

        void ComTypes._UABrowseNodeDescriptorCollection.Insert(int index, object item)
        {
            // The index goes straight to the base Insert, which rejects values below zero or above
            // Count. Being an ObservableCollection, it raises change notifications just as the
            // typed Insert does.
            Insert(index, (UABrowseNodeDescriptor) item);
        }

        bool ComTypes._UABrowseNodeDescriptorCollection.Remove(object item)
        {
            // Returns false when a descriptor of the right type is absent, but throws for a
            // foreign type.
            return Remove((UABrowseNodeDescriptor) item);
        }

        #endregion
    }

    #endregion

    #endregion
}
