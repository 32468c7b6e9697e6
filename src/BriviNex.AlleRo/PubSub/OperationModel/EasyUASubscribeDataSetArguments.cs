using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using System.Diagnostics;
using System.Xml.Serialization;
using BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	#region Partial view: Overview

	/// <summary>
	/// Holds all arguments needed to subscribe to a dataset in OPC UA PubSub, possibly including a callback method.
	/// </summary>
	/// <remarks>
	/// The handle returned from the call of one of the <c>Subscribe</c> method overload
	/// can be used to unsubscribe from updates later.
    /// </remarks>
	#endregion
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(_EasyUASubscribeDataSetArguments))]
    [ComVisible(true)]
    [DesignableAttribute]
    [Guid("0DF356DA-30CF-48D1-AE01-9626CDBE4155")]
    [DisplayName("AlleRo Subscribe Data Set Arguments")]
    [Description("Holds all arguments needed to subscribe to a dataset in OPC UA PubSub, possibly including a callback method.")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed partial class EasyUASubscribeDataSetArguments : UASubscribeDataSetArguments
        #region Partial view: Interfaces
        , _EasyUASubscribeDataSetArguments
        #endregion
    {
		#region Constructors and destructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public EasyUASubscribeDataSetArguments()
		{
        }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="easyUASubscribeDataSetArguments">An instance of the EasyUASubscribeDataSetArguments class
		/// to be used as a source of values.</param>
		public EasyUASubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments easyUASubscribeDataSetArguments)
			: base(Always.PassThroughNonNull(easyUASubscribeDataSetArguments, "easyUASubscribeDataSetArguments"))
		{
			// reference
			Callback = easyUASubscribeDataSetArguments.Callback;
		}

		#endregion

		#region Service components
		
		/// <summary>
		/// A static instance that holds default property values.
		/// </summary>
		/// <remarks>
		/// This is useful e.g. when enumerating properties and obtaining their default values.
		/// </remarks>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUASubscribeDataSetArguments Default
        {
			// Each read builds a new instance, so callers can change the result without changing
			// the defaults seen by others.
			get
			{
                // Uses the parameterless constructor, so Callback is null and the rest comes from
                // the base class defaults.
                return new EasyUASubscribeDataSetArguments();
            }
        }
		#endregion

		#region Public methods
		#region " Equals and GetHashCode "

		/// <summary>
		/// Determines whether two specified instances are semantically equal.
		/// </summary>
		/// <param name="left">The left-hand operand.</param>
		/// <param name="right">The right-hand operand.</param>
		public static bool operator ==(EasyUASubscribeDataSetArguments? left, EasyUASubscribeDataSetArguments? right)
		{
			// Null-aware: two nulls are equal, and a null against an instance is unequal.
			return Equals(left, right);
		}

        /// <summary>
		/// Determines whether two specified instances are semantically different.
		/// </summary>
		/// <param name="left">The left-hand operand.</param>
		/// <param name="right">The right-hand operand.</param>
		public static bool operator !=(EasyUASubscribeDataSetArguments? left, EasyUASubscribeDataSetArguments? right)
		{
			// Always the exact opposite of ==.
			return !Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object">Object</see> is equal to the current
		/// EasyUASubscribeDataSetArguments.
		/// </summary>
		/// <param name="obj">The <see cref="object">Object</see> to compare with the current instance.</param>
		/// <returns><b>true</b> if the specified Object is equal to the current
		/// EasyUASubscribeDataSetArguments; otherwise, <b>false</b>.</returns>
		public override bool Equals(object? obj)
		{
			// Null is never equal to an instance.
			if (ReferenceEquals(null, obj))
				return false;
			// Same reference means equal, so the member comparison is skipped.
			if (ReferenceEquals(this, obj))
				return true;
			// A type pattern is enough here because the class is sealed, so no subclass can match
			// it.
			if (!(obj is EasyUASubscribeDataSetArguments otherObject))
				return false;
			// Compares the base members and then the callback delegate.
			return Equals(otherObject);
		}

		/// <summary>
		/// Returns the hash code of this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// The callback is left out of the hash, but equal objects still hash equally because
			// Equals also checks the base members.
			unchecked
			{
				// Uses only the base hash, so objects that differ only in their callback fall into
				// the same hash bucket.
				return base.GetHashCode();
			}
		}

		#endregion

		#region " ICloneable implementation "

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
        public override object Clone()
		{
			// Gives a new instance made by the copy constructor. The callback delegate is shared
			// with the source, not duplicated.
			return DeepClone();
		}

		#endregion
		#endregion

		#region Public properties
        /// <summary>
        /// A callback method to be invoked for each dataset message received.
        /// </summary>
        /// <remarks>
        /// The callback method will be invoked in a thread where the OPC communication
        /// subsystem will receive the change notification from the server.
        /// </remarks>
		[Description("A callback method to be invoked for each dataset message received.")]
		[DefaultValue(null)]
		[DisplayName("Callback")]
		[PropertyBehavior(isRequired: true)]
		[ValidValue(null)]
		[XmlIgnore]
		[CanBeNull]
		public EasyUADataSetMessageEventHandler? Callback { get; set; }
		
		#endregion

		#region Partial view: Interface implementations

		/// <summary>
		/// The textual representation of the instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _EasyUASubscribeDataSetArguments.DisplayString
		{
			// Gives COM clients the ToString text.
			get
			{
				// Returns ToString, which COM clients cannot call directly.
				return ToString();
			}
		}

		/// <summary>
		/// Gets the type of the instance.
		/// </summary>
		Type _EasyUASubscribeDataSetArguments.GetType()
		{
			// Returns the real runtime type to COM callers.
			return base.GetType();
		}
		#endregion
	}
}
