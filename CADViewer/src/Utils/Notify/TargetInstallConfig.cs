/*
 * Adds the target package and platform to the fields inherited from ServiceInstallConfig.
 */
namespace CADViewer.Utils.Notify
{
    public class TargetInstallConfig: ServiceInstallConfig
    {
        public string TargetPackage { get; set; }
        public string TargetPlatform { get; set; }
    }
}
