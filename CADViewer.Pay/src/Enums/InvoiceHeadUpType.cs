namespace CADViewer.Pay.Enums
{
    /// <summary>
    /// 发票抬头类型
    /// </summary>
    public enum InvoiceHeadUpType
    {
        /// <summary>个人</summary>
        Personal,
        /// <summary>企业</summary>
        Company
    }
}
