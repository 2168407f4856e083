using System.Windows;
using CADViewer.ViewModels;
using CADViewer.Common.Model;

namespace CADViewer.Windows;

/// <summary>
/// Interaction logic for RecentDocView.xaml
/// </summary>
public partial class RecentDocView
{
    /// <summary>
    /// Shows the recent-documents list; the grid is read-only and users cannot add rows.
    /// </summary>
    public RecentDocView()
    {
        InitializeComponent();
    }
}
