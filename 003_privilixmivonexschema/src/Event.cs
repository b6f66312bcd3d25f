/*
 * Holds one event record with length-limited text fields, an optional timestamp and nested child
 * events. Children enter only through AddItem, which caps them at 1000, and are read back as an
 * array and a count, both of which are null rather than empty or zero when there are none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace privilix.mivonex.schema
{
    public class Event
    {
        private List<Event> _items = new List<Event>();
        [StringLength(32, MinimumLength = 1)]
        public string code { get; set; }
        [StringLength(32, MinimumLength = 1)]
        public string name { get; set; }
        [StringLength(128, MinimumLength = 1)]
        public string description { get; set; }
        [StringLength(256, MinimumLength = 1)]
        public string remarks { get; set; }
        [StringLength(32, MinimumLength = 1)]
        public string agent { get; set; }
        public DateTime? when { get; set; }
        [StringLength(256, MinimumLength = 1)]
        public string value { get; set; }

        public object _embedded { get; set; }

        public Event[] items
        {
            get
            {
                if (_items.Count > 0)
                {
                    // ToArray returns a new array, so changing it leaves the stored children
                    // unchanged.
                    return _items.ToArray();
                }
                return null;
            }
        }

        public int? itemsCount
        {
            get
            {
                if (_items.Count > 0)
                {
                    return _items.Count;
                }
                return null; // return no item count object
            }
        }

        public void AddItem(Event item)
        {
            const int maxItems = 1000;
            // Once 1000 children are held, any further item is dropped without an error. Null and
            // duplicate items are accepted.
            if (_items.Count < maxItems)
            {
                _items.Add(item);
            }

        }
    
    }
}
