namespace CADViewer.Pay.Enums
{
    /// <summary>
    /// 发票类型
    /// </summary>
    public enum InvoiceType
    {
        /// <summary>普通发票</summary>
        GeneralTicket,
        /// <summary>专用发票</summary>
        SpecialTicket
    }
}
