/*
 * Pairs a stored value with an optional expiry time.
 */
using System;

namespace Stores.Models
{
    public class DataWrapper<T>
    {
        public T Value { get; set; }
        public DateTime? ExpiryTime { get; set; }
    }
}
