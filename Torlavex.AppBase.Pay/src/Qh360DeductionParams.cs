using Torlavex.Qh360Sdk.Models;

namespace Torlavex.AppBase.Pay
{
    /// <summary>
    /// VIP连续订阅参数
    /// </summary>
    public class Qh360DeductionParams
    {
        /// <summary>
        /// 扣费周期类型，取值说明： 1-按天扣款，2-按周扣款，3-按月扣款
        /// </summary>
        public Qh360DeductionType DeductionType { get; set; }

        /// <summary>
        /// 扣费周期，跟deduction_type配合使用，deduction_type取值1时，取值范围为2-100；deduction_type取值为3时，取值范围为2-12
        /// </summary>
        public uint DeductionPeriod { get; set; }

        /// <summary>
        /// 扣费金额,最低10元，单位为分
        /// </summary>
        public uint DeductionAmount { get; set; }

        /// <summary>
        /// 首次扣费日期时间，格式yyyyMMddHHmmss
        /// </summary>
        public string FirstDeductionTime { get; set; }
    }
}
