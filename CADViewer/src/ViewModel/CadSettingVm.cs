/*
 * Lets the user choose which CAD file extensions the app is associated with, then saves the
 * choice. The constructor reads the saved comma-separated extension list from the registry and
 * builds one checkable item per supported format. It reads the association and monitoring switches
 * from the local file store, and AB test values decide which options are shown. Apply writes
 * everything back, then either updates recommended-app entries or sets the associations directly,
 * depending on the publish platform, and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CADViewer.Common;
using CADViewer.Common.ABTest;
using CADViewer.Common.Helper;
using CADViewer.Common.Helper.Microsoft.RegHelper;
using CADViewer.Common.Model;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using Stores.Store;

namespace CADViewer.ViewModel
{
    internal class CadSettingVm: ViewModelBase
    {
        public ObservableCollection<FormatAssociation> CadExtensions { get; } = new ObservableCollection<FormatAssociation>();

        private bool _isAssociations;

        public bool IsAssociations
        {
            get => _isAssociations;
            set => Set(nameof(IsAssociations), ref _isAssociations, value);
        }
        
        private bool _monitorFilesAOpen;

        public bool MonitorFilesAOpen
        {
            get => _monitorFilesAOpen;
            set => Set(nameof(MonitorFilesAOpen), ref _monitorFilesAOpen, value);
        }
        
        private bool _isShowMonitorFilesAOpen = false;
        public bool IsShowMonitorFilesAOpen
        {
            get => _isShowMonitorFilesAOpen;
            set => Set(nameof(IsShowMonitorFilesAOpen), ref _isShowMonitorFilesAOpen, value);
        }
        
        private bool _isRecommend;
        public bool IsRecommend
        {
            get => _isRecommend;
            set => Set(nameof(IsRecommend), ref _isRecommend, value);
        }

        private bool _isShowFileAssociation;
        public bool IsShowFileAssociation
        {
            get => _isShowFileAssociation;
            set => Set(nameof(IsShowFileAssociation), ref _isShowFileAssociation, value);
        }
        
        private bool _isShowRecommend;
        public bool IsShowRecommend
        {
            get => _isShowRecommend;
            set => Set(nameof(IsShowRecommend), ref _isShowRecommend, value);
        }

        public RelayCommand AllSelectCommand { get;set;}

        public RelayCommand CancelAllSelectCommand { get;set;}

        public RelayCommand ResetCommand { get; set; }
        
        public RelayCommand ApplyCommand { get; set; }

        public CadSettingVm()
        {
            AllSelectCommand = new RelayCommand(AllSelect);
            CancelAllSelectCommand = new RelayCommand(CancelAllSelect);
            ResetCommand = new RelayCommand(OnReset);
            ApplyCommand = new RelayCommand(OnApply);
            IsShowFileAssociation = (Common.ABTest.ABTestInfo.CurrentQhuFileAssociation == Common.ABTest.FileAssociate.Open);
            // A missing value yields an empty string, so every format starts unchecked.
            // RemoveEmptyEntries drops blanks, so "dwg,,dxf" checks dwg and dxf. The match is
            // exact and case-sensitive.
            var currentExts = RegistryHelper.GetKeyValue<string>(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, "");
            var list = currentExts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var format in CadFileAssociation.SupportedFileFormats)
            {
                this.CadExtensions.Add(new FormatAssociation()
                {
                    Extension = format,
                    IsChecked = list.Contains(format)
                });
            }

            this.IsAssociations = Stores.Store.LocalFileStore.Instance.Get<bool>(RegistryHelper.IsOpenCadAssociation, false);
            // The monitor switch is only read, with a default of true, when the option is shown.
            // Otherwise it stays false, and Apply stores that false.
            if (Common.ABTest.ABTestInfo.MonitoringFileAndOpen20260107Role == MonitoringFileAndOpen20260107Type.Open)
            {
                this.IsShowMonitorFilesAOpen = true;
                this.MonitorFilesAOpen = Stores.Store.LocalFileStore.Instance.Get<bool>(RegistryHelper.MonitorFilesAOpen, true);
            }
        }
        private void AllSelect()
        {
            foreach (var cadExtension in this.CadExtensions)
            {
                cadExtension.IsChecked = true;
            }
        }

        private void CancelAllSelect()
        {
            foreach (var cadExtension in this.CadExtensions)
            {
                cadExtension.IsChecked = false;
            }
        }

        /// <summary>
        /// Checks every format and turns both switches on. Nothing is stored until Apply runs.
        /// </summary>
        private void OnReset()
        {
            foreach (var cadExtension in this.CadExtensions)
            {
                cadExtension.IsChecked = true;
            }

            this.IsAssociations = true;
            this.IsRecommend = true;
        }

        private void OnApply()
        {
            // Both lists come from the same pass over CadExtensions, so each format lands in
            // exactly one of them. For example, with only dwg checked, "dwg" is written and every
            // other format goes to the unchecked list.
            List<string> checkedExts = this.CadExtensions.Where(x => x.IsChecked).Select(c=>c.Extension).ToList();
            List<string> uncheckedExts = this.CadExtensions.Where(x => !x.IsChecked).Select(c=>c.Extension).ToList();
            RegistryHelper.SetKeyValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, string.Join(",", checkedExts));
            Stores.Store.LocalFileStore.Instance.Set(RegistryHelper.MonitorFilesAOpen, this.MonitorFilesAOpen);
            Stores.Store.LocalFileStore.Instance.Set(RegistryHelper.IsOpenCadAssociation, IsAssociations);
            // On the Microsoft platform, unchecked formats are reset before checked ones are set,
            // and icons are refreshed afterwards. Elsewhere, all associations are cancelled first
            // and then set again for the checked list only.
            if (AppManager.Current.AppInfo.Platform == PublishPlatform.Microsoft)
            {
                RecommendAppManager.ResetRecommendAppForExts(uncheckedExts.ToArray());
                RecommendAppManager.SetRecommendAppForExts(checkedExts.ToArray());
                CADFileAssociationHelper.FlushIcons();
            }
            else
            {
                CadFileAssociation.CancelFileAssociation();
                CadFileAssociation.SetCadFileAssociationByConfig(checkedExts);
            }
            // The view closes only after every store and association call has returned.
            CloseView(true);
        }

    }
}
