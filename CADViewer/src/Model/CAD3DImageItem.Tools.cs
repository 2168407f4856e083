using CADViewer.Enums;

namespace CADViewer.Model
{
    /// <summary>
    /// The 2D tools of IBaseCADItem have no counterpart on a 3D model: they do nothing here, and Save
    /// writes nothing (a 3D model is exported through SaveAs).
    /// </summary>
    partial class CAD3DImageItem
    {
        public bool Save()
        {
            return false;
        }

        public void ShowLayerForm()
        {
        }

        public void SetEditMode(CreatorType creatorType)
        {
        }

        public void DistanceMeasure()
        {
        }

        public void AreaMeasure()
        {
        }

        public void ChangeMarkVisible()
        {
        }

        public void DeleteEntity()
        {
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        public void SearchText(string keyWord)
        {
        }

        public void SetWaterMark(string waterMark)
        {
        }
    }
}
