// Stand-in for the CAD host's API (Mrx.Plugin) and its host application's plug-in
// interface (MainFormWithIterface): it keeps the drawing in memory so that it can be read.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] Name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> Action) DrawMethod();
    }
}

namespace Mrx.Plugin
{
    public struct Point
    {
        public double x, y, z;

        public Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // one object of the drawing
    public class DrawnObject
    {
        public List<Point> Vertices = new List<Point>();
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (byte R, byte G, byte B) Color;
    }

    public static class Tools
    {
    }

    public static unsafe class CCreateObject
    {
        // the drawing: id to object
        public static readonly SortedDictionary<ulong, DrawnObject> Objects = new SortedDictionary<ulong, DrawnObject>();
        static ulong lastId;

        static List<T> Read<T>(ref T first, int count) where T : unmanaged
        {
            var list = new List<T>();
            fixed (T* p = &first)
                for (var i = 0; i < count; i++)
                    list.Add(p[i]);
            return list;
        }

        static ulong Add(IEnumerable<Point> vertices)
        {
            var o = new DrawnObject();
            o.Vertices.AddRange(vertices);
            Objects[++lastId] = o;
            return lastId;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            var vertices = new List<Point>();
            foreach (var id in Read(ref first, count))
                vertices.AddRange(Objects[id].Vertices);
            return Add(vertices);
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var union = LoftSolid(ref first, count); // a solid with the vertices of all
            foreach (var id in Read(ref first, count))
                ObjectDelete(id);
            return union;
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        static void Map(ulong id, Func<Point, Point> f)
        {
            var v = Objects[id].Vertices;
            for (var i = 0; i < v.Count; i++)
                v[i] = f(v[i]);
        }

        // turns about the Z axis, counter-clockwise seen from above, by degrees
        public static void ObjectTransform_Z(ulong id, double angle)
        {
            var r = angle * Math.PI / 180;
            Map(id, p => new Point(p.x * Math.Cos(r) - p.y * Math.Sin(r), p.x * Math.Sin(r) + p.y * Math.Cos(r), p.z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Map(id, p => new Point(p.x + to.x - from.x, p.y + to.y - from.y, p.z + to.z - from.z));
        }

        public static void AddXData(ulong id, string name, string value)
        {
            Objects[id].XData[name] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            Objects[id].Color = (r, g, b);
        }
    }
}
