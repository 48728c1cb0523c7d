/*
 * Turns a text reply of the form key(name=weight ...) into one weighted dice per key. Each weight
 * is read as a percentage and becomes a probability. Zero or unparsable weights are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using UniArchives;

public static class NyankoRapcParser {

    public static Dictionary<string, IDice<string>> Parse (string s)
    {
        // Matches each key( ... ) group. The lazy value stops at the first ")", so nested
        // parentheses are not supported.
        var rx = new Regex(@"(?<k>\w+?)\((?<v>.*?)\)");
        // Finds name=value pairs inside a group. For "banner(nend=70 imobile=30)" this yields nend
        // to "70" and imobile to "30".
        var rx2 = new Regex(@"(?<k>\w+?)=(?<v>\w+?)\b");
        var d = new Dictionary<string, IDice<string>>();
        for (var m = rx.Match(s); m.Success; m = m.NextMatch()) {
            var t = new Dictionary<string, string>();
            for (var m2 = rx2.Match(m.Groups["v"].Value); m2.Success; m2 = m2.NextMatch()) {
                // Duplicate names keep the last value, and duplicate keys in the outer loop
                // likewise replace the earlier dice.
                t[m2.Groups["k"].Value] = m2.Groups["v"].Value;
            }
            d[m.Groups["k"].Value] = ToDice(t);
        }
        return d;
    }

    private static IDice<string> ToDice(IDictionary<string, string> dict)
    {
        // Weights are divided by 100, so nend=70 becomes a side with 0.7. Values of 0 or less, and
        // text that fails to parse, become 0 and are filtered out.
        IEnumerable<IDiceSide<string>> sides = 
            from kvp in dict
            let t = new KeyValuePair<string, double>(kvp.Key, ParseDouble(kvp.Value, 0))
            where t.Value > 0
            select DiceSide.Create(t.Key, t.Value / 100);
        return Dice.Create(sides, (string)null);
    }

    private static double ParseDouble(string s, double defaultValue)
    {
        double p;
        if (!double.TryParse(s, out p))
            return defaultValue;
        return p;
    }
}
