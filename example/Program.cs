/*
 * Acts as a minimal host for the plug-in. The first argument must be one of the names its
 * DrawMethod returns. Each later argument is split into a name and a value. The pairs go to the
 * returned action as a string dictionary and a number dictionary. The action draws into the static
 * CCreateObject.Objects, which is then printed in id order with each object's colour, extended
 * data and vertices.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Example
{
    // does the host's part: finds the draw method by name, calls it, prints the drawing
    static class Program
    {
        static void Main(string[] args)
        {
            IDrawMethod plugin = new DrawMethod_UT_Y_WCQM_D_0.DrawMethod_UT_Y_WCQM_D_0();
            var (names, action) = plugin.DrawMethod();
            if (args.Length == 0 || !names.Contains(args[0]))
            {
                Console.WriteLine($"No such draw method: {args.FirstOrDefault()}");
                return;
            }
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            // The split makes at most two parts, so any later '=' stays in the value: x=a=b gives
            // name x and value a=b. A name given twice keeps its last value.
            foreach (var pair in args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)))
            {
                if (pair.Length < 2)
                {
                    Console.WriteLine($"Not name=value: {pair[0]}");
                    return;
                }
                // The invariant culture makes 0.5 parse the same everywhere, and
                // NumberStyles.Float also accepts forms such as -2.5 or 1e3. Any other text, such
                // as Tomato, goes to the string dictionary.
                if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    d[pair[0]] = number;
                else
                    s[pair[0]] = pair[1];
            }
            action(s, d, new List<ulong>());
            foreach (var o in CCreateObject.Objects)
            {
                Console.WriteLine($"object {o.Key}, colour {o.Value.Color.R}, {o.Value.Color.G}, {o.Value.Color.B}");
                foreach (var x in o.Value.XData)
                    Console.WriteLine($"  {x.Key} = {x.Value}");
                foreach (var p in o.Value.Vertices)
                    Console.WriteLine($"  ({p.x:0.###}, {p.y:0.###}, {p.z:0.###})");
            }
        }
    }
}
