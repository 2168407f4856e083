/*
 * Saves and loads TargetInstallConfig records as JSON files in a "targets" folder under
 * ServiceConfigUtility.ServiceDir, one file per package and platform pair. The string overload
 * builds a config by copying the source and Sem_ fields from the loaded service config, then
 * passes it to the object overload to write. All three methods catch every exception and report
 * failure as false or null rather than throwing.
 */
using Newtonsoft.Json;
using System.IO;
using System.Windows.Media.Media3D;

namespace CADViewer.Utils.Notify
{
    public static class TargetInstaller
    {
        /// <summary>
        /// Writing overwrites any existing file for the same pair. CreateDirectory does nothing
        /// when the folder already exists.
        /// </summary>
        public static bool TrySaveTargetInstallConfig(TargetInstallConfig config)
        {
            try
            {
                var targetDir = Path.Combine(ServiceConfigUtility.ServiceDir, "targets");
                Directory.CreateDirectory(targetDir);
                // Package "app" and platform "x64" give a file named app_x64 with no extension;
                // both parts are used exactly as given.
                var targetFile = Path.Combine(targetDir, config.TargetPackage + "_" + config.TargetPlatform);
                File.WriteAllText(targetFile, JsonConvert.SerializeObject(config));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TrySaveTargetInstallConfig(string targetPackage, string targetPlatform)
        {
            try
            {
                // If LoadServiceConfig throws or returns null, the catch returns false and nothing
                // is written.
                var sourceConfig = ServiceConfigUtility.LoadServiceConfig();
                var config = new TargetInstallConfig
                {
                    TargetPackage = targetPackage,
                    TargetPlatform = targetPlatform,
                    SourcePackage = sourceConfig.SourcePackage,
                    SourcePlatform = sourceConfig.SourcePlatform,
                    Sem_ClickId = sourceConfig.Sem_ClickId,
                    Sem_CreativeId = sourceConfig.Sem_CreativeId,
                    Sem_GroupId = sourceConfig.Sem_GroupId,
                    Sem_Kid = sourceConfig.Sem_Kid,
                    Sem_PlanId = sourceConfig.Sem_PlanId,
                };

                return TrySaveTargetInstallConfig(config);
            }
            catch
            {
                return false;
            }
        }

        public static TargetInstallConfig TryLoadTargetInstallConfig(string targetPackage, string targetPlatform)
        {
            try
            {
                var targetDir = Path.Combine(ServiceConfigUtility.ServiceDir, "targets");
                // The folder is created even when only reading, so a load can leave an empty
                // targets directory behind.
                Directory.CreateDirectory(targetDir);
                var targetFile = Path.Combine(targetDir, targetPackage + "_" + targetPlatform);
                // A missing file returns null, the same result as a read or JSON failure, so
                // callers cannot tell these cases apart.
                if (!File.Exists(targetFile)) 
                    return null;

                var json = File.ReadAllText(targetFile);
                return JsonConvert.DeserializeObject<TargetInstallConfig>(json);
            }
            catch
            {
                return null;
            }
        }

    }
}
