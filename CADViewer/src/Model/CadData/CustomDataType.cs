namespace CADViewer.Model.CadData
{
    /// <summary>
    /// The kind of a user mark kept in CustomCadData.
    /// </summary>
    public enum CustomDataType
    {
        AreaMdimension,
    }
}
