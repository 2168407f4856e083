// Stand-in for the maker's analytics service client: the event types it sends.
using System.Collections.Generic;

namespace Torlavex.Analysis.Models
{
    public class CustomEventData
    {
        public string EventName { get; set; }

        public CustomEventParams Params { get; set; }
    }

    public class CustomEventParams : Dictionary<string, object>
    {
    }
}
