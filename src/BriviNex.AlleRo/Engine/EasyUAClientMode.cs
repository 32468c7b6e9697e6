/*
 * Models a client mode that has no fields of its own: stored state, serialization and copying are
 * all handled by the base parameters class. This class adds value equality, COM access and cloning
 * on top of that base. Default and Clone each return a newly built instance, Clone through the
 * copy constructor, so neither hands out an existing object. ToString yields an empty string, and
 * the COM DisplayString returns that same text.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Specifies common parameters that influence the OPC-UA client mode of operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAClientMode))]
    [ComVisible(true)]
    [Designable]
    [GuidAttribute("CD5BB489-4E9A-49D9-9F07-8AA0385E93D0")]
    [DisplayName("AlleRo Client Mode")]
    [Description("Specifies common parameters that influence the OPC-UA client mode of operation.")]
    [Instances(typeof(EasyUAClientMode))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientModeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TestOption("UnequalTest", false)]
    public sealed class EasyUAClientMode : Parameters, ComTypes._EasyUAClientMode
    {
        #region Private Constructors

        /// <summary>
        /// The info is checked for null before it is passed on, and the base constructor reads all
        /// stored state; nothing is read here.
        /// </summary>
        private EasyUAClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region Public Operators
        /// <summary>
        /// Both operators go through static object.Equals, so nulls are handled first and then
        /// value equality is used.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right) =>
            Equals(left, right);


        public static bool operator !=([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right) =>
            !Equals(left, right);
        #endregion

        #region Public Static Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyUAClientMode Default
        {
            // Each read builds a new instance; DefaultMode in the instance parameters class
            // forwards here.
            get => new EasyUAClientMode();
        }
        #endregion

        #region Public Constructors

        public EasyUAClientMode()
        {
        }


        /// <summary>
        /// The source is checked for null before the base constructor copies its state.
        /// </summary>
        public EasyUAClientMode([NotNull] EasyUAClientMode clientMode)
            : base(Always.PassThroughNonNull(clientMode, nameof(clientMode)))
        {
        }
        #endregion

        #region Public Methods
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type test rejects objects of any other type before the cast below.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyUAClientMode)obj);
        }


        /// <summary>
        /// With no fields of its own, equality is decided by the base class state; if fields are
        /// added, they must be compared here and hashed in GetHashCode.
        /// </summary>
        public bool Equals([CanBeNull] EasyUAClientMode other)
        {
            if (ReferenceEquals(other, null))
                return false;
            return base.Equals(other);
        }


        /// <summary>
        /// A constant hash agrees with the Equals above, whatever the base class state.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return 0;
            }
        }


        [NotNull]
        public override string ToString()
        {
            // The result is always empty, so the COM DisplayString for a mode is empty as well.
            return "";
        }


        public override object Clone() => DeepClone();
        #endregion

        #region Private Methods
        #region Explicit "_EasyUAClientMode" Implementations
        #region "_EasyUAClientMode" Properties
        #region "_EasyUAClientMode.DisplayString" Property Implementation
        /// <summary>Implementation of <see cref="BaseLib.ComTypes._Parameters.DisplayString"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAClientMode.DisplayString => ToString();
        #endregion

        #region "_EasyUAClientMode.StandardName" Property Implementation
        /// <summary>Implementation of <see cref="BaseLib.ComTypes._Parameters.StandardName"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), IgnoreDataMember]
        string ComTypes._EasyUAClientMode.StandardName
        {
            get => ((BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// The copy constructor copies the base state into a separate object, so the clone can
        /// change without touching its source.
        /// </summary>
        [NotNull]
        private EasyUAClientMode DeepClone() => new EasyUAClientMode(this);


        Type ComTypes._EasyUAClientMode.GetType() => GetType();
        #endregion
    }
}
