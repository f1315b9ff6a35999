/*
 * Builds per-cell points and cell boundary BReps from a Lattice object produced upstream. It
 * copies the lattice's counts and index trees onto one Cell object and checks the requested
 * lattice system against the lattice's own list. When switched on, it then walks every root path
 * to collect root nodes, the centering and each cell's unique nodes, and separately builds one
 * BRep per cell. The single Cell instance is reused for every path, which is why LocalPath is
 * reassigned before each Cell call. Outputs whose switch is off stay as empty trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace TelteBex
{
    public class Lattice_Cell_Constructor : GH_Component
    {
        public Lattice_Cell_Constructor()
            : base("Lattice Cell Constructor", "Lattice Cell Constructor",
                "A component for the generation of Cell Topology across the entire Lattice",
                "Velbelio", "Generators")
        {
        }
        // ==================================================================================================================
        /// <para>
        /// Registers all the input parameters for this component.
        /// </para>
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Lattice", "L", "Contains the definition of the characteristics of the lattice. Passed from Lattice Generator", GH_ParamAccess.item); // 0
            pManager.AddGenericParameter("Nodes", "N", "Contains the characteristics of the lattice nodes. Pass on to the Cell Generators", GH_ParamAccess.item); // 1
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the generated Lattice belongs", GH_ParamAccess.item); // 2
            pManager.AddTextParameter("Centering Type", "C", "The type of centering present in the cell. P = Primitive (simple), C = Base-Centered, I = Body-Centered, F = Face-Centered on all faces, R = Rhombohedral Primitive", GH_ParamAccess.item); // 3
            pManager.AddBooleanParameter("Generate Points", "P", "Set to True to calculate the Points in each Unit Cell", GH_ParamAccess.item, false); // 4
            pManager.AddBooleanParameter("Generate Cell BReps", "CB", "Set to True to calculate BRep enclosing each Unit Cell", GH_ParamAccess.item, false); // 5
        }
        // ==================================================================================================================
        /// <para>
        /// Registers all the output parameters for this component.
        /// </para>
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Centering Type", "CT", "Centering Type, or Warning", GH_ParamAccess.item);
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the generated Lattice belongs", GH_ParamAccess.item);
            pManager.AddTextParameter("Basis Plane", "BP", "The two axes which describe the basis plane for the Lattice", GH_ParamAccess.item);
            pManager.AddPointParameter("Node Position Tree", "NPT", "All 3d Parallelipiped Lattice Nodes", GH_ParamAccess.tree);
            pManager.AddPointParameter("Root Nodes", "R", "Indices of all Nodes that are the Root Node of a Primitive Cell of the same Path", GH_ParamAccess.tree);
            pManager.AddPathParameter("Cell Indices Tree", "CIT", "Indices of the Vertices in each Primitive (P) Cell", GH_ParamAccess.tree);
            pManager.AddPointParameter("Unique Nodes", "UN", "All Nodes, grouped by which cell to which they are unique.", GH_ParamAccess.tree);
            pManager.AddBrepParameter("Cell Bounding BRep", "CBB", "BRep of a single cell based on Centering Type", GH_ParamAccess.tree);
        }
        // ==================================================================================================================
        /// <para>
        /// This is the method that actually does the work.
        /// </para>
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Get data from Parameters
            Lattice lattice = new Lattice();
            Node node = new Node();
            Cell cell = new Cell();

            // These values remain if GetData finds nothing for an input, because GetData leaves
            // its ref argument unchanged when it fails.
            string lSys = "Triclinic";
            string centering = "If you see this, something has gone wrong.";
            bool pointState = false;
            bool bRepState = false;

            DA.GetData(0, ref lattice);
            DA.GetData(1, ref node);
            DA.GetData(2, ref lSys);
            DA.GetData(3, ref centering);
            DA.GetData(4, ref pointState);
            DA.GetData(5, ref bRepState);

            // The cell needs the three counts and all four index trees in place before any of its
            // methods run in the loops below.
            cell.CtA = lattice.CtA;
            cell.CtB = lattice.CtB;
            cell.CtC = lattice.CtC;
            DataTree<double[]> positionTree = lattice.PositionTree;
            cell.PositionTree = positionTree;
            DataTree<GH_Path> rootIndexTree = lattice.RootIndexTree;
            cell.RootIndexTree = rootIndexTree;
            DataTree<GH_Path> cellIndicesTree = lattice.CellIndicesTree;
            cell.CellIndicesTree = cellIndicesTree;
            DataTree<GH_Path> indicesTree = lattice.IndicesTree;
            cell.IndicesTree = indicesTree;

            List<string> lSysList = lattice.LSysList;
            string lbasis = lattice.LBasis;

            DataTree<Point3d> pointTree = new DataTree<Point3d>();
            DataTree<Point3d> newPointTree = new DataTree<Point3d>();

            GH_Structure<GH_Brep> structBrep = new GH_Structure<GH_Brep>();
            DataTree<Point3d> prePointTree = new DataTree<Point3d>();

            cell.LBasis = lbasis;
            cell.Centering = centering;

            bool systemFound = false;
            // A system name the lattice does not list is replaced by the first listed system.
            for (int i = 0; i < lSysList.Count; i++)
            {
                // The comparison uses string ==, so it is exact and case-sensitive.
                if (lSys == lSysList[i])
                {
                    lSys = lSysList[i];
                    systemFound = true;
                }
            }
            if (systemFound == false)
            {
                // This throws if the lattice supplied an empty system list, since index 0 does not
                // exist then.
                lSys = lSysList[0];
            }

            cell.LSys = lSys;
            cell.LSysList = lSysList;

            if (pointState)
            {
                // Every node becomes one point under its own {a;b;c} path. positionTree and
                // indicesTree are read with the same branch number p, which depends on both trees
                // holding their branches in the same order.
                for (int p = 0; p < positionTree.BranchCount; p++)
                {
                    GH_Path indexPath = indicesTree.Path(p);
                    cell.LocalPath = indexPath;
                    // Each branch of the position tree holds a single three-element coordinate
                    // array at index 0.
                    double[] cellLocation = positionTree[indexPath, 0];
                    Point3d pointLocation = new Point3d(cellLocation[0], cellLocation[1], cellLocation[2]);
                    prePointTree.Insert(pointLocation, indexPath, 0);
                }

                for (int a = 0; a < rootIndexTree.BranchCount; a++)
                {
                    GH_Path rootIndexPath = rootIndexTree.Path(a);
                    cell.LocalPath = rootIndexPath;
                    // Called after LocalPath is set and before NewRootNode and Centering are read.
                    cell.NewRoot();
                    cell.NewCentering();

                    // This is overwritten on every pass, so the value tested below and sent to
                    // output 0 is the one left by the last root path.
                    centering = cell.Centering;

                    Point3d rootNode = cell.NewRootNode;
                    pointTree.Insert(rootNode, rootIndexPath, 0);
                }

                for (int a = 0; a < rootIndexTree.BranchCount; a++)
                {
                    int i = 0;
                    int j = 0;
                    GH_Path rootIndexPath = rootIndexTree.Path(a);
                    cell.LocalPath = rootIndexPath;
                    // Reads the root point that the previous loop stored for this path, so that
                    // loop has to finish first.
                    Point3d rootNode = pointTree.Branch(rootIndexPath)[0];
                    // For these centered types the root point takes index 0 and j becomes 1, which
                    // shifts the unique nodes up by one. For "P", or any other text, they start at
                    // 0. For example, "I" with two unique nodes gives the root at 0 and the unique
                    // nodes at 1 and 2.
                    if (centering == "R" || centering == "I" || centering == "C" || centering == "F")
                    {
                        newPointTree.Insert(rootNode, rootIndexPath, 0);
                        j++;
                    }

                    // Fills NewUniqueNodes for the current LocalPath; the list is read straight
                    // after the call.
                    cell.UniqueNodes();
                    List<Point3d> uniqueNodesList = cell.NewUniqueNodes;
                    for (i = 0; i < uniqueNodesList.Count; i++)
                    {
                        newPointTree.Insert(uniqueNodesList[i], rootIndexPath, (i + j));
                    }
                }
            }

            if (bRepState)
            {
                // Stores one BRep per root path at index 0. This loop runs whether or not the
                // point loops ran.
                for (int i = 0; i < rootIndexTree.BranchCount; i++)
                {
                    cell.LocalPath = rootIndexTree.Path(i);
                    cell.CellBRep();
                    structBrep.Insert(cell.NewCellBrep, rootIndexTree.Path(i), 0);
                }
            }

            // With point generation off, the centering output is the input text unchanged and
            // outputs 3, 4 and 6 are empty trees. Output 5 is the lattice's cell indices tree as
            // it was received.
            DA.SetData(0, centering);
            DA.SetData(1, lSys);
            DA.SetData(2, lbasis);
            DA.SetDataTree(3, prePointTree);
            DA.SetDataTree(4, pointTree);
            DA.SetDataTree(5, cellIndicesTree);
            DA.SetDataTree(6, newPointTree);
            DA.SetDataTree(7, structBrep);
        }

        // ==================================================================================================================

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Cubic_Body_Cell_Constructor;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this value to find the component in saved definitions, so it has to
            // stay fixed.
            get { return new Guid("aa31a9ee-c664-490a-a500-fc59440c4a64"); }
        }
    }
}
