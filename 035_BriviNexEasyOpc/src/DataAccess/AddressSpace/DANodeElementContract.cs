/*
 * Holds the Code Contracts rules for the _DANodeElement interface. Its one contract is that Name
 * never reads as null. The Name setter declares no precondition, which matches DANodeElement's
 * interface setter turning null into an empty string. Abstract members carry no rules, and the
 * contract tools take only the Requires and Ensures calls from the stub bodies, not their default
 * return values.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	// Hint: K_NodeElement

	#region Contract binding for interface _DANodeElement

	[ContractClassFor(typeof(_DANodeElement))]
	abstract class DANodeElementContract : _DANodeElement
	{
		public abstract string DisplayString { get; }

		public abstract BrowsePath BrowsePath { get; set; }

		public abstract bool HasChildren { get; set; }

		public abstract bool IsBranch { get; set; }

		public abstract bool IsLeaf { get; set; }

		public abstract bool IsHint { get; }

		public abstract bool IsItem { get; }

		public abstract bool IsRoot { get; }

		public abstract string ItemId { get; set; }

		public string Name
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

		public abstract string NodePath { get; set; }

		/// <summary>
		/// Explicit implementation the interface requires; it returns the runtime type.
		/// </summary>
		Type _DANodeElement.GetType()
		{
			return GetType();
		}
	}

	#endregion
}
