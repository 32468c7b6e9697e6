// The global usings that the BriviNex.Mqtt sources assume.

global using System;
global using System.Collections.Generic;
global using System.Linq;
