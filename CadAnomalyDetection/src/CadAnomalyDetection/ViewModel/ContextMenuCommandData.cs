/*
 * Plain data pairing a command name with its argument strings.
 */
namespace CadAnomalyDetection.ViewModel
{
    class ContextMenuCommandData
    {
        public ContextMenuCommandData() { }
        public string Command { get; set; }
        public string[] Arguments { get; set; }
    }
}
