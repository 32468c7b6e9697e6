using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	/// <summary>
	/// Represents a license, where the structure is not a priori defined,
	/// but defined separately from this component.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public abstract class ParameterizedLicense : License
	{
		#region Public methods

		/// <summary>
		/// Gets the value of the maximum UInt32 value in the license.
		/// Defined field may not exist, contain another type of object or have invalid value.
		/// In such cases, <c>UInt32.MaxValue</c> is returned.
		/// </summary>
		/// <param name="fieldName">Name of field in the license.</param>
		/// <returns>A value between 1 and UInt32.MaxValue, inclusive.</returns>
		public abstract uint GetMaximumUInt32Value([NotNull] string fieldName);

		/// <summary>
		/// Determines whether the option is allowed by the license.
		/// </summary>
		/// <param name="optionName">Name of the option.</param>
		/// <returns>True if the option is allowed by the license; false otherwise.</returns>
		public abstract bool IsOptionAllowed([NotNull] string optionName);

		#endregion
	}
}
