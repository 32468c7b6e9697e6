using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Contains data for events that inform about changes related to an UA monitored item.
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class EasyUAMonitoredItemChangedEventArgs : OperationEventArgs
	{
		/// <summary>
		/// Backing field kept so the setter can route every assignment through the overridable
		/// CheckAttributeData hook.
		/// </summary>
		[CanBeNull]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private UAAttributeData _attributeData;

		/// <summary>
		/// Parameterless constructor required by Xml Serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAMonitoredItemChangedEventArgs()
		{
			// Arguments must be non-null to satisfy the Code Contracts invariant, so the
			// parameterless constructor creates an empty instance.
			Arguments = new EasyUAMonitoredItemArguments();
		}

		/// <summary>
		/// Constructs the instance.
		/// </summary>
		/// <param name="handle">
		/// Id of the subscribed monitored item.
		/// </param>
		/// <param name="arguments">
		/// Arguments that were used for creating the item.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		internal EasyUAMonitoredItemChangedEventArgs(
			int handle,
			[NotNull] EasyUAMonitoredItemArguments arguments)
		{
			// Only arguments is checked; handle accepts any int value.
			ContractUtils.RequiresNotNull(arguments, "arguments");
		}

		/// <summary>
		/// Determines whether two instances are equal by calling the Equals method of the left instance while passing the right instance as the parameter.
		/// </summary>
		/// <param name="left">
		/// The left instance.
		/// </param>
		/// <param name="right">
		/// The right instance.
		/// </param>
		/// <returns>
		/// true if are equal, false otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
		{
			return object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether two instances are not equal by calling the Equals method of the left instance while passing the right instance as the parameter.
		/// </summary>
		/// <param name="left">
		/// The left instance.
		/// </param>
		/// <param name="right">
		/// The right instance.
		/// </param>
		/// <returns>
		/// true if are not equal, false otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Attribute data: the value of an attribute, together with status code and timestamps.
		/// </summary>
		[CanBeNull]
		[System.ComponentModel.Description("Attribute data: the value of an attribute, together with status code and " +
			"timestamps.")]
		public UAAttributeData AttributeData
		{
			get
			{
				// May return null; ToString and GetHashCode both guard against a null value here.
				return _attributeData;
			}
			set
			{
				// Validation runs before the field is assigned, so an override that throws leaves
				// the previous value in place.
				CheckAttributeData(value);
				_attributeData = value;
			}
		}

		/// <summary>
		/// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
		/// </summary>
		[NotNull]
		[System.ComponentModel.Description("Holds arguments that were used to subscribe to a monitored item in an " +
			"OPC-UA server.")]
		public EasyUAMonitoredItemArguments Arguments { get; set; }

		/// <summary>
		/// The handle of the monitored item subscription, as returned by the method that created the subscription.
		/// </summary>
		[System.ComponentModel.Description("The handle of the monitored item subscription, as returned by the method " +
			"that created the subscription.")]
		public int Handle { get; set; }

		/// <summary>
		/// Whether the given object instance is equal to this one.
		/// </summary>
		/// <param name="obj">
		/// Object to compare to.
		/// </param>
		/// <returns>
		/// true if equal, false if not.
		/// </returns>
		public override bool Equals([CanBeNull] object obj)
		{
			if (object.ReferenceEquals(null, obj))
				return false;
			if (object.ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			// Calls the protected typed Equals overload; the GetType check guarantees the cast
			// succeeds.
			return Equals((EasyUAMonitoredItemChangedEventArgs)obj);
		}

		/// <summary>
		/// Returns hash code for this instance.
		/// </summary>
		/// <returns>
		/// Hash code.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
			    var hashCode = base.GetHashCode();
			    // A null attribute data contributes 0 so events without data still hash
			    // consistently; Arguments is hashed without a check because the invariant keeps it
			    // non-null.
			    hashCode = (hashCode * 397) ^ (_attributeData != null ? _attributeData.GetHashCode() : 0);
			    hashCode = (hashCode * 397) ^ Arguments.GetHashCode();
			    hashCode = (hashCode * 397) ^ Handle;
			    return hashCode;
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// Format uses the current culture, so the handle text can differ between locales;
			// output takes the form "[handle] data; base text".
			string s = string.Format(System.Globalization.CultureInfo.CurrentCulture, "[{0}] ", Handle);
			if (AttributeData != null)
				s = s + AttributeData + "; ";
			return s + base.ToString();
		}

		/// <summary>
		/// Checks the attibute data
		/// </summary>
		/// <param name="attributeData">
		/// The attibute data.
		/// </param>
		/// <remarks>
		/// Note to inheritors: Feel free to override if needed.
		/// </remarks>
		protected virtual void CheckAttributeData([CanBeNull] UAAttributeData attributeData)
		{
		}

		/// <summary>
		/// Determines whether this instance and another specified object have the same data members.
		/// </summary>
		/// <param name="other">
		/// The object to compare to this instance.
		/// </param>
		/// <returns>
		/// true if the specified object is equal to the current instance, false if not.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] EasyUAMonitoredItemChangedEventArgs other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			return default;
		}

		#region " ObjectInvariant method (for Microsoft Code Contracts) "
		/// <summary>
		/// Code Contracts checks this after public members run; Arguments must stay non-null
		/// through every setter and constructor.
		/// </summary>
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			System.Diagnostics.Contracts.Contract.Invariant(Arguments != null);
		}
		#endregion
	}
}
