/*
 * Maps double prices to reference-type values through an array of buckets, each marked empty,
 * occupied or deleted; enumeration yields only the occupied ones.
 */
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public partial class FastPriceDictionary<TValue> : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<double, TValue>> where TValue : class
    {
        private const int StateEmpty = 0;

        private const int StateOccupied = 1;

        private const int StateDeleted = 2;

        private FastPriceDictionary<TValue>.PriceBucket[] _buckets;

        private int _count;

        private int _deletedCount;

        private volatile int _version;

        /// <summary>
        /// SpinLock is a struct, so this field must stay non-readonly and must never be copied; a
        /// copy would lock only its own state.
        /// </summary>
        private System.Threading.SpinLock _spinLock;

        private object _syncRoot;

        private const int InitialCapacity = 100;

        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<double, TValue>> GetEnumerator()
        {
            // foreach reads _buckets once, so a replacement array is not seen mid-walk. A null
            // array enumerates as empty, and null slots are skipped.
            foreach (FastPriceDictionary<TValue>.PriceBucket bucket in _buckets ?? System.Array.Empty<FastPriceDictionary<TValue>.PriceBucket>())
            {
                if (bucket != null && bucket.State == StateOccupied)
                    yield return new System.Collections.Generic.KeyValuePair<double, TValue>(bucket.Price, bucket.Value);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class PriceBucket
        {
            public double Price;

            public volatile TValue Value;

            /// <summary>
            /// Starts at 0, StateEmpty. A volatile TValue field is allowed only because of the
            /// class constraint.
            /// </summary>
            public volatile int State = 0;
        }
    }
}
}
