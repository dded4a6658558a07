/*
 * Runs the only draw method the plug-in reports, with fixed wall parameters, against the stub's
 * in-memory drawing. It checks that exactly one object results, coloured Tomato (255, 99, 71).
 * Every input name must be stored as extended data. It also checks the first two vertices of each
 * four-vertex profile after the turn and move.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DrawTests
    {
        [Fact]
        public void DrawsTheWallTurnedMovedWithXDataAndColour()
        {
            var s = new Dictionary<string, string> { ["color"] = "Tomato", ["name"] = "wall" };
            // a = 90 and P = 0 make every tangent term 0; TMH1 = 5 makes pd 0
            var d = new Dictionary<string, double>
            {
                ["TMH1"] = 5, ["WCQMH1"] = 1.4, ["WCQMH2"] = 0.5, ["CQL"] = 0.3, ["WCQMW1"] = 2, ["WCQMW2"] = 1,
                ["BP"] = 0.5, ["W"] = 4, ["a"] = 90, ["P"] = 0, ["x"] = 10, ["y"] = 20, ["z"] = 30, ["北偏角"] = 90
            };
            IDrawMethod plugin = new DrawMethod_UT_Y_WCQM_D_0.DrawMethod_UT_Y_WCQM_D_0();
            var (names, action) = plugin.DrawMethod();
            Assert.Equal(new[] { "UT_Y_WCQM_D_0" }, names);
            // Objects is static and shared by every caller, so it is cleared here so that
            // Assert.Single sees only this call's output.
            CCreateObject.Objects.Clear();

            action(s, d, new List<ulong>());

            var wall = Assert.Single(CCreateObject.Objects.Values);
            Assert.Equal((255, 99, 71), ((int)wall.Color.R, (int)wall.Color.G, (int)wall.Color.B));
            // This count can only match because no name appears in both dictionaries.
            Assert.Equal(s.Count + d.Count, wall.XData.Count);
            Assert.All(s, e => Assert.Equal(e.Value, wall.XData[e.Key]));
            // Numbers are compared with their default ToString text, which depends on the current
            // culture.
            Assert.All(d, e => Assert.Equal(e.Value.ToString(), wall.XData[e.Key]));
            // first two vertices of each profile: the outer side at 3, the inner at 2, the foot at 1,
            // 0.3 thick, turned by 90 degrees: (x, y) -> (10 - y, 20 + x)
            var expected = new[]
            {
                (10.0, 23.0, 26.4), (10.3, 23.0, 26.4), (10.0, 22.0, 26.4), (10.3, 22.0, 26.4),
                (10.0, 22.0, 25.5), (10.3, 22.0, 25.5), (10.0, 21.0, 25.001), (10.3, 21.0, 25.001)
            };
            // Keeping indices whose remainder by 4 is below 2 takes the first two of every four
            // vertices. Rounding to nine places removes the tiny remainders left by sine and
            // cosine of 90 degrees, such as a cosine of about 6e-17 instead of 0.
            var actual = wall.Vertices.Where((p, i) => i % 4 < 2)
                .Select(p => (Math.Round(p.x, 9), Math.Round(p.y, 9), Math.Round(p.z, 9)));
            Assert.Equal(expected, actual);
        }
    }
}
