/*
 * Records the Code Contracts rules for the _DAPropertyElement interface. Reading Description,
 * ItemId, ItemPath, PropertyId or QualifiedNameString is promised to give a non-null value. Of
 * their setters, only PropertyId's declares a rule. DataType may only be set to a value that
 * DAUtilities.IsValidDataType accepts. Abstract members such as Name and DisplayString carry no
 * rules.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	// Hint: K_PropertyElement

	#region Contract binding for interface _DAPropertyElement

	[ContractClassFor(typeof(_DAPropertyElement))]
	abstract class DAPropertyElementContract : _DAPropertyElement
	{
		public abstract string DisplayString { get; }

		public VarType DataType
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				// Requires<ArgumentException> makes a rejected data type surface as
				// ArgumentException rather than as a generic contract failure.
				Contract.Requires<ArgumentException>(
					(value == null) || DAUtilities.IsValidDataType(value));
			}
		}

		public string Description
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

		public string ItemId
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

		public abstract string Name { get; }

		public string ItemPath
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

		public DAPropertyId PropertyId
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyId>();
				return default(DAPropertyId);
			}

			set
			{
				// PropertyId is the only setter here that refuses null.
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public string QualifiedNameString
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

		Type _DAPropertyElement.GetType()
		{
			return GetType();
		}
	}

	#endregion
}
