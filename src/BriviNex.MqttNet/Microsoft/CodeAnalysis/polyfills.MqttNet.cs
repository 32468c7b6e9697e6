// The global usings that the BriviNex.MqttNet sources assume.

global using System;
global using System.Collections.Generic;
global using System.Threading;
global using System.Threading.Tasks;
global using JetBrains.Annotations;
global using BriviNex.BaseLib.Extensions.Internal;
