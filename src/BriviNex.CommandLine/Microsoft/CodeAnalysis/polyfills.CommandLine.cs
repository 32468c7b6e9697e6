// The global usings that the BriviNex.CommandLine sources assume.

global using BriviNex.BaseLib.Interaction.Extensions;
