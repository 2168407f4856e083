namespace CADViewer.Utils.Notify;

/// <summary>
/// 安装包更新参数
/// </summary>
public class ServiceInstallConfig
{
    /// <summary>
    /// 安装回传
    /// 小程序回传的key
    /// </summary>
    public string SourceName { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 安装包名
    /// </summary>
    public string SourcePackage { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 安装来源渠道
    /// </summary>
    public string SourcePlatform { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 计划ID
    /// </summary>
    public string Sem_PlanId { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 样式ID
    /// </summary>
    public string Sem_CreativeId { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 广告ID
    /// </summary>
    public string Sem_Kid { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 计划组ID
    /// </summary>
    public string Sem_GroupId { get; set; } = string.Empty;
    /// <summary>
    /// 安装回传
    /// 点击标识：广告点击链接的click_id
    /// </summary>
    public string Sem_ClickId { get; set; } = string.Empty;
}
