/*
 * A serializable list of the stats a consumable applies, which starts empty.
 */
using System;
using System.Collections.Generic;
 
[Serializable]
public class ConsumableInfo {
    public List<Stat> consume_stats;

    public ConsumableInfo() {
        consume_stats = new List<Stat>();
    }
}
