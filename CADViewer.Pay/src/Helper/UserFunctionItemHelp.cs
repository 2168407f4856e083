/*
 * Counts and spends usage allowances made of a user score plus the UseNumber of each
 * UserFunctionItem. GetRemainingTimes sums them for display. ProcessConsumption spends the score
 * first, then the items, largest UseNumber first, calling FunctionCountEx for each item it draws
 * from.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlavex.AppBase;
using Torlavex.AppBase.Account;
using Torlavex.Models.App;

namespace CADViewer.Pay.Helper;

public class UserFunctionItemHelp
{
    public static int GetRemainingTimes(object data)
    {
        var times = QueryUserScore();
        if (data is UserFunctionItem[] list)
        {
            // Example: score 0 and items with UseNumber 5 and 3 give 8; a value that is not an
            // array adds nothing.
            times += list.Sum(x => x.UseNumber);
        }
        return times;
    }
    
    // 处理扣减，总共需要扣减requiredUses次
    public static async Task<bool> ProcessConsumption(UserFunctionItem[] items, int requiredUses)
    {
        if (items?.Length > 0)
        {
            // The score step runs only when items is non-empty; null or empty items return false
            // at once.
            int remainingUses = requiredUses;

            // 首先扣除积分
            int score = QueryUserScore();
            int pointsToDeduct = Math.Min(score, requiredUses);
            score -= pointsToDeduct;
            SaveUserScore(score);
            remainingUses -= pointsToDeduct;

            // 如果积分已经足够，直接返回
            if (remainingUses <= 0)
            {
                return true;
            }

            // 处理UserFunctionItem，按扣减量排序
            foreach (var item in items.OrderByDescending(i => i.UseNumber))
            {
                if (remainingUses <= 0)
                    break;

                if (item.UseNumber > 0)
                {
                    // 计算这次扣减的量
                    int usesToConsume = Math.Min(item.UseNumber, remainingUses);

                    // 调用扣减函数
                    await FunctionCountEx.ReduceFunctionCountAsync(AppManager.Current.Account, item.FunctionId, usesToConsume);

                    // 更新剩余扣减量
                    remainingUses -= usesToConsume;
                }
            }

            // 返回是否完全扣减成功
            return remainingUses <= 0;
        }

        return false; // 如果没有可用项，返回失败
    }

    public static int QueryUserScore()
    {
        return 0;
    }   
    
    public static bool SaveUserScore(int score)
    {
        return false;
    }
}
