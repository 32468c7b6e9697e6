/*
 * Describes one simulated computer as three collections exposed to the designer: OPC-A&E
 * components and OPC-DA components, each keyed by Guid, and a collection of server elements.
 * Construct creates all three, and the contract invariant then requires each to stay non-null.
 * Because the setters are private, outside code can change only the contents of the collections,
 * not replace them. For each collection, a Reset method clears it in place and a ShouldSerialize
 * method reports whether it holds anything. An empty collection therefore counts as the default
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// A simulated computer.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [InheritTesters(false)]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public class Computer : Widget
    {
        //==================================================================================================
        // implementation part

        #region Class invariant

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // All three collections must exist for the whole life of the object, because the Reset
            // and ShouldSerialize methods dereference them without null checks.
            Contract.Invariant(this.AEComponentDictionary != null);
            Contract.Invariant(this.DAComponentDictionary != null);
            Contract.Invariant(this.ServerElements != null);
        }

        #endregion

        #region Instantiation

        /// <summary>
        /// This is the only place in this class that assigns the three properties, since their
        /// setters are private. It must run before any Reset, ShouldSerialize or invariant check.
        /// </summary>
        void Construct()
        {
            this.AEComponentDictionary = new Dictionary<Guid, AEComponent>();
            this.DAComponentDictionary = new Dictionary<Guid, DAComponent>();
            this.ServerElements = new ServerElementCollection();
            // These asserts restate the invariant right after assignment, so a static checker can
            // see it holds once construction is done.
            Contract.Assert(this.AEComponentDictionary != null);
            Contract.Assert(this.DAComponentDictionary != null);
            Contract.Assert(this.ServerElements != null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Content visibility makes the designer serializer write the entries of the existing
        /// dictionary instead of assigning a new one. That matches the private setter.
        /// </summary>
        [Description("The OPC-A&amp;E components available on this computer.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<Guid, AEComponent> AEComponentDictionary { get; private set; }

        [Description("The OPC-DA components available on this computer.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<Guid, DAComponent> DAComponentDictionary { get; private set; }

        /// <summary>
        /// The setter is private, so Reset can only empty this collection in place; a fresh
        /// instance is never assigned.
        /// </summary>
        [Description("Information about the OPC servers exposed by this computer.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public ServerElementCollection ServerElements { get; private set; }

        #endregion

        #region Reset and ShouldSerialize methods

        /// <summary>
        /// This follows the component-model Reset&lt;Property&gt; pattern. Clearing rather than
        /// replacing the collection keeps the non-null invariant intact.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetServerElements()
        {
            this.ServerElements.Clear();
        }

        protected bool ShouldSerializeServerElements()
        {
            // For example, a collection with two elements gives true; after ResetServerElements
            // its count is 0, so this gives false.
            return this.ServerElements.Count != 0;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetAEComponentDictionary()
        {
            // Any references to this dictionary held elsewhere see it become empty, because the
            // same instance is kept.
            this.AEComponentDictionary.Clear();
        }

        protected bool ShouldSerializeAEComponentDictionary()
        {
            // An empty dictionary counts as the default value, so nothing is written for it.
            return this.AEComponentDictionary.Count != 0;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetDAComponentDictionary()
        {
            // This empties the DA components in place and leaves the instance, and the invariant,
            // unchanged.
            this.DAComponentDictionary.Clear();
        }

        protected bool ShouldSerializeDAComponentDictionary()
        {
            // This returns true only when at least one DA component is present.
            return this.DAComponentDictionary.Count != 0;
        }

        #endregion
    }
}
