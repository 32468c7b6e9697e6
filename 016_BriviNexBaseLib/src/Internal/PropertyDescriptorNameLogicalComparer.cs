/*
 * Compares property descriptors by display name through StringLogicalComparer; arguments that are
 * not descriptors are passed on as null.
 */
using System.Collections;
using System.ComponentModel;

namespace BriviNex.BaseLib.Internal
{

	internal class PropertyDescriptorNameLogicalComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return StringLogicalComparer.Compare((x as PropertyDescriptor)?.DisplayName, (y as PropertyDescriptor)?.DisplayName);
		}
	}
}
