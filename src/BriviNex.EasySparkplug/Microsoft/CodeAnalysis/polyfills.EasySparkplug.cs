// The global usings that the BriviNex.EasySparkplug sources assume.

global using System;
global using System.Collections.Generic;
global using Contract = System.Diagnostics.Contracts.Contract;
global using System.Linq;

// The tests start behind the licensing wrappers, on the internal providers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BriviNex.EasySparkplug.Tests")]
