/*
 * Describes one goods item as the goods service gives it and the pages bind it. Only Price and
 * OrgPrice raise PropertyChanged, so a bound view does not see changes to any other property made
 * after binding.
 */
using System.ComponentModel;

namespace Torlavex.Models.App
{
    /// <summary>
    /// One goods item of the goods service. Price and OrgPrice are changed by the pages after the
    /// item is bound, so they notify.
    /// </summary>
    public class GoodsInfo : INotifyPropertyChanged
    {
        private decimal _price;
        private decimal _orgPrice;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        public string OrgName { get; set; }

        public string Unit { get; set; }

        public string FormattedPrice { get; set; }

        public string FunctionId { get; set; }

        public string Desc1 { get; set; }

        public string Desc2 { get; set; }

        public decimal Price
        {
            get => _price;
            set
            {
                _price = value;
                // The event fires on every set, even when the value is unchanged. It names only
                // this property, so bindings refresh just this value.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price)));
            }
        }

        public decimal OrgPrice
        {
            get => _orgPrice;
            set
            {
                _orgPrice = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OrgPrice)));
            }
        }

        public GoodsType GoodsType { get; set; }

        /// <summary>
        /// VipTypeEx.GetDays turns this into a length in days: 365 for Year1 and 36500 for the
        /// permanent plan.
        /// </summary>
        public VipType VipType { get; set; }

        public int BuyCount { get; set; }

        public bool Recommended { get; set; }

        public object Tag { get; set; }
    }
}
