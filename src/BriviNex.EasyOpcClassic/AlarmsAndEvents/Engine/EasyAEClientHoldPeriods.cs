using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    /// <summary>Contains optimization parameters that reduce the load on the OPC server by
    /// keeping the connections open should they be soon needed again.</summary>
    ///
    /// <remarks>
    /// <para>
    /// The simple parameter default values should be OK for most applications.
    /// More sophisticated developers may use more aggressive settings in order to further reduce
    /// the load on the OPC server, by keeping the connection open even when it is not currently
    /// needed, anticipating that it may be soon needed again.
    /// </para>
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEClientHoldPeriods))]
    [ComVisible(true)]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("B0E4C376-C155-4431-94D1-C6E822E173AE")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientHoldPeriodsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEClientHoldPeriods))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class EasyAEClientHoldPeriods
        : Parameters, _EasyAEClientHoldPeriods, INotifyPropertyChanged
    {
        #region Constants  // Must be before Instance properties and fields

        /// <summary>
        /// The default value of the <see cref="ServerDetach"/> property.
        /// The value of the constant is 10000 ms.
        /// </summary>
        public const int DefaultServerDetach = 10000;

        #endregion

        #region Constructors and destructor

        /// <summary>Default constructor.</summary>

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]  // LINK from Parameters.DeepClone
        public EasyAEClientHoldPeriods()
        {
            // Nothing on purpose
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="holdPeriods">The object to copy from. Cannot be <c>null</c> (<c>Nothing</c>
        /// in Visual Basic).</param>

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]  // LINK from CopyTo
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]  // CopyTo is sealed
        public EasyAEClientHoldPeriods([NotNull] EasyAEClientHoldPeriods holdPeriods)
        {
            #region Parameter check
            // Fails with an argument error naming holdPeriods, rather than a
            // NullReferenceException from the CopyTo call below.
            ContractUtils.RequiresNotNull(holdPeriods, nameof(holdPeriods));
            #endregion

            // Copies the base-class state and then ServerDetach onto this new instance. The setter
            // may raise PropertyChanged, but nothing can be subscribed yet inside the constructor.
            holdPeriods.CopyTo(this);
        }

        /// <summary>Serialization constructor.</summary>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]  // Base is secure
        private EasyAEClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region Parameter check
            // The base serialization constructor has already run with info by this point. This
            // check only adds the parameter name to the failure.
            ContractUtils.RequiresNotNull(info, nameof(info));
            #endregion
        }

        #endregion

        /// <summary>== (equality) operator.</summary>
        /// <param name="clientHoldPeriods1">The 1st object to compare. Can be <c>null</c>
        /// (<c>Nothing</c> in Visual Basic).</param>
        /// <param name="clientHoldPeriods2">The 2nd object to compare. Can be <c>null</c>
        /// (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>True if both objects are the same; false otherwise.</returns>

        public static bool operator ==([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1,
            [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // This code is common for many ==() implementations
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
                return true;
            // The casts to object make these plain reference tests. Using == on the class type
            // here would call this operator again and recurse without end.
            if (((object)clientHoldPeriods1 == null) || ((object)clientHoldPeriods2 == null))
                return false;
            // Both operands are non-null and distinct at this point, so the result is value
            // equality, which compares ServerDetach only.
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }

        /// <summary>!= (inequality) operator.</summary>
        /// <param name="clientHoldPeriods1">The 1st object to compare. Can be <c>null</c>
        /// (<c>Nothing</c> in Visual Basic).</param>
        /// <param name="clientHoldPeriods2">The 2nd object to compare. Can be <c>null</c>
        /// (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>False if both objects are the same; true otherwise.</returns>

        public static bool operator !=([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1,
            [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // This code is common for many !=() implementations
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }

        /// <summary>An instance holding the default values of all parameters.</summary>

        [NotNull]
        public static EasyAEClientHoldPeriods Default
        {
            // Each access builds a fresh instance. Callers may change the returned object without
            // changing what later callers of Default receive.
            get
            {
                // Declares the non-null result for Code Contracts. The new instance below always
                // satisfies it.
                ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();
                EasyAEClientHoldPeriods _Result = default(EasyAEClientHoldPeriods);
                // The field initializer supplies the defaults, so ServerDetach starts at
                // DefaultServerDetach, which is 10000 ms.
                _Result = new EasyAEClientHoldPeriods();
                return _Result;
            }
        }

        #region Properties

        /// <summary>
        /// After a server object is detached, connection to the OPC server will be maintained
        /// at least for the time period specified here (in milliseconds).
        /// </summary>

        [DataMember]
        [DefaultValue(DefaultServerDetach)]
        [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int ServerDetach
        {
            get { return _serverDetach; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be zero or more.");
                // Setting the current value again returns early, so bound listeners never get a
                // PropertyChanged event for a no-op assignment.
                if (value == _serverDetach)
                    return;
                // The value is in milliseconds. The class invariant requires it to be zero or
                // more.
                _serverDetach = value;
                // nameof keeps the event's property name in step with the property if it is
                // renamed, so data bindings keep matching.
                OnPropertyChanged(nameof(ServerDetach));
            }
        }

        /// <summary>
        /// Field initializers run in every constructor before its body, so the copy and
        /// serialization paths also start from 10000 ms.
        /// </summary>
        private int _serverDetach = DefaultServerDetach;

        #endregion

        /// <summary>Invariant check of "contractual" data members.</summary>
        [ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // on _serverDetach
            Contract.Invariant(_serverDetach >= 0);
        }

        #region Helper methods

        /// <summary>
        /// Helper method to raise the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that was changed.</param>

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // Get a reference to the delegate
            var eventDelegate = PropertyChanged;
            // If there is no invocation list, the reference is null
            if (eventDelegate != null)
            {
                // The delegate is invoked through the local copy taken above. A handler removed on
                // another thread after the null test cannot then cause a NullReferenceException.
                // When propertyName is null, listeners treat it as all properties changed.
                eventDelegate(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    #endregion
}
