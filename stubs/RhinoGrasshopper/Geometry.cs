// Stand-in for the Rhino/Grasshopper SDK: RhinoMath and the geometry value types of RhinoCommon
// that TelteBex calls, with plain vector algebra behind them.
using System;

namespace Rhino
{
    public static class RhinoMath
    {
        public const double HalfPI = Math.PI / 2;
    }
}

namespace Rhino.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double DistanceTo(Point3d other)
        {
            return (this - other).Length;
        }

        /// <summary>Applies the whole transform, position included.</summary>
        public void Transform(Transform xform)
        {
            this = xform.Apply(this);
        }

        public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator /(Point3d a, double d) => new Point3d(a.X / d, a.Y / d, a.Z / d);
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(Vector3d vector) : this(vector.X, vector.Y, vector.Z)
        {
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double this[int index] => index == 0 ? X : index == 1 ? Y : Z;

        public double Length => Math.Sqrt(this * this);

        /// <summary>Scales the vector to length 1; a zero vector stays as it is.</summary>
        public bool Unitize()
        {
            double length = Length;
            if (length == 0)
            {
                return false;
            }
            this = this / length;
            return true;
        }

        /// <summary>Applies only the rotation and scale part of the transform: a vector has no position.</summary>
        public void Transform(Transform xform)
        {
            this = xform.Apply(this);
        }

        internal static Vector3d CrossProduct(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator *(double d, Vector3d a) => new Vector3d(d * a.X, d * a.Y, d * a.Z);
        public static Vector3d operator *(Vector3d a, double d) => d * a;
        public static Vector3d operator /(Vector3d a, double d) => new Vector3d(a.X / d, a.Y / d, a.Z / d);
        /// <summary>The dot product.</summary>
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    }

    public struct Interval
    {
        public Interval(double t0, double t1) : this()
        {
            T0 = t0;
            T1 = t1;
        }

        public double T0 { get; set; }
        public double T1 { get; set; }

        public double this[int index]
        {
            get { return index == 0 ? T0 : T1; }
            set
            {
                if (index == 0) { T0 = value; } else { T1 = value; }
            }
        }
    }

    public struct Plane
    {
        /// <summary>A plane through origin with that normal; its X axis is World X, or World Y when the
        /// normal lies near World X, made square to the normal.</summary>
        public Plane(Point3d origin, Vector3d normal) : this()
        {
            Vector3d z = normal;
            z.Unitize();
            Vector3d guide = Math.Abs(z.X) < 0.9 ? new Vector3d(1, 0, 0) : new Vector3d(0, 1, 0);
            Vector3d x = guide - (guide * z) * z;
            x.Unitize();
            Origin = origin;
            XAxis = x;
            YAxis = Vector3d.CrossProduct(z, x);
            ZAxis = z;
        }

        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis { get; set; }

        public double OriginX => Origin.X;
        public double OriginY => Origin.Y;
        public double OriginZ => Origin.Z;

        public static Plane WorldXY => new Plane
        {
            XAxis = new Vector3d(1, 0, 0),
            YAxis = new Vector3d(0, 1, 0),
            ZAxis = new Vector3d(0, 0, 1)
        };

        /// <summary>Moves the origin as a point and turns the axes as vectors.</summary>
        public bool Transform(Transform xform)
        {
            Origin = xform.Apply(Origin);
            XAxis = xform.Apply(XAxis);
            YAxis = xform.Apply(YAxis);
            ZAxis = xform.Apply(ZAxis);
            return true;
        }
    }

    /// <summary>An affine map: a 3x3 linear part (row-major) and a translation.</summary>
    public struct Transform
    {
        private readonly double[] linear;
        private readonly Vector3d move;

        private Transform(double[] linear, Vector3d move)
        {
            this.linear = linear;
            this.move = move;
        }

        internal Vector3d Apply(Vector3d v)
        {
            double[] m = linear ?? new double[9];
            return new Vector3d(
                m[0] * v.X + m[1] * v.Y + m[2] * v.Z,
                m[3] * v.X + m[4] * v.Y + m[5] * v.Z,
                m[6] * v.X + m[7] * v.Y + m[8] * v.Z);
        }

        internal Point3d Apply(Point3d p)
        {
            return new Point3d() + Apply(p - new Point3d()) + move;
        }

        /// <summary>The linear map l, moved so that it takes the point from onto the point to.</summary>
        private static Transform Affine(double[] l, Point3d from, Point3d to)
        {
            var t = new Transform(l, new Vector3d());
            return new Transform(l, to - t.Apply(from));
        }

        private static double[] Identity(double factor)
        {
            return new double[] { factor, 0, 0, 0, factor, 0, 0, 0, factor };
        }

        /// <summary>The matrix sum of factor * a b^T over each pair.</summary>
        private static double[] Outer(double[] l, double factor, Vector3d a, Vector3d b)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    l[i * 3 + j] += factor * a[i] * b[j];
                }
            }
            return l;
        }

        public static Transform Translation(Vector3d motion)
        {
            return Affine(Identity(1), new Point3d(), new Point3d() + motion);
        }

        public static Transform Scale(Point3d anchor, double scaleFactor)
        {
            return Affine(Identity(scaleFactor), anchor, anchor);
        }

        /// <summary>A right-handed rotation by angleRadians about the axis through centre.</summary>
        public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter)
        {
            Vector3d k = rotationAxis;
            k.Unitize();
            double c = Math.Cos(angleRadians);
            double s = Math.Sin(angleRadians);
            double[] l = Outer(Identity(c), 1 - c, k, k);
            l[1] -= s * k.Z; l[2] += s * k.Y;
            l[3] += s * k.Z; l[5] -= s * k.X;
            l[6] -= s * k.Y; l[7] += s * k.X;
            return Affine(l, rotationCenter, rotationCenter);
        }

        /// <summary>The reflection in the plane.</summary>
        public static Transform Mirror(Plane mirrorPlane)
        {
            Vector3d n = mirrorPlane.ZAxis;
            n.Unitize();
            return Affine(Outer(Identity(1), -2, n, n), mirrorPlane.Origin, mirrorPlane.Origin);
        }

        /// <summary>Maps plane a's origin and axes onto plane b's.</summary>
        public static Transform PlaneToPlane(Plane a, Plane b)
        {
            double[] l = Outer(Outer(Outer(new double[9], 1, b.XAxis, a.XAxis), 1, b.YAxis, a.YAxis), 1, b.ZAxis, a.ZAxis);
            return Affine(l, a.Origin, b.Origin);
        }

        /// <summary>a * b applies b first, then a.</summary>
        public static Transform operator *(Transform a, Transform b)
        {
            Vector3d[] columns = { a.Apply(b.Apply(new Vector3d(1, 0, 0))), a.Apply(b.Apply(new Vector3d(0, 1, 0))), a.Apply(b.Apply(new Vector3d(0, 0, 1))) };
            var l = new double[9];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    l[i * 3 + j] = columns[j][i];
                }
            }
            return Affine(l, new Point3d(), a.Apply(b.Apply(new Point3d())));
        }
    }
}
