#region Using directives

using Diag=System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;

#endregion


namespace BriviNex.BaseLib.Forms
{
}
