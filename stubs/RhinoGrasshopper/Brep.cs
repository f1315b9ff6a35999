// Stand-in for the Rhino/Grasshopper SDK: a Brep is a list of four-sided faces, each the
// parallelogram that its first corner and the two edges from it span.
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public class Brep
    {
        public List<BrepFace> Faces { get; } = new List<BrepFace>();

        /// <summary>One face with those corners in that order.</summary>
        public static Brep CreateFromCornerPoints(Point3d corner1, Point3d corner2, Point3d corner3, Point3d corner4, double tolerance)
        {
            var brep = new Brep();
            brep.Faces.Add(new BrepFace(new[] { corner1, corner2, corner3, corner4 }));
            return brep;
        }

        /// <summary>All the faces of the breps in one Brep; nothing is joined.</summary>
        public static Brep MergeBreps(IEnumerable<Brep> brepsToMerge, double tolerance)
        {
            var brep = new Brep();
            foreach (Brep part in brepsToMerge)
            {
                brep.Faces.AddRange(part.DuplicateBrep().Faces);
            }
            return brep;
        }

        public Brep DuplicateBrep()
        {
            var copy = new Brep();
            copy.Faces.AddRange(Faces.Select(face => new BrepFace((Point3d[])face.Corners.Clone())));
            return copy;
        }

        public bool Transform(Transform xform)
        {
            foreach (BrepFace face in Faces)
            {
                for (int i = 0; i < face.Corners.Length; i++)
                {
                    face.Corners[i].Transform(xform);
                }
            }
            return true;
        }

        /// <summary>The nearest of its faces' nearest points.</summary>
        public Point3d ClosestPoint(Point3d testPoint)
        {
            return Faces.Select(face =>
            {
                face.ClosestPoint(testPoint, out double u, out double v);
                return face.PointAt(u, v);
            }).OrderBy(point => point.DistanceTo(testPoint)).First();
        }

        public BoundingBox GetBoundingBox(bool accurate)
        {
            Point3d[] corners = Faces.SelectMany(face => face.Corners).ToArray();
            return new BoundingBox
            {
                Min = new Point3d(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Min(p => p.Z)),
                Max = new Point3d(corners.Max(p => p.X), corners.Max(p => p.Y), corners.Max(p => p.Z))
            };
        }
    }

    public struct BoundingBox
    {
        public Point3d Min { get; set; }
        public Point3d Max { get; set; }
    }

    public class BrepFace
    {
        internal BrepFace(Point3d[] corners)
        {
            Corners = corners;
        }

        internal Point3d[] Corners { get; }

        private Vector3d EdgeU => Corners[1] - Corners[0];
        private Vector3d EdgeV => Corners[3] - Corners[0];

        internal Point3d PointAt(double u, double v)
        {
            return Corners[0] + u * EdgeU + v * EdgeV;
        }

        /// <summary>The parameters, each 0 to 1, of the face point nearest testPoint.</summary>
        public bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            Vector3d d = testPoint - Corners[0];
            Vector3d a = EdgeU;
            Vector3d b = EdgeV;
            double aa = a * a, ab = a * b, bb = b * b, det = aa * bb - ab * ab;
            // the free minimum, then the nearest point of each edge; clamped, each is a face point
            var candidates = new List<double[]>
            {
                new[] { 0.0, Along(d, b) }, new[] { 1.0, Along(d - a, b) },
                new[] { Along(d, a), 0.0 }, new[] { Along(d - b, a), 1.0 }
            };
            if (det > 0)
            {
                candidates.Add(new[] { ((d * a) * bb - (d * b) * ab) / det, ((d * b) * aa - (d * a) * ab) / det });
            }
            double[] best = candidates.Select(c => new[] { Clamp(c[0]), Clamp(c[1]) })
                .OrderBy(c => PointAt(c[0], c[1]).DistanceTo(testPoint)).First();
            u = best[0];
            v = best[1];
            return true;
        }

        /// <summary>The plane at (u, v): X axis along the first edge, Z axis the face normal.</summary>
        public bool FrameAt(double u, double v, out Plane frame)
        {
            Vector3d x = EdgeU;
            Vector3d z = Vector3d.CrossProduct(EdgeU, EdgeV);
            x.Unitize();
            z.Unitize();
            frame = new Plane { Origin = PointAt(u, v), XAxis = x, YAxis = Vector3d.CrossProduct(z, x), ZAxis = z };
            return true;
        }

        private static double Along(Vector3d d, Vector3d edge)
        {
            double length = edge * edge;
            return length == 0 ? 0 : (d * edge) / length;
        }

        private static double Clamp(double t)
        {
            return t < 0 ? 0 : t > 1 ? 1 : t;
        }
    }
}
