using Newtonsoft.Json;
using System;
using System.IO;

namespace CADViewer.Utils.Notify;

/// <summary>
/// The install-notify service's folder on this machine and its source record (ServiceInstallConfig),
/// from which TargetInstaller copies the source fields into each target record.
/// </summary>
public static class ServiceConfigUtility
{
    /// <summary>
    /// Shared by every user of the machine: ProgramData\CADViewer\Service.
    /// </summary>
    public static string ServiceDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CADViewer", "Service");

    /// <summary>
    /// Reads ServiceDir\config (JSON); throws when it is missing or unreadable.
    /// </summary>
    public static ServiceInstallConfig LoadServiceConfig()
    {
        return JsonConvert.DeserializeObject<ServiceInstallConfig>(File.ReadAllText(Path.Combine(ServiceDir, "config")));
    }
}
