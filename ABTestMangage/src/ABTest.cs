/*
 * Assigns users to A/B experiment groups by a weighted random draw from a downloaded config, and
 * stores each assignment in the registry so later calls return the same group. Initialize must run
 * first: it stores the registry key, config URL and local path, loads the config through
 * Downloader, and sets the flag that the three lookup methods check. Each lookup reads the
 * registry value named after the test, draws a group only when that value is missing, writes the
 * result back and parses it into the caller's enum. The three lookups differ only in who may be
 * drawn: new users, old users, or everyone.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ABTestMangage
{
	public static class ABTest
    {
        /// <summary>
        /// Full key name passed to every Registry.GetValue and SetValue call; each test is stored
        /// as one value under it, named by the test name.
        /// </summary>
        public static string RegPath;
        public static string DownLoadUrl; //a/b实验config配置的七牛云连接
        public static string SavePath;//安装路径

        /// <summary>
        /// Set only after the download call returns, so if Downloader throws, the flag stays false
        /// and every lookup keeps throwing.
        /// </summary>
        public static bool IsInitialize;

        public static string PriceDownLoadUrl; //a/b实验config配置的七牛云连接
        public static string PriceSavePath;//安装路径

        /// <param name="regPath">保存注册表的位置，格式如：SOFTWARE\\...\\ABTest,结尾不用加\\</param>
        /// <param name="downLoadUrl">ABTest.config的下载地址</param>
        /// <param name="savePath">ABTest.config文件在电脑的存储路径</param>
        public static void Initialize(string regPath, string downLoadUrl, string savePath)
        {
            // All three settings are required; any null or empty one throws before any state is
            // changed.
            if (string.IsNullOrEmpty(regPath) || string.IsNullOrEmpty(downLoadUrl) || string.IsNullOrEmpty(savePath))
            {
                throw new Exception("A/B实验初始化所需参数不能为空");
            }
            RegPath = regPath;
            DownLoadUrl = downLoadUrl;
            SavePath = savePath;

            // Only Item1 of the returned tuple is kept; if it is null, the ABGroupInstance getter
            // retries the download on its next access.
            abGroupInstance = Downloader.DownLoadConfigFromQny<ABGroup>(DownLoadUrl, SavePath).Item1;
            IsInitialize = true;
        }
        private static ABGroup abGroupInstance;

        public static Enums NewUserGetRoleGroup<Enums>(string testName, bool isNewUser) where Enums : struct, Enum
        {
            if (!IsInitialize)
            {
                throw new Exception("请先调用Initialize初始化");
            }
            // Null when the key or value does not exist. Any stored value, including a stored
            // fallback, is reused, so a user is never drawn twice.
            string value = Registry.GetValue(RegPath, testName, null)?.ToString();
            if (value == null)
            {
                if (isNewUser)
                {
                    // A null config or a null group list makes the lifted comparison false, so the
                    // draw is skipped and the enum default is used.
                    if (ABGroupInstance?.ABGroups?.Count() > 0)
                    {
                        // Only the first entry with this test name and IsOpen equal to 1 is used;
                        // a closed or absent test leaves value null.
                        var groupDetail = ABGroupInstance?.ABGroups?.FirstOrDefault(x => x.ABTestName == testName && x.IsOpen == 1);

                        if (groupDetail != null)
                        {
                            if (groupDetail.Weights?.Count() > 0)
                            {
                                // Weights become integer hundredths, e.g. 0.3 and 0.7 give 30 + 70
                                // = 100.
                                int sum = groupDetail.Weights.Aggregate(0, (all, next) => all += (int)Math.Round(next.Weight * 100, 0));

                                // Yields 0 to sum-1. If every weight rounds to zero, sum is 0 and
                                // Next returns 0; no running total then exceeds it, so the enum
                                // default is used.
                                int random = new Random(Guid.NewGuid().GetHashCode()).Next(0, sum);

                                Console.WriteLine("随机数：" + random);

                                int total = 0;

                                // Walks running totals: with weights 30 and 70, a draw of 0 to 29
                                // picks the first group and 30 to 99 picks the second. A
                                // zero-weight group never raises the total, so it is never picked.
                                foreach (var item in groupDetail.Weights)
                                {
                                    total += (int)Math.Round(item.Weight * 100, 0);

                                    if (total > random)
                                    {
                                        value = item.ABGroupName;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Falls back to the name of the enum's zero value when no group was drawn.
            value = value ?? default(Enums).ToString();

            // The fallback is stored too, so a user who was skipped keeps the default even if the
            // test opens later or they become eligible.
            Registry.SetValue(RegPath, testName, value);

            // Case-insensitive parse; a group name that matches no enum member returns the
            // default, while the raw name stays in the registry.
            if (!Enum.TryParse(value, true, out Enums role))
            {
                return default(Enums);
            }

            return role;
        }

        /// <summary>
        /// Same flow as the new-user lookup, except that a draw happens only when isNewUser is
        /// false.
        /// </summary>
        public static Enums OldUserGetRoleGroup<Enums>(string testName, bool isNewUser) where Enums : struct, Enum
        {
            if (!IsInitialize)
            {
                throw new Exception("请先调用Initialize初始化");
            }
            string value = Registry.GetValue(RegPath, testName, null)?.ToString();
            if (value == null)
            {
                if (isNewUser==false)
                {
                    if (ABGroupInstance?.ABGroups?.Count() > 0)
                    {
                        var groupDetail = ABGroupInstance?.ABGroups?.FirstOrDefault(x => x.ABTestName == testName && x.IsOpen == 1);

                        if (groupDetail != null)
                        {
                            if (groupDetail.Weights?.Count() > 0)
                            {
                                int sum = groupDetail.Weights.Aggregate(0, (all, next) => all += (int)Math.Round(next.Weight * 100, 0));

                                int random = new Random(Guid.NewGuid().GetHashCode()).Next(0, sum);

                                Console.WriteLine("随机数：" + random);

                                int total = 0;

                                foreach (var item in groupDetail.Weights)
                                {
                                    total += (int)Math.Round(item.Weight * 100, 0);

                                    if (total > random)
                                    {
                                        value = item.ABGroupName;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            value = value ?? default(Enums).ToString();

            Registry.SetValue(RegPath, testName, value);

            if (!Enum.TryParse(value, true, out Enums role))
            {
                return default(Enums);
            }

            return role;
        }


        /// <summary>
        /// Same flow without the eligibility check: any user with no stored value is drawn.
        /// </summary>
        public static Enums AllUserGetRoleGroup<Enums>(string testName) where Enums : struct, Enum
        {
            if (!IsInitialize)
            {
                throw new Exception("请先调用Initialize初始化");
            }
            string value = Registry.GetValue(RegPath, testName, null)?.ToString();
            if (value == null)
            {
                if (ABGroupInstance?.ABGroups?.Count() > 0)
                {
                    var groupDetail = ABGroupInstance?.ABGroups?.FirstOrDefault(x => x.ABTestName == testName && x.IsOpen == 1);

                    if (groupDetail != null)
                    {
                        if (groupDetail.Weights?.Count() > 0)
                        {
                            int sum = groupDetail.Weights.Aggregate(0, (all, next) => all += (int)Math.Round(next.Weight * 100, 0));

                            int random = new Random(Guid.NewGuid().GetHashCode()).Next(0, sum);

                            Console.WriteLine("随机数：" + random);

                            int total = 0;

                            foreach (var item in groupDetail.Weights)
                            {
                                total += (int)Math.Round(item.Weight * 100, 0);

                                if (total > random)
                                {
                                    value = item.ABGroupName;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            value = value ?? default(Enums).ToString();

            Registry.SetValue(RegPath, testName, value);

            if (!Enum.TryParse(value, true, out Enums role))
            {
                return default(Enums);
            }

            return role;
        }

        /// <summary>
        /// Lazily loads the config when it is still null, so a failed or empty load in Initialize
        /// is retried on each access.
        /// </summary>
        public static ABGroup ABGroupInstance
        {
            get
            {
                if (abGroupInstance == null)
                {
                    abGroupInstance = Downloader.DownLoadConfigFromQny<ABGroup>(DownLoadUrl, SavePath).Item1;
                }
                return abGroupInstance;
            }
        }


        /// <summary>
        /// Root of the config; ABGroups holds one entry per experiment and is searched by test
        /// name.
        /// </summary>
        public class ABGroup
        {
            public ABGroupDetail[] ABGroups { get; set; }
        }

        public class ABGroupDetail
        {
            /// <summary>
            /// A/B实验名
            /// </summary>
            public string ABTestName { get; set; }
            /// <summary>
            /// A/B实验组
            /// </summary>
            public string[] ABGroups { get; set; }
            /// <summary>
            /// 是否开启A/B测试
            /// 1->开启
            /// 0->不开启
            /// </summary>
            public int IsOpen { get; set; }

            /// <summary>
            /// Order matters, because the draw picks the first group whose running total exceeds
            /// the random number.
            /// </summary>
            public GroupWeight[] Weights { get; set; }
        }

        public class GroupWeight
        {
            /// <summary>
            /// A/B实验组
            /// </summary>
            public string ABGroupName { get; set; }
            /// <summary>
            /// 分配比例 
            /// 取值范围0.0～1.0
            /// </summary>
            public double Weight { get; set; }
        }
    }
}
