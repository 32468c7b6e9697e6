using BriviNex.EasyOpc.UA;

namespace OPCWrapper
{
public static class SimpleWrapper
{
    private static EasyUAClient s_easyUAClient;

    private static void SpawnOPCClient()
    {
       // Each call replaces the shared static client without disposing the previous one.
       s_easyUAClient = new EasyUAClient();
    }

    private static void SpawnADSelector()
    {
        // A const keeps Allowed and Default object types identical, so only users can be picked.
        const Tulpep.ActiveDirectoryObjectPicker.ObjectTypes objectType = Tulpep.ActiveDirectoryObjectPicker.ObjectTypes.Users;

        using (var dialog = new Tulpep.ActiveDirectoryObjectPicker.DirectoryObjectPickerDialog
        {
            AllowedObjectTypes = objectType,
            DefaultObjectTypes = objectType,
            AllowedLocations = Tulpep.ActiveDirectoryObjectPicker.Locations.JoinedDomain
                | Tulpep.ActiveDirectoryObjectPicker.Locations.EnterpriseDomain
                | Tulpep.ActiveDirectoryObjectPicker.Locations.GlobalCatalog
                | Tulpep.ActiveDirectoryObjectPicker.Locations.ExternalDomain,
            DefaultLocations = Tulpep.ActiveDirectoryObjectPicker.Locations.JoinedDomain,
            MultiSelect = true,
            TargetComputer = string.Empty,
            SkipDomainControllerCheck = true,
            ShowAdvancedView = true
        })
        {
            // Result is not read and selected objects are not taken from the dialog, so the
            // picker's outcome is discarded once the using block disposes it.
            var result = dialog.ShowDialog();
        }
    }
}
}
