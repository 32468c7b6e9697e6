using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// Represents the method that will handle the <see cref="EasyDAClient.ItemChanged"/> event of <see cref="EasyDAClient"/>.
/// </summary>
/// <param name="sender">The <see cref="EasyDAClient"/>.</param>
/// <param name="e">An <see cref="EasyDAItemChangedEventArgs"/> object that contains the event data.</param>
#pragma warning disable BL0005 // Component constructor should not be public.
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "OPCF requirement.")]
[SuppressMessage("Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", Justification = "OPCF requirement.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "This does not apply to the constructor of an EventArgs subtype.")]
[SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "OPCF requirement.")]
public delegate void EasyDAItemChangedEventHandler([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs e);
#pragma warning restore BL0005 // Component constructor should not be public.
}
