using CADViewer.Common.Mvvm;

namespace CADViewer.Common.Model
{
    /// <summary>
    /// One file extension on the association settings, and whether it is ticked.
    /// </summary>
    public class FormatAssociation : ViewModelBase
    {
        private string _extension;
        public string Extension
        {
            get => _extension;
            set => Set(ref _extension, value);
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set => Set(ref _isChecked, value);
        }
    }
}
