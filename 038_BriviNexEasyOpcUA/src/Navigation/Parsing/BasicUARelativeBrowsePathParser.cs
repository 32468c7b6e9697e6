using System;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Parses UA relative browse paths in the basic (string) form. This parser only accepts the relative browse paths
	/// that are allowed by the <b>Table 118 from the OPC UA specification 1.02</b>, Part 4. This includes the optional
	/// reference type, optional reference inversion and the requirement to use only qualified names.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This format follows the format defined by the <b>Table 118 - RelativePath BNF</b> from the OPC UA
	/// specification 1.02, Part 4. For the format of qualified names, this format uses the format defined by
	/// <b>Table 122 - SimpleAttributeOperand BNF</b>.
	/// </para>
	/// </remarks>
	[Serializable]
	internal sealed partial class BasicUARelativeBrowsePathParser : IUARelativeBrowsePathParser
	{
	}
}
