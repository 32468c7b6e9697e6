using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Persistence
{
	/// <summary>
	/// Method to use to clone an instance of a certain object.
	/// </summary>
	[ComVisible(false)]
	public enum CloneInstanceMethod
	{
		/// <summary>
		/// No suitable clone method found.
		/// </summary>
		None = 0,

		/// <summary>
		/// The object implements <see cref="ICloneable" /> interface and can be cloned
		/// by calling the <see cref="ICloneable.Clone"/> method.
		/// </summary>
		Cloneable = 1,

		/// <summary>
		/// There is a default constructor of the type, which makes it possible to
		/// create new instances without the original instance (e.g., activate dynamically,
		/// eventually by passing configuration parameters).
		/// </summary>
		Constructor = 2,

		/// <summary>
		/// The object is a value type, which makes it cloneable by an automatic bitwise copy.
		/// </summary>
		ValueType = 3,
	}
}
