// The global usings that the BriviNex.ServerOpcUA sources assume.

global using System;
global using System.Collections.Generic;
global using System.Diagnostics;
global using System.Linq;
global using JetBrains.Annotations;
global using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
global using BriviNex.BaseLib.Extensions.Internal;
global using BriviNex.BaseLib.Diagnostics;
