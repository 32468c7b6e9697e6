using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

#region Using Directives

using BriviNex.EasyOpc.LiveMapping;
using BriviNex.BaseLib.LiveMapping;

#endregion

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	#region Class DAMappedNode

	/// <summary>
	/// Maps OPC node to the target object.
	/// </summary>
	[ComVisible(false)]
	[DAType]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class DAMappedNode : CommonMappedNode
	{
		#region Additional Properties (Public Instance)

		/// <summary>
		/// Gets or sets the group parameters.
		/// </summary>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		/// <value>
		/// An object containing subscription parameters, such as the requested update rate.
		/// </value>
		[CanBeNull]
		[MetaMember("GroupParameters")]
		[DefaultValue(null)]
		[Description("An object containing subscription parameters, such as the requested update rate.")]
		public DAGroupParameters GroupParameters { get; set; }

		/// <summary>
		/// Gets the OPC-DA item mappings defined directly on the target object.
		/// </summary>
		/// <value>
		/// An enumeration of OPC-DA item mappings defined directly on the target object.
		/// </value>
		[CanBeNull]
		[DefaultValue(null)]
		[Description("An enumeration of OPC-DA item mappings defined directly on the target object.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IEnumerable<AbstractMapping> ItemMappings
		{
			get
			{
				// Without a mapping collection this returns null rather than an empty sequence, so
				// callers must check for null.
				if (Mappings == null)
					return null;
				// The filter is lazy; it reflects the contents of Mappings at enumeration time,
				// not at the time of the call.
				return Mappings.Where(
					(AbstractMapping mapping) => (mapping is DAItemMapping));
			}
		}

		/// <summary>
		/// Gets or sets the OPC node descriptor.
		/// </summary>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		/// <value>
		/// The descriptor of the OPC node involved in the operation.
		/// </value>
		[CanBeNull]
		[MetaMember("NodeDescriptor")]
		[DefaultValue(null)]
		[Description("The descriptor of the OPC node involved in the operation.")]
		public DANodeDescriptor NodeDescriptor { get; set; }

		/// <summary>
		/// Gets the OPC-DA property mappings defined directly on the target object.
		/// </summary>
		/// <value>
		/// An enumeration of OPC-DA property mappings defined directly on the target object.
		/// </value>
		[CanBeNull]
		[DefaultValue(null)]
		[Description("An enumeration of OPC-DA property mappings defined directly on the target object.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IEnumerable<AbstractMapping> PropertyMappings
		{
			get
			{
				// Null, not an empty sequence, when Mappings is null, matching ItemMappings.
				if (Mappings == null)
					return null;
				// Lazily filtered, so later changes to Mappings show up on the next enumeration.
				return Mappings.Where(
					(AbstractMapping mapping) => (mapping is DAPropertyMapping));
			}
		}

		/// <summary>
		/// Gets or sets the read parameters.
		/// </summary>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		/// <value>
		/// The read parameters (such as data source or value age).
		/// </value>
		[CanBeNull]
		[MetaMember("ReadParameters")]
		[DefaultValue(null)]
		[Description("The read parameters (such as data source or value age).")]
		public DAReadParameters ReadParameters { get; set; }

		#endregion
	}

	#endregion
}
