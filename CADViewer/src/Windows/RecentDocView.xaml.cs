/*
 * Shows recent documents through the shared view model instance. On each Loaded, that instance
 * gets the event first and then runs its load command.
 */
using System.Windows;
using CADViewer.Common.Model;
using CADViewer.ViewModel;

namespace CADViewer.Windows;

/// <summary>
/// Interaction logic for RecentDocView.xaml
/// </summary>
public partial class RecentDocView
{
    public RecentDocView()
    {
        InitializeComponent();
        Loaded += (sender, e) =>
        {
            RecentDocViewModel.Current.Loaded(sender, e);
            RecentDocViewModel.Current.OnLoadCommand.Execute(null);
        };
    }
}
