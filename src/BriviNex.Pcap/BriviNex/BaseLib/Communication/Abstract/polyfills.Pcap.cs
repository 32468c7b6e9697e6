// The global usings that the BriviNex.Pcap sources assume.

global using System;
global using System.Collections.Generic;
global using System.Diagnostics.CodeAnalysis;
global using JetBrains.Annotations;

// The channel files import this namespace, which holds nothing they use.
namespace BriviNex.BaseLib.Communication.Abstract
{
}
