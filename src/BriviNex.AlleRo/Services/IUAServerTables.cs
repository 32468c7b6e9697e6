using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Services;

/// <summary>
/// Provides access to OPC UA server tables.
/// </summary>
/// <include file="docs.xml" path="//Interface[@Name='UAServerTables']/Docs/*" />
[ComVisible(false)]
[Description("Provides access to OPC UA server tables.")]
public interface IUAServerTables
{
	/// <summary>
	/// Gets the namespace table from an OPC UA endpoint server.
	/// </summary>
	/// <param name="endpointDescriptor">Descriptor of the endpoint for the namespace table.</param>
	/// <returns>Value result object.</returns>
	/// <include file="docs.xml" path="//Interface[@Name='UAServerTables']/Methods/Method[@Name='GetNamespaceTable/Docs/*'][count(@Overload)=0]"/>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	ValueResult<string[]> GetNamespaceTable([NotNull] UAEndpointDescriptor endpointDescriptor);
}
