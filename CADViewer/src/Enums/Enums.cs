namespace CADViewer.Enums
{
    /// <summary>
    /// The engine behind an open drawing. CADImport comes first, so it is the default engine.
    /// </summary>
    public enum SDKType
    {
        CADImport,
        CADViewerX,
        CAD3DViewer,
    }

    /// <summary>
    /// The toolbar's edit and mark modes.
    /// </summary>
    public enum CreatorType
    {
        Undetected,
        Translate,
        Image,
        Point,
        Line,
        Leader,
        Rectangle,
        Polyline,
        Pen,
        Cloud,
        Circle,
        Ellipse,
        Arc,
        Hatch,
        Text,
        MText,
    }

    /// <summary>
    /// Whether an open drawing differs from the file it was loaded from.
    /// </summary>
    public enum FileSaveStatus
    {
        Saved,
        Modified,
    }

    /// <summary>
    /// The image-edit menu entries (no entry is defined in this program).
    /// </summary>
    public enum ImageEditType
    {
    }
}
