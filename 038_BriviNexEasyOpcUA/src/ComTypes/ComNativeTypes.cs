using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

using CodeAnalysis = System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UAAttributeData

	/// <summary>
	/// A class that stores the value of an attribute, together with status code and timestamps.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[Description("A class that stores the value of an attribute, together with status code and timestamps.")]
	[ContractClass(typeof(_UAAttributeDataContract))]
	[Guid("BD5F0FD1-2C0A-4735-9A4C-3321ED35C123")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _UAAttributeData
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			// DispId(0) makes DisplayString the default member of the dual interface, so
			// late-bound COM callers that read the object without naming a member get this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		object Clone();

		/// <summary>
		/// Determines whether the status code is bad.
		/// </summary>
		bool HasBadStatus
		{
			[Description("Determines whether the status code is bad.")]
			get;
		}

		/// <summary>
		/// Determines whether the status code is good.
		/// </summary>
		bool HasGoodStatus
		{
			[Description("Determines whether the status code is good.")]
			get;
		}

		/// <summary>
		/// Determines whether the status code is uncertain.
		/// </summary>
		bool HasUncertainStatus
		{
			[Description("Determines whether the status code is uncertain.")]
			get;
		}

		/// <summary>
		/// Determines whether there is a valid value in the attribute data (depends on the status code).
		/// </summary>
		bool HasValue
		{
			[Description("Determines whether there is a valid value in the attribute data (depends on the status code).")]
			get;
		}

		/// <summary>
		/// The server timestamp associated with the value. In UTC.
		/// </summary>
		DateTime ServerTimestamp
		{
			[Description("The server timestamp associated with the value. In UTC.")]
			get;
			// The UTC and local timestamp pairs expose one stored instant in two forms. Setting
			// one should be seen through the other, so implementations should keep a single
			// backing value and convert on access.
			set;
		}

		/// <summary>
		/// The server timestamp associated with the value. In local time.
		/// </summary>
		DateTime ServerTimestampLocal
		{
			[Description("The server timestamp associated with the value. In local time.")]
			get;
			// This is the local-time view of ServerTimestamp. Setting it is expected to change
			// ServerTimestamp as well.
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In UTC.
		/// </summary>
		DateTime SourceTimestamp
		{
			[Description("The source timestamp associated with the value. In UTC.")]
			get;
			// Source and server timestamps are independent values; either can be set without
			// touching the other.
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In local time.
		/// </summary>
		DateTime SourceTimestampLocal
		{
			[Description("The source timestamp associated with the value. In local time.")]
			get;
			// This is the local-time view of SourceTimestamp. Setting it is expected to change
			// SourceTimestamp as well.
			set;
		}

		/// <summary>
		/// The status code associated with the value.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAStatusCode StatusCode
		{
			[Description("The status code associated with the value.")]
			get;
			// StatusCode is never null. InvalidValue marks null as a value that raises
			// ArgumentNullException, which the contract setter enforces.
			set;
		}

		/// <summary>
		/// The value of attribute data.
		/// </summary>
		[CanBeNull]
		object Value
		{
			[Description("The value of attribute data.")]
			get;
			// Value may be null. HasValue is derived from the status code, not from this property,
			// so a non-null Value can still report HasValue as false.
			set;
		}

		/// <summary>
		/// Returns the type of the Value, or null if there is no value.
		/// </summary>
		[CanBeNull]
		Type ValueType
		{
			// ValueType is null when there is no value, so callers must check it before using the
			// returned Type.
			[Description("Returns the type of the Value, or null if there is no value.")]
			get;
		}

		/// <summary>
		/// Returns a value of the attribute data, formatted for display purposes.
		/// </summary>
		[NotNull]
		[Description("Returns a value of the attribute data, formatted for display purposes.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		string DisplayValue();

		/// <summary>
		/// Sets the value of attribute data.
		/// </summary>
		[Description("Sets the value of attribute data.")]
		void SetValue([CanBeNull] object value);
	}

	/// <summary>
	/// Contract class for interface _UAAttributeData.
	/// </summary>
	[ContractClassFor(typeof(_UAAttributeData))]
	internal abstract class _UAAttributeDataContract : _UAAttributeData
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			// Contract classes only state rules for the Code Contracts rewriter, which copies
			// these Requires and Ensures into every class that implements the interface. The
			// bodies never run; the throw only makes the method compile without a real
			// implementation.
			Contract.Ensures(Contract.Result<Type>() != null);
			// Every contract body ends in a throw because no code path may return a value from a
			// contract class. Implementers get the contract lines injected, not this throw.
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				// DisplayString has no postcondition, so null is allowed. Callers reading it
				// through DispId(0) must handle a null string.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The server timestamp associated with the value. In UTC.
		/// </summary>
		[Description("The server timestamp associated with the value. In UTC.")]
		public DateTime ServerTimestamp
		{
			// CLSCompliant(false) on the return value matches the interface, which is marked
			// non-CLS-compliant as a whole.
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The server timestamp associated with the value. In local time.
		/// </summary>
		[Description("The server timestamp associated with the value. In local time.")]
		public DateTime ServerTimestampLocal
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The source timestamp associated with the value. In UTC.
		/// </summary>
		[Description("The source timestamp associated with the value. In UTC.")]
		public DateTime SourceTimestamp
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The source timestamp associated with the value. In local time.
		/// </summary>
		[Description("The source timestamp associated with the value. In local time.")]
		public DateTime SourceTimestampLocal
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The status code associated with the value.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("The status code associated with the value.")]
		public UAStatusCode StatusCode
		{
			get
			{
				// The getter promises a non-null status code, so callers may test it without a
				// null check.
				Contract.Ensures(Contract.Result<UAStatusCode>() != null);
				throw new InvalidOperationException();
			}
			// The null check sits on the setter only; the getter side is covered by the Ensures
			// above.
			[param: CLSCompliant(false)]
			[param: NotNull]
			set
			{
				// A null status code throws ArgumentNullException naming "value", because
				// HasBadStatus, HasGoodStatus, HasUncertainStatus and HasValue all read the status
				// code.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The value of attribute data.
		/// </summary>
		[CanBeNull]
		[Description("The value of attribute data.")]
		public object Value
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Returns the type of the Value, or null if there is no value.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Returns the type of the Value, or null if there is no value.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public Type ValueType
		{
			get
			{
				// This postcondition is true for every possible result, so it places no limit on
				// ValueType. Null remains a legal result.
				Contract.Ensures((Contract.Result<Type>() == null) || (Contract.Result<Type>() != null));
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public object Clone()
		{
			// Clone must return a new non-null object. Callers depend on this to take copies
			// without a null check.
			Contract.Ensures(Contract.Result<object>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Determines whether the status code is bad.
		/// </summary>
		[Description("Determines whether the status code is bad.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool HasBadStatus
		{
			get
			{
				// These boolean postconditions accept either result; they state that the getter
				// returns a value without adding any range rule.
				Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Determines whether the status code is good.
		/// </summary>
		[Description("Determines whether the status code is good.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool HasGoodStatus
		{
			get
			{
				Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Determines whether the status code is uncertain.
		/// </summary>
		[Description("Determines whether the status code is uncertain.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool HasUncertainStatus
		{
			get
			{
				Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Determines whether there is a valid value in the attribute data (depends on the status code).
		/// </summary>
		[Description("Determines whether there is a valid value in the attribute data (depends on the status code).")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool HasValue
		{
			get
			{
				Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Returns a value of the attribute data, formatted for display purposes.
		/// </summary>
		[NotNull]
		[Description("Returns a value of the attribute data, formatted for display purposes.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public string DisplayValue()
		{
			// DisplayValue never returns null, so its result can be concatenated or shown
			// directly. A missing value still produces a string.
			Contract.Ensures(Contract.Result<string>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Sets the value of attribute data.
		/// </summary>
		[Description("Sets the value of attribute data.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void SetValue([CLSCompliant(false)] [CanBeNull] object value)
		{
			// SetValue takes null just as the Value setter does; no precondition is stated here.
			throw new InvalidOperationException();
		}
	}

	#endregion

	#region Interface _EasyUAClientConfiguration

	/// <summary>
	/// Allows static configuration of the EasyUAClient object.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
		MessageId = "CheckSpelling_EasyUAClient")]
	[Description("Allows static configuration of the EasyUAClient object.")]
	[ContractClass(typeof(_EasyUAClientConfigurationContract))]
	[Guid("A1C5264B-D40E-4AB2-8A12-3AC09A4E947D")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._Widget))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _EasyUAClientConfiguration
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			// This is the default member of the configuration object for late-bound COM callers.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Can be used to distinguish otherwise equal widgets.
		/// </summary>
		[NotNull]
		string CustomReference
		{
			[Description("Can be used to distinguish otherwise equal widgets.")]
			get;
			// The setter accepts null, but the getter is declared NotNull. Implementations must
			// therefore store a non-null substitute when given null.
			[param: CanBeNull]
			set;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		object Clone();

		/// <summary>
		/// Contains default adaptable parameters for non-isolated clients.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		Engine.EasyUAAdaptableParameters AdaptableParameters
		{
			[Description("Contains default adaptable parameters for non-isolated clients.")]
			get;
			// This default set of parameters applies to clients that are not isolated. Replacing
			// the object changes the defaults they read.
			set;
		}

		/// <summary>
		/// A default, shared instance of the client object.
		/// </summary>
		[NotNull]
		EasyUAClient SharedInstance
		{
			// SharedInstance is read-only and never null. Every caller that reads it gets the
			// shared client rather than a new one.
			[Description("A default, shared instance of the client object.")]
			get;
		}

		/// <summary>
		/// Contains parameters that influence the behavior of the component on the shared (global) level.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		Engine.EasyUASharedParameters SharedParameters
		{
			[Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
			get;
			// These parameters apply on the shared (global) level, so assigning them affects every
			// client that uses them.
			set;
		}
	}

	/// <summary>
	/// Contract class for interface _EasyUAClientConfiguration.
	/// </summary>
	[ContractClassFor(typeof(_EasyUAClientConfiguration))]
	internal abstract class _EasyUAClientConfigurationContract : _EasyUAClientConfiguration
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				// DisplayString may be null here as in the other interfaces.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Can be used to distinguish otherwise equal widgets.
		/// </summary>
		[NotNull]
		[Description("Can be used to distinguish otherwise equal widgets.")]
		public string CustomReference
		{
			get
			{
				// The getter never returns null, even after null was assigned through the setter.
				Contract.Ensures(Contract.Result<string>() != null);
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				// No precondition is stated on this setter, so null reaches the implementation.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public object Clone()
		{
			// Clone of the configuration must return a non-null object.
			Contract.Ensures(Contract.Result<object>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Contains default adaptable parameters for non-isolated clients.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("Contains default adaptable parameters for non-isolated clients.")]
		public Engine.EasyUAAdaptableParameters AdaptableParameters
		{
			[return: NotNull]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			get
			{
				// Never null, so a caller can change members of the returned parameters directly.
				Contract.Ensures(Contract.Result<Engine.EasyUAAdaptableParameters>() != null);
				throw new InvalidOperationException();
			}
			[param: NotNull]
			set
			{
				// Assigning null throws ArgumentNullException. This Requires passes no parameter
				// name, unlike the other setters in this file.
				Contract.Requires<ArgumentNullException>(value != null);
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// A default, shared instance of the client object.
		/// </summary>
		[NotNull]
		[Description("A default, shared instance of the client object.")]
		public EasyUAClient SharedInstance
		{
			get
			{
				// The shared client is guaranteed non-null, so it is safe to use directly without
				// a null check.
				Contract.Ensures(Contract.Result<EasyUAClient>() != null);
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Contains parameters that influence the behavior of the component on the shared (global) level.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
		public Engine.EasyUASharedParameters SharedParameters
		{
			[return: NotNull]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			get
			{
				// Never null, so callers can change members of the returned parameters directly.
				Contract.Ensures(Contract.Result<Engine.EasyUASharedParameters>() != null);
				throw new InvalidOperationException();
			}
			[param: NotNull]
			set
			{
				// Assigning null throws ArgumentNullException, with no parameter name given.
				Contract.Requires<ArgumentNullException>(value != null);
				throw new InvalidOperationException();
			}
		}
	}

	#endregion

	#region Interface _EasyUAEngineException

	/// <summary>
	/// An exception specific to the EasyUAClient component.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
		MessageId = "CheckSpelling_EasyUAClient")]
	[Description("An exception specific to the EasyUAClient component.")]
	[ContractClass(typeof(_EasyUAEngineExceptionContract))]
	[Guid("23309CA8-0649-414E-B116-C57CD515584D")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(_Exception))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _EasyUAEngineException
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			// This is the default member for late-bound COM callers inspecting the exception.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			// The exception members follow System.Exception but are restated on this interface so
			// COM clients can reach them. All of them are declared CanBeNull.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// HelpLink is writable from COM and accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			// Source is writable and accepts null.
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// InnerException is null when no exception caused this one.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			// TargetSite can be null, for example when the throwing method is not known.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[SecurityCritical]
		[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_SerializationInfo")]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
	}

	/// <summary>
	/// Contract class for interface _EasyUAEngineException.
	/// </summary>
	[ContractClassFor(typeof(_EasyUAEngineException))]
	internal abstract class _EasyUAEngineExceptionContract : _EasyUAEngineException
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		[Description("Gets a message that describes the current exception.")]
		public string Message
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		[Description("Gets a string representation of the immediate frames on the call stack.")]
		public string StackTrace
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		[Description("Gets or sets a link to the help file associated with this exception.")]
		public string HelpLink
		{
			get
			{
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		[Description("Gets or sets the name of the application or the object that causes the error.")]
		public string Source
		{
			get
			{
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Gets the Exception instance that caused the current exception.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public Exception InnerException
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Gets the method that throws the current exception.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public MethodBase TargetSite
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public Exception GetBaseException()
		{
			// The contract requires a non-null result from GetBaseException, although the
			// interface is marked CanBeNull. Implementers should follow the contract and return at
			// least the exception itself.
			Contract.Ensures(Contract.Result<Exception>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[SecurityCritical]
		[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_SerializationInfo")]
		[CLSCompliant(false)]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// A null SerializationInfo throws ArgumentNullException naming "info" before any
			// serialization work starts.
			Contract.Requires<ArgumentNullException>(info != null, "info");
			// GetObjectData is SecurityCritical and marked not VBScript-compatible, so script
			// clients cannot call it through this interface.
			throw new InvalidOperationException();
		}
	}

	#endregion

	#region Interface _UAAttributeField

	/// <summary>
	/// A field referring an attribute.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[Description("A field referring an attribute.")]
	[ContractClass(typeof(UAAttributeFieldContract))]
	[Guid("B98ECAAE-4281-4BF3-B05B-946CDB30897F")]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
	public interface _UAAttributeField
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		object Clone();

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		// ReSharper disable once UnusedMemberInSuper.Global
		object State
		{
			// State is an arbitrary caller-owned object. The field does not interpret it, and null
			// is allowed.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// The State setter and SetState store the same object. SetState exists for COM clients
			// that cannot assign properties easily.
			set;
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// The simple attribute operand to which this fields refers.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		Filtering.UASimpleAttributeOperand Operand
		{
			[Description("The simple attribute operand to which this fields refers.")]
			get;
			// Operand is required. Assigning null raises ArgumentNullException according to
			// InvalidValue and the contract setter.
			set;
		}
	}

	/// <summary>
	/// Contract class for interface _UAAttributeField.
	/// </summary>
	[ContractClassFor(typeof(_UAAttributeField))]
	internal abstract class UAAttributeFieldContract : _UAAttributeField
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				// DisplayString may be null.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The simple attribute operand to which this fields refers.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("The simple attribute operand to which this fields refers.")]
		public Filtering.UASimpleAttributeOperand Operand
		{
			get
			{
				// Never null, so callers can read members of the operand without a check.
				Contract.Ensures(Contract.Result<Filtering.UASimpleAttributeOperand>() != null);
				throw new InvalidOperationException();
			}
			[param: NotNull]
			set
			{
				// A null operand throws ArgumentNullException naming "value". The getter then
				// never returns null.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public object Clone()
		{
			// Clone must return a non-null copy of the field.
			Contract.Ensures(Contract.Result<object>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		[Description("An arbitrary object associated with the operation.")]
		// ReSharper disable once UnusedMemberInSuper.Global
		public object State
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[param: CanBeNull]
			set
			{
				// No precondition is stated: null clears the state.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void SetState([CLSCompliant(false)] [CanBeNull] object state)
		{
			// SetState accepts null as well.
			throw new InvalidOperationException();
		}
	}

	#endregion

	#region Interface _UAAttributeFieldCollection

	/// <summary>
	/// A collection of attribute fields.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[BriviNex.BaseLib.Annotations.Collection(typeof(UAAttributeField))]
	[Description("A collection of attribute fields.")]
	[ContractClass(typeof(UAAttributeFieldCollectionContract))]
	[Guid("DB3969A7-EFA7-4DBF-B9BB-917C4E098064")]
	[InterfaceKind(ComInterfaceKind.Collecting, AllowWiderInputs = true)]
	public interface _UAAttributeFieldCollection
	{
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAAttributeField this[int index]
		{
			// This indexer uses a zero-based index, consistent with IndexOf.
			[Description("Gets or sets the element at the specified index.")]
			get;
			// Elements are never null. Assigning null through the indexer raises
			// ArgumentNullException.
			set;
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// Count reflects the elements present, not any reserved capacity.
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		[NotNull]
		[Description("Returns an enumerator that iterates through a collection.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		IEnumerator GetEnumerator();

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		[Description("Determines whether an element is in the collection.")]
		bool Contains([NotNull] object item);

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		[Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [NotNull] object item);

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);
	}

	/// <summary>
	/// Contract class for interface _UAAttributeFieldCollection.
	/// </summary>
	[ContractClassFor(typeof(_UAAttributeFieldCollection))]
	internal abstract class UAAttributeFieldCollectionContract : _UAAttributeFieldCollection
	{
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[CLSCompliant(false)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("Gets or sets the element at the specified index.")]
		public UAAttributeField this[[CLSCompliant(false)] int index]
		{
			get
			{
				// The getter promises a non-null element, so enumeration and indexing never
				// produce null.
				Contract.Ensures(Contract.Result<UAAttributeField>() != null);
				throw new InvalidOperationException("Contract method.");
			}
			[param: CLSCompliant(false)]
			[param: NotNull]
			set
			{
				// A null element throws ArgumentNullException naming "value". No range rule on
				// index is stated here.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		[Description("Gets the number of elements actually contained in the collection.")]
		public int Count
		{
			get
			{
				// Count is zero or more. An empty collection reports 0.
				Contract.Ensures(Contract.Result<int>() >= 0);
				throw new InvalidOperationException("Contract method.");
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		// ReSharper disable once ReturnTypeCanBeNotNull
		[Description("Returns an enumerator that iterates through a collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public IEnumerator GetEnumerator()
		{
			// The enumerator is never null, even for an empty collection.
			Contract.Ensures(Contract.Result<IEnumerator>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void Add([CLSCompliant(false)] [NotNull] object item)
		{
			// Add takes object rather than UAAttributeField because the collecting interface
			// allows wider inputs. Only null is rejected here; other type checks are left to the
			// implementation.
			Contract.Requires<ArgumentNullException>(item != null, "item");
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void Clear()
		{
			// Clear leaves the collection empty with Count 0, and has no preconditions.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		[Description("Determines whether an element is in the collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool Contains([CLSCompliant(false)] [NotNull] object item)
		{
			// A null item throws ArgumentNullException naming "item" instead of returning false.
			Contract.Requires<ArgumentNullException>(item != null, "item");
			Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public int IndexOf([CLSCompliant(false)] [NotNull] object item)
		{
			// A null item throws ArgumentNullException instead of returning -1.
			Contract.Requires<ArgumentNullException>(item != null, "item");
			// The result is -1 when the item is not found, otherwise a zero-based index. Any value
			// below -1 breaks this contract.
			Contract.Ensures(Contract.Result<int>() > -2);
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		[Description("Inserts an element into the collection at the specified index.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void Insert([CLSCompliant(false)] int index, [CLSCompliant(false)] [NotNull] object item)
		{
			// A null item is rejected here. Whether the index may equal Count is not stated by
			// this contract.
			Contract.Requires<ArgumentNullException>(item != null, "item");
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public bool Remove([CLSCompliant(false)] [NotNull] object item)
		{
			// A null item throws ArgumentNullException. For a non-null item that is absent, Remove
			// returns false, and only the first equal element is removed.
			Contract.Requires<ArgumentNullException>(item != null, "item");
			Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		[Description("Removes the element at the specified index of the collection.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void RemoveAt([CLSCompliant(false)] int index)
		{
			// No index rule is stated here; range checking is left to the implementation.
			throw new InvalidOperationException();
		}
	}

	#endregion

	#region Interface _UABrowseParameters

	/// <summary>
	/// Specifies which nodes will be returned by browsing the OPC server's address space.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[Description("Specifies which nodes will be returned by browsing the OPC server's address space.")]
	[ContractClass(typeof(_UABrowseParametersContract))]
	[Guid("C1524019-718E-4D03-AA7B-A00D5A32D7BD")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _UABrowseParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		object Clone();

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			// StandardName is empty, never null, when the combination has no standard name.
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// The setter accepts null, so implementations must map null to a non-null value such
			// as the empty string to keep the getter's NotNull rule.
			[param: CanBeNull]
			set;
		}

		/// <summary>
		/// Specifies the directions of the references to return.
		/// </summary>
		UABrowseDirections BrowseDirections
		{
			[Description("Specifies the directions of the references to return.")]
			get;
			// Changing BrowseDirections alters the combination, so StandardName may no longer
			// apply.
			set;
		}

		/// <summary>
		/// Determines whether subtypes of the specified reference type should be returned by the browsing.
		/// </summary>
		bool IncludeSubtypes
		{
			[Description("Determines whether subtypes of the specified reference type should be returned by the browsing.")]
			get;
			// IncludeSubtypes extends the match from ReferenceTypeIds to their subtypes.
			set;
		}

		/// <summary>
		/// Specifies which node classes will be returned by the browsing.
		/// </summary>
		BriviNex.EasyOpc.UA.AddressSpace.UANodeClass NodeClasses
		{
			[Description("Specifies which node classes will be returned by the browsing.")]
			get;
			// NodeClasses is an enum value that restricts which node classes the browsing returns.
			set;
		}

		/// <summary>
		/// Specifies which node classes will be returned by the browsing.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		BriviNex.EasyOpc.UA.AddressSpace.UANodeIdCollection ReferenceTypeIds
		{
			[Description("Specifies which node classes will be returned by the browsing.")]
			get;
			// ReferenceTypeIds must not be null. The summary repeats the NodeClasses wording, but
			// the property holds node IDs of reference types.
			set;
		}

		/// <summary>
		/// Combines given browse parameters with current browse parameters.
		/// </summary>
		[Description("Combines given browse parameters with current browse parameters.")]
		void CombineWith([NotNull] object other);
	}

	/// <summary>
	/// Contract class for interface _UABrowseParameters.
	/// </summary>
	[ContractClassFor(typeof(_UABrowseParameters))]
	internal abstract class _UABrowseParametersContract : _UABrowseParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			// The contract requires a non-null Type although the interface is marked CanBeNull.
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public object Clone()
		{
			// Clone must return a non-null copy of the parameters.
			Contract.Ensures(Contract.Result<object>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		public string StandardName
		{
			get
			{
				// The getter never returns null. Empty means no standard name.
				Contract.Ensures(Contract.Result<string>() != null);
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				// No precondition is stated, so null is passed to the implementation.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Specifies the directions of the references to return.
		/// </summary>
		[Description("Specifies the directions of the references to return.")]
		public UABrowseDirections BrowseDirections
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			set
			{
				// No value check is stated for the enum setter.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Determines whether subtypes of the specified reference type should be returned by the browsing.
		/// </summary>
		[Description("Determines whether subtypes of the specified reference type should be returned by the browsing.")]
		public bool IncludeSubtypes
		{
			get
			{
				// This postcondition admits both results.
				Contract.Ensures((Contract.Result<bool>() == true) || (Contract.Result<bool>() == false));
				throw new InvalidOperationException();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Specifies which node classes will be returned by the browsing.
		/// </summary>
		[Description("Specifies which node classes will be returned by the browsing.")]
		public BriviNex.EasyOpc.UA.AddressSpace.UANodeClass NodeClasses
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			set
			{
				// No value check is stated for NodeClasses either.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Specifies which node classes will be returned by the browsing.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[Description("Specifies which node classes will be returned by the browsing.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public BriviNex.EasyOpc.UA.AddressSpace.UANodeIdCollection ReferenceTypeIds
		{
			[return: NotNull]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			get
			{
				// The getter never returns null, so callers may add IDs to the returned collection
				// in place.
				Contract.Ensures(
					Contract.Result<BriviNex.EasyOpc.UA.AddressSpace.UANodeIdCollection>() != null);
				throw new InvalidOperationException();
			}
			[param: NotNull]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			set
			{
				// A null collection throws ArgumentNullException naming "value". To allow any
				// reference type, assign an empty collection rather than null.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Combines given browse parameters with current browse parameters.
		/// </summary>
		[Description("Combines given browse parameters with current browse parameters.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void CombineWith([CLSCompliant(false)] [NotNull] object other)
		{
			// CombineWith rejects null with ArgumentNullException naming "other". It takes object
			// for COM callers, and type checks are left to the implementation.
			Contract.Requires<ArgumentNullException>(other != null, "other");
			throw new InvalidOperationException();
		}
	}

	#endregion

	#region Interface _UACallServiceException

	/// <summary>
	/// An exception thrown when a UA defined error occurs in the Call operation.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[Description("An exception thrown when a UA defined error occurs in the Call operation.")]
	[ContractClass(typeof(_UACallServiceExceptionContract))]
	[Guid("5318A0D0-CBFE-407F-9ED8-49814B480370")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(_UAServiceException))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _UACallServiceException
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			// These members restate System.Exception for COM access. All of them may be null.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// HelpLink accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			// Source accepts null.
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		Exception GetBaseException();

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		[Description("Populates a SerializationInfo with the data needed to serialize the target object.")]
		[SecurityCritical]
		[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_SerializationInfo")]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		/// The internal numerical code of the service exception.
		/// </summary>
		int InternalCode
		{
			// InternalCode is a plain integer with no range stated.
			[Description("The internal numerical code of the service exception.")]
			get;
		}

		/// <summary>
		/// The service result (combines the status code and diagnostic information) associated with the exception.
		/// </summary>
		[NotNull]
		UAServiceResult ServiceResult
		{
			// ServiceResult is never null, so the status code can be read from any call service
			// exception.
			[Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the originating exception.
		/// </summary>
		[CanBeNull]
		MethodBase ServiceTargetSite
		{
			// ServiceTargetSite can be null. It refers to the originating exception, not to this
			// one.
			[Description("Gets the method that throws the originating exception.")]
			get;
		}

		/// <summary>
		/// Array of exceptions corresponding to the input arguments.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		object[] InputArgumentExceptionArray
		{
			// The array is never null. It holds one entry per input argument, as objects so COM
			// clients can read it.
			[Description("Array of exceptions corresponding to the input arguments.")]
			get;
		}
	}

	/// <summary>
	/// Contract class for interface _UACallServiceException.
	/// </summary>
	[ContractClassFor(typeof(_UACallServiceException))]
	internal abstract class _UACallServiceExceptionContract : _UACallServiceException
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		[Description("Gets a message that describes the current exception.")]
		public string Message
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		[Description("Gets a string representation of the immediate frames on the call stack.")]
		public string StackTrace
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		[Description("Gets or sets a link to the help file associated with this exception.")]
		public string HelpLink
		{
			get
			{
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		[Description("Gets or sets the name of the application or the object that causes the error.")]
		public string Source
		{
			get
			{
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Gets the Exception instance that caused the current exception.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public Exception InnerException
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Gets the method that throws the current exception.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public MethodBase TargetSite
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CLSCompliant(false)]
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public Exception GetBaseException()
		{
			// The contract requires a non-null base exception although the interface is marked
			// CanBeNull.
			Contract.Ensures(Contract.Result<Exception>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		[Description("Populates a SerializationInfo with the data needed to serialize the target object.")]
		[SecurityCritical]
		[CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_SerializationInfo")]
		[CLSCompliant(false)]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// A null SerializationInfo throws ArgumentNullException naming "info".
			Contract.Requires<ArgumentNullException>(info != null, "info");
			throw new InvalidOperationException();
		}

		/// <summary>
		/// The internal numerical code of the service exception.
		/// </summary>
		[Description("The internal numerical code of the service exception.")]
		[CLSCompliant(false)]
		public int InternalCode
		{
			[return: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The service result (combines the status code and diagnostic information) associated with the exception.
		/// </summary>
		[NotNull]
		[Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
		[CLSCompliant(false)]
		public UAServiceResult ServiceResult
		{
			[return: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			get
			{
				// The getter promises a non-null service result.
				Contract.Ensures(Contract.Result<UAServiceResult>() != null);
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets the method that throws the originating exception.
		/// </summary>
		[CanBeNull]
		[Description("Gets the method that throws the originating exception.")]
		[CLSCompliant(false)]
		public MethodBase ServiceTargetSite
		{
			[return: CLSCompliant(false)]
			[CanBeNull]
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Array of exceptions corresponding to the input arguments.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description("Array of exceptions corresponding to the input arguments.")]
		[NotNull]
		[CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public object[] InputArgumentExceptionArray
		{
			[return: CLSCompliant(false)]
			[return: NotNull]
			get
			{
				// Never null; with no input arguments the array can be empty.
				Contract.Ensures(Contract.Result<object[]>() != null);
				throw new InvalidOperationException();
			}
		}
	}

	#endregion

	#region Interface _UADataChangeFilter

	/// <summary>
	/// Defines the conditions under which a data change notification should be reported.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[Description("Defines the conditions under which a data change notification should be reported.")]
	[ContractClass(typeof(_UADataChangeFilterContract))]
	[Guid("D0141446-A931-4514-A25E-2C9FF10B527E")]
#pragma warning disable 618
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
#pragma warning restore 618
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[InterfaceKind(ComInterfaceKind.Wrapping)]
	public interface _UADataChangeFilter
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			// This is the default member for late-bound COM callers.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		object Clone();

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			// StandardName is empty, never null, when no standard name matches.
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// The setter accepts null, so implementations must store a non-null value to keep the
			// getter's NotNull rule.
			[param: CanBeNull]
			set;
		}

		/// <summary>
		/// A value that defines the Deadband type and behavior.
		/// </summary>
		UADeadbandType DeadbandType
		{
			[Description("A value that defines the Deadband type and behavior.")]
			get;
			// DeadbandType decides how DeadbandValue is read, as an absolute amount or as a
			// percent.
			set;
		}

		/// <summary>
		/// The value of absolute or percent deadband.
		/// </summary>
		double DeadbandValue
		{
			[Description("The value of absolute or percent deadband.")]
			get;
			// No range check is stated, so negative values or NaN reach the implementation
			// unchanged.
			set;
		}

		/// <summary>
		/// Specifies the conditions under which a data change notification should be reported.
		/// </summary>
		UADataChangeTrigger Trigger
		{
			[Description("Specifies the conditions under which a data change notification should be reported.")]
			get;
			// Trigger selects which changes count as a data change before the deadband applies.
			set;
		}
	}

	/// <summary>
	/// Contract class for interface _UADataChangeFilter.
	/// </summary>
	[ContractClassFor(typeof(_UADataChangeFilter))]
	internal abstract class _UADataChangeFilterContract : _UADataChangeFilter
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
			MessageId = "GetType")]
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public Type GetType()
		{
			// The contract requires a non-null Type although the interface is marked CanBeNull.
			Contract.Ensures(Contract.Result<Type>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[Description("The display string for the current object.")]
		public string DisplayString
		{
			get
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[CLSCompliant(false)]
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		[CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		// ReSharper disable once ReturnTypeCanBeNotNull
		public object Clone()
		{
			// Clone must return a non-null copy of the filter.
			Contract.Ensures(Contract.Result<object>() != null);
			throw new InvalidOperationException("Contract method.");
		}

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		public string StandardName
		{
			get
			{
				// The getter never returns null.
				Contract.Ensures(Contract.Result<string>() != null);
				throw new InvalidOperationException();
			}
			[param: CanBeNull]
			set
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// A value that defines the Deadband type and behavior.
		/// </summary>
		[Description("A value that defines the Deadband type and behavior.")]
		public UADeadbandType DeadbandType
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			set
			{
				// No enum range check is stated for DeadbandType.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The value of absolute or percent deadband.
		/// </summary>
		[Description("The value of absolute or percent deadband.")]
		public double DeadbandValue
		{
			get
			{
				throw new InvalidOperationException();
			}
			set
			{
				// No precondition is stated for DeadbandValue.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Specifies the conditions under which a data change notification should be reported.
		/// </summary>
		[Description("Specifies the conditions under which a data change notification should be reported.")]
		public UADataChangeTrigger Trigger
		{
			[return: CLSCompliant(false)]
			get
			{
				throw new InvalidOperationException();
			}
			[param: CLSCompliant(false)]
			[CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
			set
			{
				// No precondition is stated for Trigger.
				throw new InvalidOperationException();
			}
		}
	}

	#endregion
}
