using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.UA.Analysis;

namespace BriviNex.EasyOpc.UA.ValueDomains;

/// <summary>Represents the domain of all values representing a UA endpoint scheme.</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ValueAnalyzer(typeof(UAEndpointSchemeValueAnalyzer))]
public class UAEndpointSchemeValueDomain : UriSchemeValueDomain
{
}
