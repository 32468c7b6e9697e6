namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	#region Namespace documentation in a convenient place

	/// <summary>
	///   <para>Support for working with OPC address spaces.</para>
	/// </summary>
	/// <remarks>
	///   <list type="bullet">
	///     <item>
	///       <description>Sometimes it is necessary or desirable to not just read value(s) from OPC server(s), but also retrieve or examine configuration information by browsing
	///         various kinds of entities (items, properties - which are actually special items) the server has to offer,
	///         and/or gathering information about such entities.
	///         We refer to such a result of browsing as an address space view.</description>
	///     </item>
	///     <item>
	///       <description>Interface <see cref="_DAAddressSpaceBrowser"/>, implemented e.g. by class <see cref="DAAddressSpaceBrowser"/>, is used for browsing the address space
	///         in the context of OPC Data Access servers and offers methods such as <see cref="_DAAddressSpaceBrowser.BrowseBranches()"/>.</description>
	///     </item>
	///     <item>
	///       <description>Interface <see cref="_DAAddressSpaceElementManager"/>., implemented e.g. by class <see cref="DAAddressSpaceElementManager"/>,
	///         provides methods for gathering information such as <see cref="_DAAddressSpaceElementManager.BrowseNode(string, DABrowseNodeOptions)"/>.</description>
	///     </item>
	///     <item>
	///       <description>Both the address space browser and element manager methods often require complicated parameter information.
	///         Interface <see cref="_DAAddressSpaceBrowserParameters"/>, implemented e.g. by class <see cref="DAAddressSpaceBrowserParameters"/>,
	///         addresses this need by pre-packing the parameters into a convenient object. You can optionally pass it to most of the address space browser and element manager methods.</description>
	///     </item>
	///     <item>
	///       <description>The address space information gathered (either nodes or properties) can be accessed in several ways.
	///         The easiest is to use items of type <see cref="_DANodeElement"/> (implemented by e.g. class <see cref="DANodeElement"/>) or <see cref="_DAPropertyElement"/>.
	///         For programmatic access, there is a more efficient but less convenient (hence the name) <see cref="DANodeInformation"/>
	///         and <see cref="DAPropertyInformation"/>.</description>
	///     </item>
	///     <item>
	///       <description>To protect information you gathered previously from being corrupted by another operation, you can copy it, using
	///         e.g. <see cref="DAPropertyElement.Clone()"/>, use collection <see cref="DAPropertyElementCollection"/>, and the
	///         <see cref="DAUtilities.MakeNodeElements(DANodeInformation[])"/>
	///         or <see cref="DAUtilities.MakePropertyElements(DAPropertyInformation[])"/> methods.</description>
	///     </item>
	///     <item>
	///       <description>
	///         In the context of OPC Classic DA, the OPC server's DCOM object is by convention referred to as a server (and is represented
	///         in BriviNex EasyOPC by interface <see cref="_DAServer"/>) whereas the machine it runs on is called a host.
	///         This convention can be a bit confusing at the beginning but, among other advantages, accommodates a situation when
	///         the same machine MyComp hosts a manufacturer A OPC server and a manufacturer B server.
	///         In this case, MyComp would be an OPC host where both A and B OPC servers are running.
	///       </description>
	///     </item>
	///   </list>
	/// </remarks>
	internal class NamespaceDoc
	{
		// This class is here only to hold namespace documentation.
	}

	#endregion // Namespace documentation in a convenient place
}
