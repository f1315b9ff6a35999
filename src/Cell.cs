/*
 * Holds one lattice cell's inputs and derives its geometry from two shared data trees.
 * CellIndicesTree maps the cell's path, LocalPath, to the paths of its corner nodes, and
 * PositionTree maps each node path to an x, y, z array held as its first item. NewRoot picks the
 * cell's root node by centering type, UniqueNodes gathers the corner and face-centre nodes this
 * cell lists based on its place at the lattice edges, and CellBRep builds the box from the
 * corners. NewRoot can overwrite Centering, which changes what UniqueNodes and NewCentering see
 * later, so NewRoot should run first.
 */
using System.Collections.Generic;

using Rhino;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using Grasshopper.Kernel.Parameters;

namespace TelteBex
{
    /// <summary>
    /// Callers fill the properties (LocalPath, CtA, CtB, CtC and the trees) before calling any
    /// method; the trees are only read here.
    /// </summary>
    internal class Cell
    {
        // Declare inputs so that they can be used via Getter/Setter methods
        internal int CtA { get; set; }
        /// <summary>
        /// CtA, CtB and CtC are the cell counts along A, B and C; UniqueNodes compares LocalPath
        /// indices 0, 1 and 2 with each count minus one to tell whether the cell lies in the last
        /// layer along that direction.
        /// </summary>
        internal int CtB { get; set; }
        internal int CtC { get; set; }
        internal string LSys { get; set; }
        internal List<string> LSysList { get; set; }
        internal string LBasis { get; set; }
        /// <summary>
        /// Holds "I", "C" or "F" to request body or face centering; any other text, this default
        /// included, yields the plain corner root. NewRoot overwrites it with an explanation when
        /// the lattice system rules out the requested type.
        /// </summary>
        internal string Centering = "Set P = True to calculate cells";
        internal GH_Brep NewCellBrep;
        /// <summary>
        /// Keyed by node path; item 0 of each branch is a three-value array read as x, y and z.
        /// </summary>
        internal DataTree<double[]> PositionTree { get; set; }
        internal DataTree<GH_Path> RootIndexTree { get; set; }
        /// <summary>
        /// Keyed by cell path; each branch lists the paths of that cell's corner nodes in the order
        /// the faces in CellBRep assume, so entries 0 to 7 must exist.
        /// </summary>
        internal DataTree<GH_Path> CellIndicesTree { get; set; }
        internal DataTree<GH_Path> IndicesTree { get; set; }

        internal Point3d NewRootNode { get; set; }

        /// <summary>
        /// Path of the cell being processed; its indices 0, 1 and 2 are read as the A, B and C
        /// positions.
        /// </summary>
        internal GH_Path LocalPath { get; set; }
        internal List<Point3d> NewUniqueNodes { get; set; }

