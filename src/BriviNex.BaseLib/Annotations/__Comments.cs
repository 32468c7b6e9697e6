using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Xml.Serialization;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Annotations
{
}
