using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;

namespace devDept.CustomControls
{
    /// <summary>
    /// The 3D export formats the engine writes: the save dialog's filter and the writer for a file
    /// name.
    /// </summary>
    internal static class ImportExportHelper
    {
        /// <summary>
        /// The filter entries of the writable formats among those asked for (meshes: STL and OBJ).
        /// </summary>
        public static string GetExportFilter(exportFormats formats)
        {
            if ((formats & exportFormats.Mesh) == 0)
            {
                return string.Empty;
            }
            return "STereoLithography (*.stl)|*.stl|WaveFront OBJ (*.obj)|*.obj";
        }

        /// <summary>
        /// The work unit that writes the model to fileName, by its extension; null for a format the
        /// engine does not write.
        /// </summary>
        public static WorkUnit GetExportWriter(string fileName, Design design)
        {
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".stl":
                    return new WriteSTL(design, fileName);
                case ".obj":
                    return new WriteOBJ(design, fileName);
                default:
                    return null;
            }
        }
    }
}
