// The client-job tests drive the engine-level client and the inner implementations of the specialized clients,
// beneath the licensing wrappers of the public components.

using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BriviNex.AlleRoComponents.Tests")]
// UABinder (in BriviNex.AlleRoComponents) sets the licence option its UAClientMapper checks (OptionName).
[assembly: InternalsVisibleTo("BriviNex.AlleRoComponents")]
