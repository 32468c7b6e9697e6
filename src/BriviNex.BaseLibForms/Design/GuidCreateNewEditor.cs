using System;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
	/// <summary>
	/// UI type editor showing the newly created object.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class GuidCreateNewEditor : CreateNewObjectEditor
	{
		#region Protected Methods

		/// <summary>
		/// Creates the edit object (the object to edit).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The resulting edit object.</returns>
		protected override object CreateEditObject(Type type)
		{
			Always.RequiresNotNull(type, "type");

			// The requested type only has to be non-null; it is otherwise ignored, and every call
			// yields a fresh Guid.
			return Guid.NewGuid();
		}

		#endregion Protected Methods
	}
}
