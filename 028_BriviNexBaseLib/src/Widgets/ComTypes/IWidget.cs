using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Widgets.ComTypes
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[ContractClassFor(typeof(_NotifyingWidget))]  // To support Code Contracts
	internal abstract class NotifyingWidgetContract : _NotifyingWidget
	{
		#region Properties

		/// <exclude/>
		public abstract string DisplayString { get; }

		/// <exclude/>
		public abstract string CustomReference { get; set; }

		#endregion

		#region Public interface

		// Remark: We need these stub "hider" declarations to avoid ReSharper's warning on the contract class
		// (a class that is not referenced by the code).
		// ReSharper disable once InconsistentNaming
		Type _NotifyingWidget.GetType()
		{
			// Explicit implementation keeps the interface member referenced so the contract class
			// is not flagged as unused.
			return GetType();
		}

		/// <exclude/>
		public object Clone()
		{
			// Implementations must return a non-null copy.
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		#endregion
	}


	/// <exclude/>
	[ContractClassFor(typeof(_Widget))]  // To support Code Contracts
	internal abstract class WidgetContract : _Widget
	{
		#region Properties

		/// <exclude/>
		public abstract string DisplayString { get; }

		/// <exclude/>
		public string CustomReference
		{
			get
			{
				// The getter promises a non-null result, but unlike the other widget contract this
				// setter places no precondition on the value.
				ContractUtils.EnsuresNotNullResult<string>();
				// ReSharper disable once AssignNullToNotNullAttribute
				return default(string);
			}
			set { }
		}

		#endregion

		#region Public interface

		// Remark: We need these stub "hider" declarations to avoid ReSharper's warning on the contract class
		// (a class that is not referenced by the code).
		// ReSharper disable once InconsistentNaming
		Type _Widget.GetType()
		{
			// Explicit implementation keeps the interface member referenced so the contract class
			// is not flagged as unused.
			return GetType();
		}

		/// <exclude/>
		public object Clone()
		{
			// Implementations must return a non-null copy.
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		#endregion
	}
}
