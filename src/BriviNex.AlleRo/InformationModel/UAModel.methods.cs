namespace BriviNex.EasyOpc.UA.InformationModel;

partial class UAModel
{
}
