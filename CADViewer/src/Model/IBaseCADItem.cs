using CADViewer.Enums;

namespace CADViewer.Model
{
    /// <summary>
    /// One open drawing in a tab, whatever engine shows it. The content area's toolbars call these
    /// members on the selected tab.
    /// </summary>
    public interface IBaseCADItem
    {
        SDKType SDKType { get; }
        string FilePath { get; set; }
        string FileName { get; set; }

        bool Save();
        bool? SaveAs();
        void PrintView();
        void DoZoomIn();
        void DoZoomOut();
        void FitView();
        void ShowLayerForm();
        void SetEditMode(CreatorType creatorType);
        void DistanceMeasure();
        void AreaMeasure();
        void ChangeMarkVisible();
        void DeleteEntity();
        void Undo();
        void Redo();
        void Copy();
        void Paste();
        void SetBackgroundColor(System.Drawing.Color color);
        void SearchText(string keyWord);
        void SetWaterMark(string waterMark);
    }
}
