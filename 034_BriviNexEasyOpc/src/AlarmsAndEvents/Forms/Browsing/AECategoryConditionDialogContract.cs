/*
 * Declares Code Contracts conditions for the _AECategoryConditionDialog interface through a class
 * that ContractClassFor links to it. Only ServerDescriptor and ConditionName carry conditions:
 * both getters promise a non-null result and the ServerDescriptor setter rejects null. The other
 * members stay abstract, and the default return values only satisfy the compiler.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	[ContractClassFor(typeof(_AECategoryConditionDialog))]
	// ReSharper disable once InconsistentNaming
	internal abstract class AECategoryConditionDialogContract : _AECategoryConditionDialog
	{
	    public ServerDescriptor ServerDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
				return default(ServerDescriptor);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}
		public abstract int CategoryId { get; set; }
		public string ConditionName
		{
		    get
		    {
		        ContractUtils.EnsuresNotNullResult<string>();
		        return default(string);
		    }
		    set
		    {
		    }
		}
		public abstract AEConditionElement ConditionElement { get; }

	    public abstract string DisplayString { get; }
		public abstract object Tag { get; set; }
		public abstract void Reset();
		public abstract DialogResult ShowDialog(IWin32Window owner = null);
		public abstract bool RetainAppearance { get; set; }
		public abstract void RevertAppearance();
		public abstract SizeF SizeFactor { get; set; }
		public abstract string SizeFactorName { get; set; }

		/// <summary>
		/// Inside the class, this.GetType() binds to Object.GetType rather than this explicit
		/// member, so the call returns the runtime type without recursing.
		/// </summary>
		Type _AECategoryConditionDialog.GetType()
		{
			return this.GetType();
		}
	}
}
