/*
 * Holds a user's profile (ID, name, avatar image, membership flags and expiry) as properties whose
 * setters all pass their own name, backing field, new value and false to ViewModelBase.Set, so any
 * change handling lives in that base method.
 */
using CADViewer.Common.Mvvm;

namespace CADViewer.Common.Model
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo : ViewModelBase
    {
        private string _id;
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get => _id;
            // The name passed must match the property; nameof keeps it correct if the property is
            // renamed.
            set => Set(nameof(ID), ref _id, value, false);
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string _name;
        public string Name
        {
            get => _name;
            set => Set(nameof(Name), ref _name, value, false);
        }

        private string _headImage;
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImage
        {
            get => _headImage;
            set => Set(nameof(HeadImage), ref _headImage, value, false);
        }

        /// <summary>
        /// IsVIP and IsForeverVIP are separate flags, and nothing here keeps them consistent, so
        /// callers set both.
        /// </summary>
        private bool _isVIP;
        /// <summary>
        /// 会员
        /// </summary>
        public bool IsVIP
        {
            get => _isVIP;
            set => Set(nameof(IsVIP), ref _isVIP, value, false);
        }
        private bool _isForeverVIP;
        /// <summary>
        /// 永久会员
        /// </summary>
        public bool IsForeverVIP
        {
            get => _isForeverVIP;
            set => Set(nameof(IsForeverVIP), ref _isForeverVIP, value, false);
        }

        /// <summary>
        /// Expiry is kept as a string rather than a DateTime, so any parsing or formatting happens
        /// outside this class.
        /// </summary>
        private string _vipExpired;
        /// <summary>
        /// 会员过期时间
        /// </summary>
        public string VipExpired
        {
            get => _vipExpired;
            set => Set(nameof(VipExpired), ref _vipExpired, value, false);
        }
    }
}
