/*
 * Holds one lattice's settings: a base plane, and a count, an edge length and an angle for each of
 * three axes. It also holds data trees of positions and indices that the caller fills.
 * NewLatticeSystem matches the edges and angles against an ordered chain of conditions, and the
 * first match wins. It stores the matching systems in LSysList and a two-letter axis pair in
 * LBasis. NewLatticeBasis only reads LBasis, so it returns null until NewLatticeSystem has run at
 * least once.
 */
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Input.Custom;
using Grasshopper.Kernel.Data;

namespace TelteBex
{
    class Lattice
    {
        // Conditions that exist for every lattice
        internal Plane BP { get; set; }
        internal int CtA { get; set; }
        /// <summary>
        /// Alpha, Beta and Gamma are compared with RhinoMath.HalfPI, so they are in radians.
        /// </summary>
        internal double EdA { get; set; }
        internal double Alpha { get; set; }
        internal int CtB { get; set; }
        internal double EdB { get; set; }
        internal double Beta { get; set; }
        internal int CtC { get; set; }
        internal double EdC { get; set; }
        internal double Gamma { get; set; }
        internal string LSys { get; set; }
        internal List<string> LSysList { get; set; }
        internal string lLS = "If you see this, the Lattice System did not compute";
        internal string LBasis { get; set; }
        internal DataTree<double[]> PositionTree { get; set; }
        internal DataTree<GH_Path> RootIndexTree { get; set; }
        internal DataTree<GH_Path> CellIndicesTree { get; set; }
        internal DataTree<GH_Path> IndicesTree { get; set; }

        internal bool TransformState { get; set; }

        /// <summary>
        /// Lists the lattice systems that the edges and angles satisfy, most specific first, and
        /// sets the basis plane.
        /// </summary>
        internal List<string> NewLatticeSystem()
        {
            LSys = "If you see this, the Lattice System did not compute";
            LBasis = "If you see this, the Lattice Basis did not compute";

            List<string> LSysNew = new List<string>();

            // This placeholder never survives: every branch below, including the final else,
            // overwrites basis.
            string basis = LBasis;

            // All comparisons use exact floating-point equality, so an angle of 1.5707 does not
            // count as a right angle. For example, edges 1, 2, 3 with angles of 80°, 100° and 110°
            // match here and give Triclinic with basis AB.
            if (EdA != EdB && EdA != EdC && EdB != EdC && Alpha != Beta && Alpha != Gamma && Beta != Gamma)
            {
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else if(EdA != EdB && EdA != EdC && EdB != EdC && Alpha != RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                // basis records which two axes form the basis plane; for Monoclinic it is the plane
                // containing the odd angle.
                basis = "BC";
            }

            else if (EdA != EdB && EdA != EdC && EdB != EdC && Alpha == RhinoMath.HalfPI && Beta != RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "CA";
            }

            else if (EdA != EdB && EdA != EdC && EdB != EdC && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma != RhinoMath.HalfPI)
            {
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else if (EdA != EdB && EdA != EdC && EdB != EdC && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Orthorhombic");
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else if (EdA == EdB && EdC != EdA && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Tetragonal");
                LSysNew.Add("Orthorhombic");
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else if (EdA == EdC && EdB != EdA && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Tetragonal");
                LSysNew.Add("Orthorhombic");
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "CA";
            }

            else if (EdB == EdC && EdA != EdB && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Tetragonal");
                LSysNew.Add("Orthorhombic");
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "BC";
            }
            else if (EdA == EdB && EdA == EdC && EdB == EdC && Alpha == Beta && Alpha == Gamma && Beta == Gamma && Alpha != RhinoMath.HalfPI)
            {
                LSysNew.Add("Rhombohedral");
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else if (EdA == EdB && EdA == EdC && EdB == EdC && Alpha == RhinoMath.HalfPI && Beta == RhinoMath.HalfPI && Gamma == RhinoMath.HalfPI)
            {
                LSysNew.Add("Cubic");
                LSysNew.Add("Rhombohedral");
                LSysNew.Add("Tetragonal");
                LSysNew.Add("Orthorhombic");
                LSysNew.Add("Monoclinic");
                LSysNew.Add("Triclinic");
                basis = "AB";
            }

            else
            {
                basis = "AB";
                LSysNew.Add("Triclinic");
            }

            // The returned list is the same object as LSysList, so changes a caller makes to it
            // also change the property.
            LSysList = LSysNew;
            LBasis = basis;

            return LSysList;
        }

        internal string NewLatticeBasis()
        {
            return LBasis;
        }

        /// <summary>
        /// This only returns whatever CellIndicesTree a caller has assigned; nothing is computed
        /// here.
        /// </summary>
        internal DataTree<GH_Path> CellIndices()
        {
            return CellIndicesTree;
        }
    }
}
