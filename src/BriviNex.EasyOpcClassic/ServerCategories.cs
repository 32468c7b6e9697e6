/*
 * Models which OPC specifications a server claims to support as five independent boolean flags:
 * Data Access 1.0, 2.0 and 3.0, Alarms and Events 1.0, and XML Data Access 1.0. An instance can be
 * built from a list of component category GUIDs, copied from another instance, restored by .NET
 * serialization, or taken from a static preset. Each preset builds a new instance on every access,
 * so callers may change the one they get. Equality, hashing, Clone, IntersectWith and UnionWith
 * all work flag by flag over the same five properties, and Families and ToString derive summaries
 * from them. A new flag has to be added to every one of these members, including both
 * serialization paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.ComTypes;

namespace BriviNex.EasyOpc
{
    /// <summary>
    ///     Contains information about which specifications the OPC server claims to support.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof (_ServerCategories))]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Contains information about which specifications the OPC server claims to support.")]
    [Guid("19B240C8-9F3A-43EF-97ED-EBCFD8A0A583")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [InstancesAttribute(typeof (ServerCategories))]
    [InstancesAttribute("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [DisplayName("OPC Server Categories")]
    [Serializable]
    public sealed partial class ServerCategories : Info, _ServerCategories
    {
        #region Private Constants

        // Category GUIDs checked by the GUID-list constructor. Each one maps to exactly one flag,
        // and a GUID outside these five sets nothing.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Guid CATID_OPCAEServer10 = new("58E13251-AC87-11D1-84D5-00608CB8A7E9");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Guid CATID_OPCDAServer10 = new("63D5F430-CFE4-11d1-B2C8-0060083BA1FB");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Guid CATID_OPCDAServer20 = new("63D5F432-CFE4-11d1-B2C8-0060083BA1FB");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Guid CATID_OPCDAServer30 = new("CC603642-66D7-48f1-B69A-B625E73652D7");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Guid CATID_XMLDAServer10 = new("3098EDA4-A006-48b2-A27F-247453959408");

        #endregion

        #region Construction

        /// <summary>
        ///     Default constructor. Initializes a new instance of the <see cref="ServerCategories" /> class to the default
        ///     state.
        /// </summary>
        public ServerCategories()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ServerCategories" /> class from the given component category GUIDs.
        /// </summary>
        /// <exception cref="ArgumentNullException">The <paramref name="categories" /> is a null reference.</exception>
        public ServerCategories([NotNull] IEnumerable<Guid> categories)
        {
            // A null sequence is rejected before any enumeration. An empty sequence leaves all
            // five flags false.
            Always.RequiresNotNull(categories, nameof(categories));
            // Materialises the sequence once, so it is enumerated a single time even though five
            // Contains checks follow. Duplicate GUIDs are harmless.
            var c = categories.ToList();

            // Each check can only set a flag to true, never clear one, so the order of the GUIDs
            // does not matter. For example, a list holding the DA 2.0 and A&E 1.0 GUIDs yields
            // OpcDataAccess20 and OpcAlarmsAndEvents10 true and the other three false.
            if (c.Contains(CATID_OPCDAServer10)) OpcDataAccess10 = true;

            if (c.Contains(CATID_OPCDAServer20)) OpcDataAccess20 = true;

            if (c.Contains(CATID_OPCDAServer30)) OpcDataAccess30 = true;

            if (c.Contains(CATID_OPCAEServer10)) OpcAlarmsAndEvents10 = true;

            if (c.Contains(CATID_XMLDAServer10)) OpcXmlDataAccess10 = true;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ServerCategories" /> class to a copy of the given instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">The <paramref name="serverCategories" /> is a null reference.</exception>
        public ServerCategories([NotNull] ServerCategories serverCategories)
        {
            // Copies the five flags one by one. DeepClone, and therefore Clone, depends on this
            // constructor, so any new flag must be copied here too.
            Always.RequiresNotNull(serverCategories, nameof(serverCategories));
            OpcDataAccess10 = serverCategories.OpcDataAccess10;
            OpcDataAccess20 = serverCategories.OpcDataAccess20;
            OpcDataAccess30 = serverCategories.OpcDataAccess30;
            OpcXmlDataAccess10 = serverCategories.OpcXmlDataAccess10;
            OpcAlarmsAndEvents10 = serverCategories.OpcAlarmsAndEvents10;
        }

        /// <summary>
        ///     A constructor for supporting .NET serialization.
        /// </summary>
        [UsedImplicitly]
        private ServerCategories([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads back the keys written by GetObjectData, which must match them exactly.
            // GetBoolean throws if a key is absent from the serialized data.
            OpcAlarmsAndEvents10 = info.GetBoolean("OpcAlarmsAndEvents10");

            OpcDataAccess10 = info.GetBoolean("OpcDataAccess10");

            OpcDataAccess20 = info.GetBoolean("OpcDataAccess20");

            OpcDataAccess30 = info.GetBoolean("OpcDataAccess30");

            OpcXmlDataAccess10 = info.GetBoolean("OpcXmlDataAccess10");
        }

        #endregion

        #region Static Properties

        /// <inheritdoc cref="_ServerCategories.All" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories All =>
            new() { OpcAlarmsAndEvents10 = true, OpcDataAccess10 = true, OpcDataAccess20 = true, OpcDataAccess30 = true, OpcXmlDataAccess10 = true };

        /// <inheritdoc cref="_ServerCategories.None" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories None => new();
        /// <inheritdoc cref="_ServerCategories.OpcAlarmsAndEvents" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories OpcAlarmsAndEvents => new() { OpcAlarmsAndEvents10 = true };



        /// <inheritdoc cref="_ServerCategories.OpcDataAccess" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories OpcDataAccess => new() { OpcDataAccess10 = true, OpcDataAccess20 = true, OpcDataAccess30 = true };
        /// <inheritdoc cref="_ServerCategories.OpcDataAccessAndXmlDataAccess" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories OpcDataAccessAndXmlDataAccess => new() { OpcDataAccess10 = true, OpcDataAccess20 = true, OpcDataAccess30 = true, OpcXmlDataAccess10 = true };


        /// <inheritdoc cref="_ServerCategories.OpcXmlDataAccess" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories OpcXmlDataAccess => new() { OpcXmlDataAccess10 = true };

        #endregion

        #region Operators

        /// <summary>
        ///     Determines whether the two given objects are equal or both references are null.
        /// </summary>
        /// <param name="left">A <see cref="ServerCategories" /> instance.</param>
        /// <param name="right">A <see cref="ServerCategories" /> instance.</param>
        /// <returns>
        ///     True if the objects are equal, or if both left and right are null references, false in all other cases.
        /// </returns>
        public static bool operator ==([CanBeNull] ServerCategories left, [CanBeNull] ServerCategories right)
        {
            // Covers both the case of one instance compared with itself and the case of two null
            // operands.
            if (ReferenceEquals(left, right)) return true;

            // Exactly one side can be null at this point, because both being null was caught
            // above.
            if (left is null || right is null) return false;

            // Delegates to the overridden Equals, which compares the five flags.
            return left.Equals(right);
        }

        /// <summary>
        ///     Determines whether the two given objects are not equal and not both references are null.
        /// </summary>
        /// <param name="left">A <see cref="ServerCategories" /> instance.</param>
        /// <param name="right">A <see cref="ServerCategories" /> instance.</param>
        /// <returns>
        ///     True if the objects are not equal, but not if both left and right are null references, false in all other
        ///     cases.
        /// </returns>
        public static bool operator !=([CanBeNull] ServerCategories left, [CanBeNull] ServerCategories right)
        {
            // Defined through == so the two operators can never disagree, null operands included.
            return !(left == right);
        }

        #endregion

        #region Public Methods (and those affecting the public view)

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base class writes its own data into it.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // These key names must match the ones read in the serialization constructor.
            info.AddValue("OpcAlarmsAndEvents10", OpcAlarmsAndEvents10);
            info.AddValue("OpcDataAccess10", OpcDataAccess10);
            info.AddValue("OpcDataAccess20", OpcDataAccess20);
            info.AddValue("OpcDataAccess30", OpcDataAccess30);
            info.AddValue("OpcXmlDataAccess10", OpcXmlDataAccess10);
        }

        #endregion

        #region Public Properties

        /// <inheritdoc cref="_ServerCategories.Families" />
        [XmlIgnore]
        [DefaultValue(ServerFamilies.None)]
        [Description("The server families that correspond to server categories represented by this object.")]
        [DisplayName("Families")]
        public ServerFamilies Families
        {
            get
            {
                // Starts from None, so an instance with no flags set reports None.
                var result = ServerFamilies.None;

                // XML Data Access counts toward the Data Access family. For example, with only
                // OpcXmlDataAccess10 true the result is OpcDataAccess.
                if (OpcDataAccess10 || OpcDataAccess20 || OpcDataAccess30 || OpcXmlDataAccess10)
                    result |= ServerFamilies.OpcDataAccess;

                // Family values combine bitwise, so DA 3.0 together with A&E 1.0 yields
                // OpcDataAccess | OpcAlarmsAndEvents.
                if (OpcAlarmsAndEvents10) result |= ServerFamilies.OpcAlarmsAndEvents;

                return result;
            }
        }

        /// <inheritdoc cref="_ServerCategories.OpcAlarmsAndEvents10" />
        [DefaultValue(false)]
        [Description("Gets or sets information about OPC server's support of OPC Alarms and Events 1.0 specification.")]
        [DisplayName("OPC Alarms and Events 1.0")]
        [PropertyBehavior(true)]
        public bool OpcAlarmsAndEvents10 { get; set; }

        /// <inheritdoc cref="_ServerCategories.OpcDataAccess10" />
        [DefaultValue(false)]
        [Description("Gets information about OPC server's support of OPC Data Access 1.0 specification.")]
        [DisplayName("OPC Data Access 1.0")]
        [PropertyBehavior(true)]
        public bool OpcDataAccess10 { get; set; }

        /// <inheritdoc cref="_ServerCategories.OpcDataAccess20" />
        [DefaultValue(false)]
        [Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
        [DisplayName("OPC Data Access 2.0")]
        [PropertyBehavior(true)]
        public bool OpcDataAccess20 { get; set; }

        /// <inheritdoc cref="_ServerCategories.OpcDataAccess30" />
        [DefaultValue(false)]
        [Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
        [DisplayName("OPC Data Access 3.0")]
        [PropertyBehavior(true)]
        public bool OpcDataAccess30 { get; set; }


        /// <inheritdoc cref="_ServerCategories.OpcXmlDataAccess10" />
        [DefaultValue(false)]
        [Description("Gets information about OPC server's support of OPC XML Data Access 1.0 specification.")]
        [PropertyBehavior(true)]
        [DisplayName("OPC XML Data Access 1.0")]
        public bool OpcXmlDataAccess10 { get; set; }

        #endregion

        #region Extensibility (Overriding) Methods

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            // Any object that is not a ServerCategories, null included, makes the cast yield null
            // and so compares unequal.
            var serverCategories = obj as ServerCategories;

            if (serverCategories is null)
                return false;

            // Calls the private typed overload, which compares the flags one by one.
            return Equals(serverCategories);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Each flag sets its own bit (0, 7, 9, 11 and 17), so equal flag sets always give
            // equal hashes and different sets give different hashes. For example, A&E 1.0 plus DA
            // 2.0 gives 1 | 512 = 513.
            return ((OpcAlarmsAndEvents10
                         ? 1 << 0
                         : 0)
                    | (OpcDataAccess10
                           ? 1 << 7
                           : 0)
                    | (OpcDataAccess20
                           ? 1 << 9
                           : 0)
                    | (OpcDataAccess30
                           ? 1 << 11
                           : 0)
                    | (OpcXmlDataAccess10
                           ? 1 << 17
                           : 0)
                    | 0);
        }

        /// <inheritdoc />
        [NotNull]
        public override string ToString()
        {
            // Labels are collected in a fixed order (DA 1.0, DA 2.0, DA 3.0, A&E 1.0, XML-DA 1.0),
            // whatever order the flags were set in.
            var stringList = new List<string>();

            if (OpcDataAccess10) stringList.Add("DA 1.0");
            if (OpcDataAccess20) stringList.Add("DA 2.0");
            if (OpcDataAccess30) stringList.Add("DA 3.0");
            if (OpcAlarmsAndEvents10) stringList.Add("A&E 1.0");

            if (OpcXmlDataAccess10) stringList.Add("XML-DA 1.0");

            // Labels are joined with a comma and a space. For example, DA 1.0 with XML-DA 1.0
            // gives "DA 1.0, XML-DA 1.0", and an instance with no flags gives an empty result.
            return string.Join(", ", stringList);
        }

        #endregion

        #region IClonable Members

        /// <inheritdoc />
        public override object Clone()
        {
            // Returns a separate instance built by the copy constructor, so changing a flag on the
            // clone leaves the source unchanged.
            return DeepClone();
        }

        #endregion

        #region _ServerCategories Members (explicit interface implementation)

        // Gives clients of the _ServerCategories interface the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerCategories.DisplayString => ToString();

        // Implemented explicitly so the interface can expose the runtime type; it simply delegates
        // to the inherited GetType.
        Type _ServerCategories.GetType()
        {
            return GetType();
        }

        #endregion

        #region Private Properties

        // The namespace used for every flag element by both XML methods, worked out from this
        // object each time it is read.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Internal Members (or members affecting mostly those); implementing internal Interfaces

        /// <summary>
        ///     Intersects with other object; that is, modifies this object to contain only server categories that are present both in
        ///     this and in the other object.
        /// </summary>
        /// <param name="other">The other object to intersect with.</param>
        internal void IntersectWith([NotNull] ServerCategories other)
        {
            // Logical AND for each flag, so a flag stays true only when both objects have it. For
            // example, {DA 2.0, DA 3.0} intersected with {DA 3.0} leaves only DA 3.0. other must
            // not be null.
            OpcAlarmsAndEvents10 = OpcAlarmsAndEvents10 && other.OpcAlarmsAndEvents10;
            OpcDataAccess10 = OpcDataAccess10 && other.OpcDataAccess10;
            OpcDataAccess20 = OpcDataAccess20 && other.OpcDataAccess20;
            OpcDataAccess30 = OpcDataAccess30 && other.OpcDataAccess30;
            OpcXmlDataAccess10 = OpcXmlDataAccess10 && other.OpcXmlDataAccess10;
        }

        /// <summary>
        ///     Combines with other object; that is, modifies this object to contain all server categories of this and of the other
        ///     object.
        /// </summary>
        /// <param name="other">The other object to combine with.</param>
        internal void UnionWith([NotNull] ServerCategories other)
        {
            // Logical OR for each flag, so a flag set in either object ends up set. Flags are
            // never cleared here.
            OpcAlarmsAndEvents10 = OpcAlarmsAndEvents10 || other.OpcAlarmsAndEvents10;
            OpcDataAccess10 = OpcDataAccess10 || other.OpcDataAccess10;
            OpcDataAccess20 = OpcDataAccess20 || other.OpcDataAccess20;
            OpcDataAccess30 = OpcDataAccess30 || other.OpcDataAccess30;
            OpcXmlDataAccess10 = OpcXmlDataAccess10 || other.OpcXmlDataAccess10;
        }

        #endregion

        #region Private Methods

        [NotNull]
        private ServerCategories DeepClone()
        {
            // Reuses the copy constructor, so the list of copied flags is kept in one place.
            return new ServerCategories(this);
        }

        // Compares only the five flags. GetHashCode is built from the same five flags, which keeps
        // hashing consistent with equality.
        private bool Equals([NotNull] ServerCategories other)
        {
            return other.OpcAlarmsAndEvents10 == OpcAlarmsAndEvents10
                   && other.OpcDataAccess10 == OpcDataAccess10
                   && other.OpcDataAccess20 == OpcDataAccess20
                   && other.OpcDataAccess30 == OpcDataAccess30
                   && other.OpcXmlDataAccess10 == OpcXmlDataAccess10;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
