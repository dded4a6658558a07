/*
 * Registers one draw action under the name "UT_Y_WCQM_D_0" that builds a wall solid from numeric
 * parameters. The action derives heights and skew offsets, then builds four closed rectangular
 * outlines of thickness CQL. It lofts two pairs of outlines into solids, unions them and deletes
 * the outlines. Then it rotates the result about Z by 北偏角 and moves it to (x, y, z). Last, it
 * stores every input as xdata and sets the solid's colour.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using static Mrx.Plugin.CCreateObject;
using static Mrx.Plugin.Tools;
using Point = Mrx.Plugin.Point;


namespace DrawMethod_UT_Y_WCQM_D_0
{
    /// <summary>
    /// 实体由一个平面设计参数控制的多面体组成
    /// </summary>
    public class DrawMethod_UT_Y_WCQM_D_0 : IDrawMethod
    {
        /// <summary>
        /// The action reads strings from s and numbers from d; a missing key makes the Dictionary
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public (string[] Name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> Action) DrawMethod()
        {
            return (new string[] { "UT_Y_WCQM_D_0" }, (s, d, tempIds) =>
            {
                var tmh1 = d["TMH1"];   //塔身下沿距地面高度
                var tmh2 = 5.0;   //挡墙外侧高度
                var pdj1 = 0.001;   //挡墙底部斜面与地面交点的z
                var wcqmh1 = d["WCQMH1"];   //外侧设计超高 --如：1.4
                var wcqmh2 = d["WCQMH2"];   //内侧设计超高 --如：0.5
                var cql = d["CQL"];   //测墙壁厚 --如：0.3
                // 挡墙内侧水平座标
                var width = d["WCQMW1"];
                var width2 = d["WCQMW2"];
                var slope = d["BP"];
                var W = d["W"];
                var jiao1 = d["a"] * Math.PI / 180;
                var jiao2 = d["P"] * Math.PI / 180;
                // pd is the 5.0 base minus TMH1, plus the run from width to W along the skewed
                // direction times tan(P). For example, with a = 90° the cosine is 1, so TMH1 = 2,
                // W = 10, width = 6 and P = 45° give pd = 3 + 4·1 = 7.
                var pd = (tmh2 - tmh1) + (W - width) / Math.Cos(Math.Abs(Math.PI / 2 - jiao1)) * Math.Tan(jiao2);
                // Moves the inner edge back by WCQMH2/BP, so BP = 0.5 and WCQMH2 = 0.5 give width
                // − 1.
                var waiwidth = width - wcqmh2 / slope;
                var waiwidthh = width + width2;
                // waiwidthh − width equals WCQMW2, so the outer height drops by that extra run
                // times tan(P).
                var waipd = pd - (waiwidthh - width) / Math.Cos(Math.Abs(Math.PI / 2 - jiao1)) * Math.Tan(jiao2);
                var neipd = pd + wcqmh2 / (slope * Math.Cos(Math.Abs(Math.PI / 2 - jiao1))) * Math.Tan(jiao2);


                // The Y offsets shear each outline by its X times tan(|90° − a|); they are all
                // zero when a is 90°.
                var waiB = waiwidthh * Math.Tan(Math.Abs(Math.PI / 2 - jiao1));
                var neiB = width * Math.Tan(Math.Abs(Math.PI / 2 - jiao1));
                // This equals waiwidth times the same tangent, so the last outline stays on the
                // sheared line.
                var waijiao = neiB - wcqmh2 / slope * Math.Tan(Math.Abs(Math.PI / 2 - jiao1));


                var ax = d["x"];
                var ay = d["y"];
                var az = d["z"];
                var ah = d["北偏角"];


                //挡墙外侧+超高
                Point[] wsbj = {
                   new Point( waiwidthh, -waiB, -tmh2 + waipd+wcqmh1 ),
                   new Point( waiwidthh, -waiB-cql, -tmh2 + waipd+wcqmh1 ),
                   new Point( waiwidthh, -waiB-cql, -tmh2 + waipd ),
                   new Point( waiwidthh, -waiB, -tmh2 + waipd )
                };
                //挡墙内侧+超高
                Point[] wbqj = {
                new Point( width, -neiB, -tmh2 + pd+wcqmh1 ),
                new Point( width, -neiB-cql, -tmh2 + pd+wcqmh1 ),//高度差
                new Point( width, -neiB-cql, -tmh2 + pd ),
                new Point( width, -neiB, -tmh2 + pd )
                };
                // This has the same footprint as wbqj, but its top is only WCQMH2 above pd.
                Point[] wbqj1 = {
                    new Point( width, -neiB, -tmh2 + pd + wcqmh2 ),
                    new Point( width, -neiB - cql, -tmh2 + pd + wcqmh2 ),
                    new Point( width, -neiB - cql, -tmh2 + pd),
                    new Point( width, -neiB, -tmh2 + pd )
                };

                // Its top is only pdj1 above neipd, so the second loft tapers to a thin edge.
                Point[] wbqj2 = {
                    new Point( waiwidth, -waijiao, -tmh2+neipd + pdj1 ),
                    new Point( waiwidth, -waijiao - cql, -tmh2+neipd + pdj1 ),//高度差
                    new Point( waiwidth, -waijiao - cql, -tmh2+ neipd ),
                    new Point( waiwidth, -waijiao,  -tmh2+ neipd)
                };

                // Each outline is passed as a reference to its first point plus a count, and is
                // closed.
                var bodyId1 = CreatePline(ref wsbj[0], wsbj.Length, true);
                var bodyId2 = CreatePline(ref wbqj[0], wbqj.Length, true);
                var bodyId3 = CreatePline(ref wbqj1[0], wbqj1.Length, true);
                var bodyId4 = CreatePline(ref wbqj2[0], wbqj2.Length, true);

                var setId = new ulong[] { bodyId1, bodyId2 };
                var setId1 = new ulong[] { bodyId3, bodyId4 };

                // The first loft spans X from waiwidthh to width, and the second spans width to
                // waiwidth.
                var newBodyId2 = LoftSolid(ref setId[0], setId.Length);
                var newBodyId3 = LoftSolid(ref setId1[0], setId1.Length);
                var newId = new ulong[] { newBodyId2, newBodyId3 };

                var boolId = BoolUnion(ref newId[0], newId.Length);//放样1，放样2
                // The outlines are deleted only after both lofts have used them.
                ObjectDelete(bodyId1);
                ObjectDelete(bodyId2);
                ObjectDelete(bodyId3);
                ObjectDelete(bodyId4);

                // Rotating before the move keeps the turn about the origin, so the placement point
                // is not swung.
                ObjectTransform_Z(boolId, ah);
                CCreateObject.ObjectMove(boolId, new Point(), new Point(ax, ay, az));

                foreach (var item in s)
                {
                    AddXData(boolId, item.Key, item.Value);
                }

                foreach (var item in d)
                {
                    // Numbers are stored as text in the current culture's format.
                    AddXData(boolId, item.Key, item.Value.ToString());
                }

                // s must contain "color" as a name or hex string that WebColorConverter accepts.
                var color = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                SetObjectColor(boolId, color.R, color.G, color.B);
            });
        }
    }
}
