namespace CADViewer.Pay.Service
{
    /// <summary>
    /// 会员转移结果
    /// </summary>
    public enum TransferState
    {
        Success,
        Failed
    }
}
