/*
 * Sets and cancels the viewer's file associations under HKEY_CURRENT_USER\Software\Classes and
 * reads them back from the registry. Each test starts with the associations cancelled. Dispose
 * cancels both the normal and the Microsoft Store associations, and removes the placeholder exe if
 * the constructor made it. IsCadAssociatedChange is true while any extension it checks is not tied
 * to the viewer, and false once all of them are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Microsoft.Win32;
using Xunit;

namespace CADViewer.Tests.Common
{
    /// <summary>
    /// File associations on the per-user registry (Mono keeps its own HKEY_CURRENT_USER).
    /// </summary>
    public class CadFileAssociationTests : IDisposable
    {
        private const string Classes = @"HKEY_CURRENT_USER\Software\Classes\";
        private readonly string _exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CADViewer.exe");
        private readonly bool _createdExe;

        public CadFileAssociationTests()
        {
            // Associations are only written when the viewer sits beside the caller.
            if (!File.Exists(_exe))
            {
                // An empty file is enough, since only its presence beside the test binaries is
                // needed.
                File.WriteAllBytes(_exe, new byte[0]);
                _createdExe = true;
            }
            CadFileAssociation.CancelFileAssociation();
        }

        public void Dispose()
        {
            CadFileAssociation.CancelFileAssociation();
            CadFileAssociation.CancelMicrosoftStoreFileAssociation();
            if (_createdExe) File.Delete(_exe);
        }

        /// <summary>
        /// The ProgId an extension's class points at: the configured prefix followed by the
        /// extension, such as the prefix plus ".dwg".
        /// </summary>
        private static string ProgId(string ext) => AppStartConfig.Current.ProgIdPrefix + ext;

        [Fact]
        public void SetThenCancel_AssociatesEverySupportedFormatWithTheViewer()
        {
            // The constructor cancelled the associations, so a change is reported before they are
            // set.
            Assert.True(CadFileAssociation.IsCadAssociatedChange());

            CadFileAssociation.SetCadFileAssociation();

            Assert.False(CadFileAssociation.IsCadAssociatedChange());
            // Called with no list, the check covers the prompt's formats. With
            // SupportedFileFormats it covers every supported format.
            Assert.False(CadFileAssociation.IsCadAssociatedChange(CadFileAssociation.SupportedFileFormats));
            Assert.Equal(ProgId(".dwg"), Registry.GetValue(Classes + ".dwg", "", null));
            // The open command quotes both the exe path and %1, so paths with spaces pass as one
            // argument each.
            Assert.Equal($"\"{_exe}\" \"%1\"", Registry.GetValue(Classes + ProgId(".dwg") + @"\shell\open\command", "", null));

            CadFileAssociation.CancelFileAssociation();

            Assert.All(CadFileAssociation.SupportedFileFormats,
                ext => Assert.True(CadFileAssociation.IsCadAssociatedChange(new List<string> { ext })));
            Assert.Null(Registry.GetValue(Classes + ProgId(".dwg") + @"\shell\open\command", "", null));
        }

        [Fact]
        public void SetByConfig_AssociatesOnlyTheChosenFormats()
        {
            CadFileAssociation.SetCadFileAssociationByConfig(new List<string> { ".dwg", ".plt" });

            Assert.False(CadFileAssociation.IsCadAssociatedChange(new List<string> { ".dwg", ".plt" }));
            // .dxf and .dwf are in the prompt's list but were not chosen.
            Assert.True(CadFileAssociation.IsCadAssociatedChange());
        }

        [Fact]
        public void AnotherProgramTakingAnExtension_IsDetectedAsChanged()
        {
            CadFileAssociation.SetCadFileAssociation();

            Registry.SetValue(Classes + ".dxf", "", "OtherViewer.dxf");
            Assert.True(CadFileAssociation.IsCadAssociatedChange());

            // The user's pick in Explorer's "Open with" decides over the class.
            CadFileAssociation.SetCadFileAssociation();
            // The second Set restored .dxf, so the only difference left is the UserChoice ProgId
            // for .dwt.
            const string choice = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.dwt\UserChoice";
            Registry.SetValue(choice, "ProgId", "OtherViewer.dwt");
            try
            {
                Assert.True(CadFileAssociation.IsCadAssociatedChange());
            }
            finally
            {
                // The key is deleted even when the assert fails, so the pick never reaches other
                // tests. Once it is gone, no change is reported.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.dwt", false);
            }
            Assert.False(CadFileAssociation.IsCadAssociatedChange());
        }

        [Fact]
        public void MicrosoftStore_ListsTheViewerAsRecommendedAppWithoutTakingTheDefault()
        {
            CadFileAssociation.CancelMicrosoftStoreFileAssociation();
            Assert.False(CadFileAssociation.IsMicrosoftStoreCadAssociated());

            CadFileAssociation.SetMicrosoftStoreFileAssociation();

            Assert.True(CadFileAssociation.IsMicrosoftStoreCadAssociated());
            // The Store association registers the ProgId as an empty value under OpenWithProgids.
            // IsCadAssociatedChange stays true because the extension's default class is left
            // alone.
            Assert.Equal("", Registry.GetValue(Classes + @".dwg\OpenWithProgids", ProgId(".dwg"), null));
            Assert.True(CadFileAssociation.IsCadAssociatedChange());

            // Cancel returns true here, after an association was set.
            Assert.True(CadFileAssociation.CancelMicrosoftStoreFileAssociation());
            Assert.False(CadFileAssociation.IsMicrosoftStoreCadAssociated());
        }
    }
}
