/*
 * Holds a user's account data, their subscription state and a function id paired with a number.
 * All three classes are plain properties with no checks or change notification.
 */
namespace Torlavex.Models.App
{
    public class User
    {
        public string UserName { get; set; }

        public string JsonToken { get; set; }

        public string LoginId { get; set; }

        public string DeviceUserId { get; set; }

        public bool IsVip { get; set; }

        public bool IsTrialVip { get; set; }

        public bool IsPermanentVip { get; set; }

        public bool IsSubscribe { get; set; }

        public AccountType AccountType { get; set; }

        /// <summary>
        /// Nothing here creates it, so it stays null until assigned.
        /// </summary>
        public SignInfo SignInfo { get; set; }
    }

    /// <summary>
    /// Subscription (recurring charge) state of a user.
    /// </summary>
    public class SignInfo
    {
        public bool IsSign { get; set; }
    }

    public class UserFunctionItem
    {
        public string FunctionId { get; set; }

        public int UseNumber { get; set; }
    }
}
