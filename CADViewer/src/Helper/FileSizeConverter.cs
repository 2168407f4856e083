namespace CADViewer.Helper
{
    public static class FileSizeConverter
    {
        /// <summary>
        /// Bytes as B, KB, MB or GB with at most one decimal, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string GetFormattedSize(long length)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };
            int order = 0;
            double size = length;
            while (size >= 1024 && order < sizes.Length - 1)
            {
                size /= 1024;
                order++;
            }
            return $"{size:0.#} {sizes[order]}";
        }
    }
}
