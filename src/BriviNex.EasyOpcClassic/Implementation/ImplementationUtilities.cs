/*
 * Converts a numeric COM error code, or an OPC ResultID, into a qualified XML name. Both public
 * entry points share one private step that handles unnamed and generically named results.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Implementation
{
	internal class ImplementationUtilities
	{
		[NotNull]
		public static XmlQualifiedName2 GetXmlQualifiedName(int errorCode,
			ServerFamilies serverFamilies)
		{
			// For the AE family, the code 0xC0040203 gets the E_INVALIDBRANCHNAME result directly
			// and skips the interop lookup.
			Opc.ResultID resultId;
			// This code (0xC0040203) is incorrectly mapped by OpcCom.Interop.
			if (serverFamilies == ServerFamilies.Ae && errorCode == unchecked((int) 0xC0040203))
				resultId = new Opc.ResultID(Opc.ResultID.Ae.E_INVALIDBRANCHNAME, errorCode);
			else
				resultId = OpcCom.Interop.GetResultID(errorCode);

			return GetXmlQualifiedName(errorCode, resultId);
		}

		[NotNull]
		public static XmlQualifiedName2 GetXmlQualifiedName(Opc.ResultID resultId)
		{
			return GetXmlQualifiedName(resultId.Code, resultId);
		}

		[NotNull]
		private static XmlQualifiedName2 GetXmlQualifiedName(int errorCode, Opc.ResultID resultId)
		{
			System.Xml.XmlQualifiedName xmlQualifiedName = resultId.Name;
			XmlQualifiedName2 result;
			// A null name yields Empty. The three generic names are kept only for their own code.
			// For any other code the hex code is appended, so E_FAIL for 0x80070005 becomes
			// "E_FAIL.0x80070005" and distinct codes stay distinguishable.
			if (xmlQualifiedName == null)
				result = XmlQualifiedName2.Empty;
			else if ((xmlQualifiedName.Name == "E_NETWORK_ERROR" && errorCode != 0x00010000) ||
					 (xmlQualifiedName.Name == "S_FALSE" && errorCode != 1) ||
					 (xmlQualifiedName.Name == "E_FAIL" && errorCode != unchecked((int) 0x80004005)))
					// Not mapped, creating a faked name
					result = new XmlQualifiedName2(xmlQualifiedName.Name + $".0x{errorCode:X8}", xmlQualifiedName.Namespace);
			else
				result = new XmlQualifiedName2(xmlQualifiedName);
			return result;
		}

	} // class ImplementationUtilities

} // namespace BriviNex.EasyOpc.Implementation
