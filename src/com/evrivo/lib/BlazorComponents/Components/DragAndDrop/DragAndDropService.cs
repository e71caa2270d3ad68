/*
 * Holds one drag at a time: StartDrag records the payload and zone, Accepts compares a zone with
 * the recorded one, and ClearData removes the payload but keeps the zone.
 */
namespace com.evrivo.lib.BlazorComponents.Components.DragAndDrop;

public class DragAndDropService
{
    public object Data { get; set; }
    public string Zone { get; set; }

    public void StartDrag(object data, string zone)
    {
        Data = data;
        Zone = zone;
    }

    public bool Accepts(string zone)
    {
        return Zone == zone;
    }

    public void ClearData()
    {
        Data = null;
    }
}
