using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.Simulated;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// An OPC client widget holding information about the OPC components and servers on a computer.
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
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public partial class Computer : Widget
    {
        /// <summary>
        /// These three collections must never be null after any public member runs; the Reset
        /// methods below clear them in place to keep that true.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(AEComponentDictionary != null);
            Contract.Invariant(DAComponentDictionary != null);
            Contract.Invariant(ServerElements != null);
        }

        #region Construction

        /// <summary>
        /// <see cref="Widget"/> constructor.
        /// </summary>
        public Computer()
        {
            // Construct is expected to create all three collections; without that the invariant
            // would fail right after construction.
            Construct();
        }

        /// <summary>
        /// <see cref="Widget"/> constructor.
        /// </summary>
        /// <param name="container">
        /// <para>The <see cref="IContainer"/> to which the widget should be added.</para>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public Computer([NotNull] IContainer container)
        {
            // A null container is rejected before anything else happens in this constructor.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Information about the OPC A&amp;E components available on this computer.
        /// </summary>
        [Description("The OPC-A&amp;E components available on this computer.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<Guid, AEComponent> AEComponentDictionary { get; private set; }

        /// <summary>
        /// Information about the OPC DA components available on this computer.
        /// </summary>
        [Description("The OPC-DA components available on this computer.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<Guid, DAComponent> DAComponentDictionary { get; private set; }

        /// <summary>
        /// Information about the OPC servers exposed by this computer.
        /// </summary>
        [Description("Information about the OPC servers exposed by this computer.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public ServerElementCollection ServerElements { get; private set; }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Resets the value of the <see cref="ServerElements"/> property to its default value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetServerElements()
        {
            // The collection is cleared in place because its setter is private; replacing it would
            // also break the non-null invariant.
            ServerElements.Clear();
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="ServerElements" /> property.
        /// </summary>
        /// <returns>
        /// True if the value of the <see cref="ServerElements" /> property should be serialized; otherwise, False.
        /// </returns>
        protected bool ShouldSerializeServerElements()
        {
            // Empty means default, so an empty collection is not serialized. This pairs with
            // ResetServerElements.
            return ServerElements.Count != 0;
        }

        /// <summary>
        /// Resets the value of the <see cref="AEComponentDictionary"/> property to its default value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetAEComponentDictionary()
        {
            // The dictionary is cleared in place, which keeps the instance non-null as the
            // invariant requires.
            AEComponentDictionary.Clear();
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="AEComponentDictionary" /> property.
        /// </summary>
        /// <returns>
        /// True if the value of the <see cref="AEComponentDictionary" /> property should be serialized; otherwise, False.
        /// </returns>
        protected bool ShouldSerializeAEComponentDictionary()
        {
            // The dictionary is serialized only when it holds entries; an empty one equals the
            // state after reset.
            return AEComponentDictionary.Count != 0;
        }

        /// <summary>
        /// Resets the value of the <see cref="DAComponentDictionary"/> property to its default value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        protected void ResetDAComponentDictionary()
        {
            // The dictionary is cleared in place, which keeps the instance non-null as the
            // invariant requires.
            DAComponentDictionary.Clear();
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="DAComponentDictionary" /> property.
        /// </summary>
        /// <returns>
        /// True if the value of the <see cref="DAComponentDictionary" /> property should be serialized; otherwise, False.
        /// </returns>
        protected bool ShouldSerializeDAComponentDictionary()
        {
            // The dictionary is serialized only when it holds entries; an empty one equals the
            // state after reset.
            return DAComponentDictionary.Count != 0;
        }
        #endregion
    }
}
