using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Builds one unit cell from the lattice and node data produced upstream, and outputs its
    /// centering, lattice system, basis, vertices and bounding Brep.
    /// </summary>
    public class Single_Unit_Cell : GH_Component
    {
        public Single_Unit_Cell()
          : base("Unit Cell Generator", "Unit Cell Generator",
            "Generates a single Unit Cell based on the properties of the Lattice",
            "Velbelio", "Generators")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Lattice", "L", "Contains the definition of the characteristics of the lattice. Passed from Lattice Generator", GH_ParamAccess.item);
            pManager.AddGenericParameter("Nodes", "N", "Contains the characteristics of the lattice nodes. Pass on to the Cell Generators", GH_ParamAccess.item);
            pManager.AddTextParameter("Lattice System", "S", "The Lattice System upon which to base the Unit Cell properties", GH_ParamAccess.item);
            pManager.AddTextParameter("Centering Type", "C", "The type of Centering to assign to the Cell. P = Primitive (simple), C = Base-Centered, I = Body-Centered, F = Face-Centered on all faces, R = Rhombohedral Primitive", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Centering Type", "CT", "Centering Type, or Warning", GH_ParamAccess.item);
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the generated Lattice belongs", GH_ParamAccess.item);
            pManager.AddTextParameter("Basis Plane", "BP", "The two axes which describe the basis plane for the Lattice", GH_ParamAccess.item);
            pManager.AddPointParameter("Cell Vertices", "CV", "All Vertices of the Unit Cell", GH_ParamAccess.tree);
            pManager.AddBrepParameter("Cell Bounding BRep", "CBB", "BRep Bounding the Unit Cell", GH_ParamAccess.tree);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Lattice Lat = new Lattice();
            Node N = new Node();
            Cell C = new Cell();

            // This default holds only if no system text is supplied. A supplied name that does not
            // match LSysList is replaced below anyway.
            string LSys = "Triclinic";
            // This text reaches the output only if no centering is supplied. After NewCentering it
            // is overwritten from C.Centering.
            string centering = "If you see this, something has gone wrong.";

            DA.GetData(0, ref Lat);
            DA.GetData(1, ref N);
            DA.GetData(2, ref LSys);
            DA.GetData(3, ref centering);

            // dummy data for properties unused in this component
            C.CtA = 1;
            C.CtB = 1;
            C.CtC = 1;

            // data set from Lattice data processing
            DataTree<double[]> PosTree = Lat.PositionTree;
            C.PositionTree = PosTree;

            DataTree<GH_Path> RootTree = Lat.RootIndexTree;
            C.RootIndexTree = RootTree;

            C.CellIndicesTree = Lat.CellIndicesTree;

            DataTree<GH_Path> UTree = Lat.IndicesTree;
            C.IndicesTree = UTree;

            // output and internal trees defined outside of loops to maintain
            // scope
            DataTree<Point3d> VTree = new DataTree<Point3d>();
            DataTree<Point3d> CPoints = new DataTree<Point3d>();
            GH_Structure<GH_Brep> CBrep = new GH_Structure<GH_Brep>();
            DataTree<Point3d> BNodes = new DataTree<Point3d>();

            // set lattice system and basis from strings sent through from 
            // lattice
            List<string> LSysList = Lat.LSysList;
            string LBasis = Lat.LBasis;
            C.LBasis = LBasis;
            C.Centering = centering;

            // choose which Lattice system type the cell contains
            // verify name, and if not pass back a generic name from LSysList[0]
            bool verify = false;
            for (int i = 0; i < LSysList.Count; i++)
            {
                if (LSys == LSysList[i])
                {
                    LSys = LSysList[i];
                    verify = true;
                }
            }
            if (verify == false)
            {
                LSys = LSysList[0];
            }
            C.LSys = LSys;
            C.LSysList = LSysList;

            // Converts the Translational Lattice Node Index Tree from the 
            // Lattice Component
            // into a general Nodal Tree
            for (int i = 0; i <= 1; i++)
            {
                GH_Path tempPath = UTree.Path(i);
                C.LocalPath = tempPath;

                double[] temp = PosTree[tempPath, 0];
                Point3d xTemp = new Point3d(temp[0], temp[1], temp[2]);
                BNodes.Insert(xTemp, tempPath, 0);

            }

            // to minimize creation of shared faces and lines, only keep the 
            // root node of the single cell
            for (int i = 0; i < 1; i++)
            {
                GH_Path tempPath = RootTree.Path(i);
                C.LocalPath = tempPath;
                C.NewRoot();
                C.NewCentering();
                // NewCentering may rewrite C.Centering, for example to a warning. Reading it back
                // keeps the output and the centering test below in step with the cell.
                centering = C.Centering; // a confusing workaround for the 
                                         // editing of the warning message
                Point3d NRN = C.NewRootNode;
                VTree.Insert(NRN, tempPath, 0);
            }

            // use only the new root node to generate a new point array
            for (int i = 0; i < 1; i++)
            {
                int shift2 = 0;

                GH_Path tempPath = RootTree.Path(i);
                C.LocalPath = tempPath;
                Point3d RootPoint = VTree.Branch(tempPath)[0];

                // Only these four centerings put the root at item 0. For any other value,
                // including a warning, the unique nodes start at index 0 instead.
                if ((centering == "R") || (centering == "I") || (centering == "C") || (centering == "F"))
                {
                    // Bring forward the root node for centered lattices
                    CPoints.Insert(RootPoint, tempPath, 0);
                    // The offset makes the unique nodes follow the root, e.g. root at 0 and three
                    // unique nodes at 1, 2, 3.
                    shift2 = shift2 + 1;
                }

                // Determine the "Unique Nodes" - nodes contained only within 
                // the current cell
                C.UniqueNodes();
                // Bring forward the visual representation of Unique Nodes into 
                // a Branch Tree
                List<Point3d> np = C.NewUniqueNodes;
                for (int j = 0; j < np.Count; j++)
                {
                    CPoints.Insert(np[j], tempPath, j + shift2);
                }
            }
            // Create BRep for the Cell using the new Root Node for 
            // Translation
            for (int i = 0; i < 1; i++)
            {
                // CellBRep reads LocalPath, so it is reset to the same root path first.
                C.LocalPath = RootTree.Path(i);
                C.CellBRep();
                CBrep.Insert(C.NewCellBrep, RootTree.Path(i), 0);
            }

            DA.SetData(0, centering);
            DA.SetData(1, LSys);
            DA.SetData(2, LBasis);
            DA.SetDataTree(3, CPoints);
            DA.SetDataTree(4, CBrep);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Cubic_Unit_Cell_Bounding_Box;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("e79bae91-166f-483b-b2ba-5dcd0a42f432"); }
        }
    }
}