        internal List<string> SGSymbol { get; set; }
        internal List<string> SGDescription { get; set; }
        internal List<int> SGNumber { get; set; }
        /// <summary>
        /// Starts from the node stored at LocalPath and, for a supported centering, moves the root
        /// to the midpoint between that node and one of the cell's corners; the result is both
        /// returned and stored in NewRootNode.
        /// </summary>
        internal Point3d NewRoot()
        {
            // Intitalize and get inputs
            string LatticeSystem = LSys;
            Point3d Pt = new Point3d();

            // Corner node paths of this cell; the centering branches below index into this list.
            var ParentPathIndex = CellIndicesTree.Branch(LocalPath);

            // The node stored at LocalPath itself is the fallback root in every case.
            double[] TransformedPointLocAA = PositionTree.Branch(LocalPath)[0];
            Point3d TransPointAA = new Point3d(TransformedPointLocAA[0], TransformedPointLocAA[1], TransformedPointLocAA[2]);

            // Centering Check
            if (Centering == "I")
            {
                // Body centering uses the midpoint with corner 6, which the face layout in
                // CellBRep places diagonally across the cell from corner 0.
                if (LatticeSystem == "Cubic" || LatticeSystem == "Tetragonal" || LatticeSystem == "Orthorhombic")
                {
                    double[] TransformedPointLocGG = PositionTree.Branch(ParentPathIndex[6])[0];
                    Point3d TransPointGG = new Point3d(TransformedPointLocGG[0], TransformedPointLocGG[1], TransformedPointLocGG[2]);
                    Pt = (TransPointAA + TransPointGG) / 2;
                }
                else
                {
                    // Changing Centering here means NewCentering returns this message, and
                    // UniqueNodes, seeing neither "C" nor "F", adds no centering points.
                    Centering = ("Body Centering is not possible within the " + LatticeSystem + " Lattice System. It is possible within the Cubic, Tetragonal, and Orthorhombic Systems. P Centering has been provided instead.");
                    Pt = TransPointAA;
                }
            }
            else if (Centering == "C")
            {
                // Midpoint with corner 2, which lies across the quad of corners 0 to 3 (AFace in
                // CellBRep) from corner 0.
                if (LatticeSystem == "Orthorhombic" || LatticeSystem == "Monoclinic")
                {
                    double[] TransformedPointLocEE = PositionTree.Branch(ParentPathIndex[2])[0];
                    Point3d TransPointEE = new Point3d(TransformedPointLocEE[0], TransformedPointLocEE[1], TransformedPointLocEE[2]);
                    Pt = (TransPointAA + TransPointEE) / 2;

                }
                else
                {
                    Centering = ("C - Face Centering is not possible within the " + LatticeSystem + " Lattice System. It is possible within the Orthorhombic and Monoclinic Systems. P Centering has been provided instead.");
                    Pt = TransPointAA;
                }
            }
            else if (Centering == "F")
            {
                // Uses the same corner-2 midpoint as C centering; the other face centres of an F
                // cell are added by UniqueNodes.
                if (LatticeSystem == "Cubic" || LatticeSystem == "Orthorhombic")
                {
                    double[] TransformedPointLocEE = PositionTree.Branch(ParentPathIndex[2])[0];
                    Point3d TransPointEE = new Point3d(TransformedPointLocEE[0], TransformedPointLocEE[1], TransformedPointLocEE[2]);
                    Pt = (TransPointAA + TransPointEE) / 2;
                }
                else
                {
                    Centering = "Face (F) Centered lattices are centered on the C-Face. This system is not possible within the " + LatticeSystem + " Lattice System. It is possible within the Cubic and Orthorhombic Lattice Systems. P Centering has been provided instead.";
                    Pt = TransPointAA;
                }
            }
            else{Pt = TransPointAA; }
            // output
            NewRootNode = Pt;
            return NewRootNode;
        }
        /// <summary>
        /// Returns Centering as NewRoot left it, so NewRoot has to run first for its fallback
        /// message to appear.
        /// </summary>
        internal string NewCentering()
        {
            return Centering;
        }
        /// <summary>
        /// Lists corner 0 of the cell, then each further corner only when the cell sits at the last
        /// index along every direction that corner's test checks, then any face-centre points; the
        /// list is returned and stored in NewUniqueNodes.
        /// </summary>
        internal List<Point3d> UniqueNodes()
        {
            //Initialize
            List<Point3d> repList = new List<Point3d>();

            var ParentPathIndex = CellIndicesTree.Branch(LocalPath);
            GH_Path NewPath = LocalPath;
            GH_Path CornerPath = CellIndicesTree[NewPath, 0];

            double[] TransformedPointLocHH = PositionTree[CornerPath, 0];
            Point3d TransformedPointHH = new Point3d(TransformedPointLocHH[0], TransformedPointLocHH[1], TransformedPointLocHH[2]);

            repList.Add(TransformedPointHH);

            // Corner 1 needs the last A index, corner 3 the last B, corner 4 the last C, and the
            // mixed corners every index they test. Example with CtA=2, CtB=1, CtC=1: cell {1;0;0}
            // passes every test and lists all eight corners, while {0;0;0} fails the A tests and
            // lists corners 0, 3, 4 and 7.
            if (NewPath[0] == (CtA - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 1];

                double[] TransformedPointLocEE = PositionTree[CornerPath, 0];
                Point3d TransformedPointEE = new Point3d(TransformedPointLocEE[0], TransformedPointLocEE[1], TransformedPointLocEE[2]);
                repList.Add(TransformedPointEE);
            }

            if (NewPath[0] == (CtA - 1) && NewPath[1] == (CtB - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 2];

                double[] TransformedPointLocFF = PositionTree[CornerPath, 0];
                Point3d TransformedPointFF = new Point3d(TransformedPointLocFF[0], TransformedPointLocFF[1], TransformedPointLocFF[2]);
                repList.Add(TransformedPointFF);
            }

            if (NewPath[1] == (CtB - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 3];

                double[] TransformedPointLocGG = PositionTree[CornerPath, 0];
                Point3d TransformedPointGG = new Point3d(TransformedPointLocGG[0], TransformedPointLocGG[1], TransformedPointLocGG[2]);
                repList.Add(TransformedPointGG);
            }

            if (NewPath[2] == (CtC - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 4];

                double[] TransformedPointLocBB = PositionTree[CornerPath, 0];
                Point3d TransformedPointBB = new Point3d(TransformedPointLocBB[0], TransformedPointLocBB[1], TransformedPointLocBB[2]);
                repList.Add(TransformedPointBB);
            }

            if (NewPath[0] == (CtA - 1) && NewPath[2] == (CtC - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 5];

                double[] TransformedPointLocCC = PositionTree[CornerPath, 0];
                Point3d TransformedPointCC = new Point3d(TransformedPointLocCC[0], TransformedPointLocCC[1], TransformedPointLocCC[2]);
                repList.Add(TransformedPointCC);
            }

            if (NewPath[0] == (CtA - 1) && NewPath[1] == (CtB - 1) && NewPath[2] == (CtC - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 6];

                double[] TransformedPointLocAA = PositionTree[CornerPath, 0];
                Point3d TransformedPointAA = new Point3d(TransformedPointLocAA[0], TransformedPointLocAA[1], TransformedPointLocAA[2]);
                repList.Add(TransformedPointAA);
            }

            if (NewPath[1] == (CtB - 1) && NewPath[2] == (CtC - 1))
            {
                CornerPath = CellIndicesTree[NewPath, 7];

                double[] TransformedPointLocDD = PositionTree[CornerPath, 0];
                Point3d TransformedPointDD = new Point3d(TransformedPointLocDD[0], TransformedPointLocDD[1], TransformedPointLocDD[2]);
                repList.Add(TransformedPointDD);
            }

            // Optional: Unique Centering Points
            if (Centering == "C")
            {
                // C centering adds the centre of the corner 4 to 7 quad (FFace), taken as the
                // midpoint of corners 4 and 6, only for cells in the last C layer.
                Point3d TransformedPointBB = new Point3d(PositionTree[ParentPathIndex[6], 0][0], PositionTree[ParentPathIndex[6], 0][1], PositionTree[ParentPathIndex[6], 0][2]);

                if (NewPath[2] == (CtC - 1))
                {
                    Point3d TransformedPointCC = new Point3d(PositionTree[ParentPathIndex[4], 0][0], PositionTree[ParentPathIndex[4], 0][1], PositionTree[ParentPathIndex[4], 0][2]);
                    repList.Add((TransformedPointBB + TransformedPointCC) / 2);
                }
            }
            if (Centering == "F")
            {
                // F centering adds face centres as midpoints of diagonal corners: BFace (0 and 5)
                // and EFace (0 and 7) for every cell, FFace (4 and 6) on the last C layer, DFace
                // (3 and 6) on the last B layer and CFace (1 and 6) on the last A layer.
                Point3d TransformedPointFHH = new Point3d(PositionTree[ParentPathIndex[0], 0][0], PositionTree[ParentPathIndex[0], 0][1], PositionTree[ParentPathIndex[0], 0][2]);
                Point3d TransformedPointCC = new Point3d(PositionTree[ParentPathIndex[5], 0][0], PositionTree[ParentPathIndex[5], 0][1], PositionTree[ParentPathIndex[5], 0][2]);
                Point3d TransformedPointBB = new Point3d(PositionTree[ParentPathIndex[6], 0][0], PositionTree[ParentPathIndex[6], 0][1], PositionTree[ParentPathIndex[6], 0][2]);
                Point3d TransformedPointDD = new Point3d(PositionTree[ParentPathIndex[7], 0][0], PositionTree[ParentPathIndex[7], 0][1], PositionTree[ParentPathIndex[7], 0][2]);

                if (NewPath[2] == (CtC - 1))
                {
                    Point3d TransformedPointAA = new Point3d(PositionTree[ParentPathIndex[4], 0][0], PositionTree[ParentPathIndex[4], 0][1], PositionTree[ParentPathIndex[4], 0][2]);
                    repList.Add((TransformedPointAA + TransformedPointBB) / 2);
                }
                repList.Add((TransformedPointFHH + TransformedPointCC) / 2);

                if (NewPath[1] == (CtB - 1))
                {
                    Point3d TransformedPointGG = new Point3d(PositionTree[ParentPathIndex[3], 0][0], PositionTree[ParentPathIndex[3], 0][1], PositionTree[ParentPathIndex[3], 0][2]);
                    repList.Add((TransformedPointGG + TransformedPointBB) / 2);
                }
                if (NewPath[0] == (CtA - 1))
                {
                    Point3d TransformedPointEE = new Point3d(PositionTree[ParentPathIndex[1], 0][0], PositionTree[ParentPathIndex[1], 0][1], PositionTree[ParentPathIndex[1], 0][2]);
                    repList.Add((TransformedPointEE + TransformedPointBB) / 2);
                }

                repList.Add((TransformedPointFHH + TransformedPointDD) / 2);
            }
            //output
            NewUniqueNodes = repList;
            return NewUniqueNodes;
        }
        /// <summary>
        /// Reads the position of every corner path in the cell's branch, builds six quads from
        /// corners 0 to 7 and merges them with tolerance 0 into one Brep wrapped as a GH_Brep; the
        /// result is returned and stored in NewCellBrep.
        /// </summary>
        internal GH_Brep CellBRep()
        {
            // Initalize and get inputs
            List<Point3d> pointList = new List<Point3d>();
            var CellPathIndices = CellIndicesTree.Branch(LocalPath);
            //output: Collect node points of a single cell from the DataTree via GH_Path
            // and save to pointList
            for (int i = 0; i < CellPathIndices.Count; i++)
            {
                double[] TransformedPointLoc = PositionTree.Branch(CellPathIndices[i])[0];
                Point3d TransformedPoint = new Point3d(TransformedPointLoc[0], TransformedPointLoc[1], TransformedPointLoc[2]);
                pointList.Add(TransformedPoint);
            }
            //collect surface face geometry of the cell from pointList
            // and store in newBreps
            List<Brep> newBreps = new List<Brep>();
            GH_Brep NCB = new GH_Brep();
            // Corners 0 to 3 form one quad and 4 to 7 the opposite one, with each corner i joined
            // to i+4 by the four side faces; fewer than eight corners makes pointList throw
            // ArgumentOutOfRangeException.
            Brep AFace = Brep.CreateFromCornerPoints(pointList[0], pointList[3], pointList[2], pointList[1], 0);
            Brep BFace = Brep.CreateFromCornerPoints(pointList[0], pointList[1], pointList[5], pointList[4], 0);
            Brep CFace = Brep.CreateFromCornerPoints(pointList[1], pointList[2], pointList[6], pointList[5], 0);
            Brep DFace = Brep.CreateFromCornerPoints(pointList[2], pointList[3], pointList[7], pointList[6], 0);
            Brep EFace = Brep.CreateFromCornerPoints(pointList[3], pointList[0], pointList[4], pointList[7], 0);
            Brep FFace = Brep.CreateFromCornerPoints(pointList[4], pointList[5], pointList[6], pointList[7], 0);
            newBreps.Add(AFace);
            newBreps.Add(BFace);
            newBreps.Add(CFace);
            newBreps.Add(DFace);
            newBreps.Add(EFace);
            newBreps.Add(FFace);
            // Brep.MergeBreps combines the six faces into a single Brep, which GH_Convert then
            // wraps into NCB.
            GH_Convert.ToGHBrep(Brep.MergeBreps(newBreps, 0), GH_Conversion.Primary, ref NCB);
            NewCellBrep = NCB;
            //output
            return NewCellBrep;
        }
        /// <summary>
        /// Replaces the three symmetry-group lists with new empty ones and returns the empty symbol
        /// list.
        /// </summary>
        internal List<string> SymmetryGroup()
        {
            // Initalize
            List<string> SGSymbol_ = new List<string>();
            List<string> SGDescription_ = new List<string>();
            List<int> SGNumber_ = new List<int>();
            this.SGSymbol = SGSymbol_;
            this.SGDescription = SGDescription_;
            this.SGNumber = SGNumber_;
            return SGSymbol;
        }
        /// <summary>
        /// Returns SGNumber as SymmetryGroup set it; before that call it is null.
        /// </summary>
        internal List<int> SymmetryGroupNumber()
        {
            return SGNumber;
        }
    }
}
