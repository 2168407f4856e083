namespace CADViewerXLib;

/// <summary>
/// The CADViewerX control's event sink (its source interface). The dispinterface's IID and DispIds
/// are in the installed OCX's type library, not in this repo.
/// </summary>
public interface _CADViewerXEvents
{
    void OnFileOpen(string displayString);
    void OnFileProgress(int percent, int progressPos);
    void OnSelectBox(string boxValue);
    void OnInit();
    void OnObjectClicked(int objType, int objKeyId);
    void OnViewClicked(double x, double y);
    void OnFileOpenReady(string dwgFile);
}
