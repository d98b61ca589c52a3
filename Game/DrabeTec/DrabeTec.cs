/// <summary>
/// The namespace that HttpServiceAction and XmlServiceResponse import. Nothing of the game lives in it.
/// </summary>
namespace DrabeTec {
}
