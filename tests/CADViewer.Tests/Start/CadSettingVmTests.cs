/*
 * Builds the settings screen's view model by reflection and checks what it shows from the saved
 * association list in the registry and the switches in the local store, under set A/B roles. The
 * constructor points the local store at a fresh folder and puts the test in the Open association
 * and monitoring groups. Dispose puts back the registry value that was there before, or removes
 * it, then resets both roles and deletes the folder. Tests that need other roles set them before
 * creating the view model.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CADViewer.Common.ABTest;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using Microsoft.Win32;
using Stores.Store;
using Xunit;

namespace CADViewer.Tests.Start
{
    /// <summary>
    /// The settings screen's view model over the registry (Mono keeps its own
    /// HKEY_CURRENT_USER) and the local store. Apply ends in CloseView, which needs WPF: not run here.
    /// </summary>
    public class CadSettingVmTests : IDisposable
    {
        private readonly string _workspace = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read once, before any test writes the value, so Dispose can restore it; null means there
        /// was no value.
        /// </summary>
        private readonly object _savedAssociation = Registry.GetValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, null);

        public CadSettingVmTests()
        {
            LocalFileStore.Instance.SetWorkspace(_workspace);
            ABTestInfo.CurrentQhuFileAssociation = FileAssociate.Open;
            ABTestInfo.MonitoringFileAndOpen20260107Role = MonitoringFileAndOpen20260107Type.Open;
        }

        public void Dispose()
        {
            if (_savedAssociation != null)
            {
                Registry.SetValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, _savedAssociation);
            }
            else
            {
                // With no earlier value, the test's value is deleted instead. The
                // HKEY_CURRENT_USER\ prefix is cut off because OpenSubKey on CurrentUser takes a
                // path relative to that hive, so AppRegPath must start with it. The key is opened
                // writable so the value can be deleted.
                using (var key = Registry.CurrentUser.OpenSubKey(AppStartConfig.Current.AppRegPath.Substring(@"HKEY_CURRENT_USER\".Length), true))
                {
                    // The null check covers a missing key, and false keeps DeleteValue from
                    // throwing when the value is absent.
                    key?.DeleteValue(RegistryHelper.CadAssociation, false);
                }
            }
            ABTestInfo.CurrentQhuFileAssociation = FileAssociate.Default;
            ABTestInfo.MonitoringFileAndOpen20260107Role = MonitoringFileAndOpen20260107Type.Contrast;
            Directory.Delete(_workspace, true);
        }

        // The view model is internal to CADViewer.
        private static object NewSettings()
        {
            // The type is found by its full name in the CADViewer assembly. If that name does not
            // match, GetType returns null and CreateInstance throws.
            var type = typeof(CADViewer.Program).Assembly.GetType("CADViewer.ViewModel.CadSettingVm");
            // Passing true lets CreateInstance use a non-public parameterless constructor.
            return Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Reads a public instance property by name and casts it. A wrong name gives a null
        /// PropertyInfo and a NullReferenceException, and a wrong type gives an
        /// InvalidCastException.
        /// </summary>
        private static T Get<T>(object vm, string name) => (T)vm.GetType().GetProperty(name).GetValue(vm);

        private static string[] Checked(object vm)
        {
            // Returns the checked extensions in the collection's order, not the order saved in the
            // registry, which is why .dxf comes before .dwg below.
            return Get<ObservableCollection<FormatAssociation>>(vm, "CadExtensions").Where(x => x.IsChecked).Select(x => x.Extension).ToArray();
        }

        [Fact]
        public void Opening_ShowsTheSavedExtensionsAndSwitches()
        {
            Registry.SetValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, ".dwg,,.dxf,.DWT");
            LocalFileStore.Instance.Set(RegistryHelper.IsOpenCadAssociation, true);
            LocalFileStore.Instance.Set(RegistryHelper.MonitorFilesAOpen, false);

            var vm = NewSettings();

            // Empty segments are dropped; the match is exact, so ".DWT" checks nothing.
            Assert.Equal(new[] { ".dxf", ".dwg" }, Checked(vm));
            Assert.True(Get<bool>(vm, "IsShowFileAssociation"));
            Assert.True(Get<bool>(vm, "IsAssociations"));
            Assert.True(Get<bool>(vm, "IsShowMonitorFilesAOpen"));
            Assert.False(Get<bool>(vm, "MonitorFilesAOpen"));
        }

        [Fact]
        public void OutsideTheWatchGroup_WatchAndOpenIsHiddenAndOff()
        {
            ABTestInfo.MonitoringFileAndOpen20260107Role = MonitoringFileAndOpen20260107Type.Contrast;
            ABTestInfo.CurrentQhuFileAssociation = FileAssociate.Default;
            // The store says on, yet outside the group the switch reads off, so the role wins over
            // the saved setting.
            LocalFileStore.Instance.Set(RegistryHelper.MonitorFilesAOpen, true);

            var vm = NewSettings();

            Assert.False(Get<bool>(vm, "IsShowMonitorFilesAOpen"));
            Assert.False(Get<bool>(vm, "MonitorFilesAOpen"));
            Assert.False(Get<bool>(vm, "IsShowFileAssociation"));
        }

        [Fact]
        public void Reset_ChecksEverythingAndSavesNothing()
        {
            Registry.SetValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, ".dwg");
            var vm = NewSettings();

            // Reset changes only the view model: the asserts below show the registry still holds
            // .dwg and the local store gets no association entry.
            Get<ICommand>(vm, "ResetCommand").Execute(null);

            // Every extension in the collection is checked after the reset, however many there
            // are.
            Assert.Equal(Get<ObservableCollection<FormatAssociation>>(vm, "CadExtensions").Count, Checked(vm).Length);
            Assert.True(Get<bool>(vm, "IsAssociations"));
            Assert.True(Get<bool>(vm, "IsRecommend"));
            Assert.Equal(".dwg", Registry.GetValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, null));
            Assert.False(LocalFileStore.Instance.Exists(RegistryHelper.IsOpenCadAssociation));
        }
    }
}
