/*
 * Computes the nodes of a parallelepiped lattice from three counts, three edge lengths and three
 * angles, and packs the result into a Lattice object for the cell components. It first nudges any
 * angle that is an exact multiple of π and assigns all parameters to the lattice. Next it asks the
 * lattice for its system list and basis. It then visits every integer node (a, b, c) from 0 up to
 * each count, recording the node's coordinates and its own path, plus the cell's vertex paths for
 * nodes that start a cell. Positions may be mapped onto a base plane before the trees are stored.
 * The file also declares the plugin's assembly information.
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
    public class Lattice_Generator : GH_Component
    {
        // ==================================================================================================================
        //   Constructors and Destructors
        // ==================================================================================================================
        public Lattice_Generator()
            : base("Parallelepiped Lattice Generator", "Parallelepiped Lattice Generator",
                "A component for the generation of the lattice points to be used in constructing Unit Cells and Cell Topology",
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
            pManager.AddPlaneParameter("Base Plane", "BP", "Optional Base Plane for new Paralellepiped Lattice.", GH_ParamAccess.item, Plane.WorldXY);
            // A count of n gives n+1 node layers along that axis, because the loops run from 0 to
            // n inclusive.
            pManager.AddIntegerParameter("Count A", "A", "Count in the A Direction - Equivalent to 'X' in Cartesian Space", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Edge A", "Edge A", "Edge Length in A (X) Direction", GH_ParamAccess.item, 1);
            // Angles feed straight into Math.Sin and Math.Cos, so they are in radians; the default
            // of 1 means one radian.
            pManager.AddNumberParameter("Alpha", "α", "Angle of C (X) Axis from B (Y) Axis", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Count B", "B", "Count in the B Direction - Equivalent to 'Y' in Cartesian Space", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Edge B", "Edge B", "Edge Length in B (Y) Direction", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Beta", "β", "Angle of C (Z) Axis from A (X) Axis", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Count C", "C", "Count in the C Direction - Equivalent to 'Z' in Cartesian Space", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Edge C", "Edge C", "Edge Length in C (Z) Direction", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Gamma", "γ", "Angle of B (Y) Axis from A (X) Axis", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Transform", "T", "Set = True to Transform the Lattice to a Base Plane other than the World XY", GH_ParamAccess.item, false);
        }
        // ==================================================================================================================
        /// <para>
        /// Registers all the output parameters for this component.
        /// </para>
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Lattice", "L", "Contains properties of the Lattice itself. Pass on to the Cell Generators", GH_ParamAccess.item);
            pManager.AddGenericParameter("Nodes", "N", "Contains properties of the Lattice Nodes. Pass on to the Cell Generators", GH_ParamAccess.item);
        }
        // ==================================================================================================================
        /// <para>
        /// This is the method that actually does the work.
        /// </para>
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Lattice lattice = new Lattice();
            Node node = new Node();

            Plane BP = new Plane();

            int CA = 0;
            double edgeA = 0;
            double alpha = 0;

            int CB = 0;
            double edgeB = 0;
            double beta = 0;

            int CC = 0;
            double edgeC = 0;
            double gamma = 0;

            bool transformState = false;

            DA.GetData(0, ref BP);
            DA.GetData(1, ref CA);
            DA.GetData(2, ref edgeA);
            DA.GetData(3, ref alpha);

            DA.GetData(4, ref CB);
            DA.GetData(5, ref edgeB);
            DA.GetData(6, ref beta);

            DA.GetData(7, ref CC);
            DA.GetData(8, ref edgeC);
            DA.GetData(9, ref gamma);

            DA.GetData(10, ref transformState);

            // An angle that is an exact multiple of π gets 0.01 added, so an input of 0 becomes
            // 0.01. At such angles the sines in the y and z formulas are zero or almost zero,
            // which would stack layers on top of each other. Angles that are only close to a
            // multiple of π are left unchanged.
            if (alpha % Math.PI == 0 || beta % Math.PI == 0 || gamma % Math.PI == 0)
            {
                if (alpha % Math.PI == 0)
                {
                    alpha = alpha + 0.01;
                }
                if (beta % Math.PI == 0)
                {
                    beta = beta + 0.01;
                }
                if (gamma % Math.PI == 0)
                {
                    gamma = gamma + 0.01;
                }
            }

            lattice.BP = BP;
            lattice.CtA = CA;
            lattice.EdA = edgeA;
            lattice.Alpha = alpha;
            lattice.CtB = CB;
            lattice.EdB = edgeB;
            lattice.Beta = beta;
            lattice.CtC = CC;
            lattice.EdC = edgeC;
            lattice.Gamma = gamma;
            lattice.TransformState = transformState;

            // Called only after every count, edge and angle has been assigned to the lattice
            // above.
            List<string> lSysList = lattice.NewLatticeSystem();
            string lbasis = lattice.NewLatticeBasis();

            DataTree<double[]> positionTree = new DataTree<double[]>();
            DataTree<GH_Path> rootIndexTree = new DataTree<GH_Path>();
            DataTree<GH_Path> cellIndicesTree = new DataTree<GH_Path>();
            DataTree<GH_Path> indicesTree = new DataTree<GH_Path>();

            int a = 0;
            int b = 0;
            int c = 0;

            double x = 0;
            double y = 0;
            double z = 0;

            // The loops nest C, then B, then A, so A varies fastest. positionTree and indicesTree
            // receive their branches in the same sequence, which the constructor relies on when it
            // reads both trees by branch number.
            for (c = 0; c <= CC; c++)
            {
                // z depends only on c. With all edges 1 and all three angles π/2, this gives x =
                // a, y = b and z = c, which is a unit cubic grid.
                z = c * edgeC * (Math.Sin(alpha) * Math.Sin(beta));
                for (b = 0; b <= CB; b++)
                {
                    y = b * edgeB * Math.Sin(gamma) + c * edgeC * Math.Cos(alpha) * Math.Sin(beta);
                    for (a = 0; a <= CA; a++)
                    {
                        // x includes the lean of the B and C edges. For example, with edges of 1,
                        // γ = π/3 and β = π/2, node (0,1,0) lands at x = 0.5 and y ≈ 0.866.
                        x = a * edgeA + (b * edgeB * Math.Cos(gamma) + c * edgeC * Math.Cos(beta));
                        // One Node instance is overwritten for every node. Its indices are set
                        // before CubeVertexIndices is called below. After the loops it holds the
                        // last node, (CA, CB, CC), which is what output 1 carries.
                        node.XInd = a;
                        node.YInd = b;
                        node.ZInd = c;
                        GH_Path locationPath = new GH_Path(a, b, c);
                        node.XCartesian = x;
                        node.YCartesian = y;
                        node.ZCartesian = z;
                        double[] intCoor = new double[3] { x, y, z };
                        // Each node gets its own {a;b;c} branch with a single item at index 0. The
                        // position tree holds the [x, y, z] array and indicesTree holds the path
                        // itself.
                        positionTree.Insert(intCoor, locationPath, 0);
                        indicesTree.Insert(locationPath, locationPath, 0);
                        // Only nodes below the upper limit on all three axes start a cell, so
                        // there are CA·CB·CC cells. For example, CA = CB = CC = 1 gives 8 nodes
                        // and one root, {0;0;0}.
                        if (a != CA && b != CB && c != CC)
                        {
                            rootIndexTree.Insert(locationPath, locationPath, 0);
                            List<GH_Path> cellVertexIndices = node.CubeVertexIndices();
                            for (int d = 0; d < cellVertexIndices.Count; d++)
                            {
                                // Add appends, so each root's branch lists its vertex paths in the
                                // order CubeVertexIndices returns them.
                                cellIndicesTree.Add(cellVertexIndices[d], locationPath);
                            }
                        }
                    }
                }

                // This block sits inside the C loop, so it runs after every layer and reassigns
                // the lattice's trees each time. The trees left after the last layer cover every
                // node.
                DataTree<double[]> transTree = new DataTree<double[]>();

                if (transformState)
                {
                    // The plane mapping is used when the plane's origin is not the world
                    // origin. Otherwise the untransformed positions pass through.
                    if (BP.OriginX != 0 || BP.OriginY != 0 || BP.OriginZ != 0)
                    {
                        // Maps the world XY frame onto the base plane. Each position is then
                        // transformed as a vector and shifted by the offset of the plane's origin
                        // from the world origin.
                        Transform transform = Transform.PlaneToPlane(Plane.WorldXY, BP);

                        for (int d = 0; d < positionTree.BranchCount; d++)
                        {
                            Vector3d newOrigin = BP.Origin - Plane.WorldXY.Origin;

                            double xcoor = positionTree.Branch(d)[0][0];
                            double ycoor = positionTree.Branch(d)[0][1];
                            double zcoor = positionTree.Branch(d)[0][2];
                            // Taking the path from indicesTree with the same branch number d keeps
                            // each transformed point under its node's path.
                            GH_Path path = indicesTree.Branch(d)[0];

                            Vector3d pointCoor = new Vector3d(xcoor, ycoor, zcoor);
                            pointCoor.Transform(transform);
                            pointCoor += newOrigin;

                            double[] transCoors = new double[3] { pointCoor[0], pointCoor[1], pointCoor[2] };

                            transTree.Insert(transCoors, path, 0);
                        }
                    }
                    else
                    {
                        transTree = positionTree;
                    }

                    lattice.PositionTree = transTree;
                }
                else
                {
                    lattice.PositionTree = positionTree;
                }

                lattice.RootIndexTree = rootIndexTree;
                lattice.CellIndicesTree = cellIndicesTree;
                lattice.IndicesTree = indicesTree;

                lattice.LSysList = lSysList;
                lattice.LBasis = lbasis;
            }

            // The whole Lattice object goes out through a generic parameter; the Lattice Cell
            // Constructor reads its counts, trees, system list and basis.
            DA.SetData(0, lattice);
            DA.SetData(1, node);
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
                return Properties.Resources.Cubic_Lattice_01;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this value to find the component in saved definitions, so it has to
            // stay fixed.
            get { return new Guid("ea611d65-6592-4ff7-8770-3eacfd12adbf"); }
        }
    }

    /// <summary>
    /// Describes the plugin assembly to Grasshopper: its name, a fixed Id, no icon, and empty
    /// description and author fields.
    /// </summary>
    public class TelteBexInfo : GH_AssemblyInfo
    {
        public override string Name
        {
            get
            {
                return "TelteBex";
            }
        }
        public override System.Drawing.Bitmap Icon
        {
            get
            {
                return null;
            }
        }
        public override string Description
        {
            get
            {
                return "";
            }
        }
        public override Guid Id
        {
            get
            {
                return new Guid("dd138664-ae21-4e7a-80f9-5b6174effc23");
            }
        }

        public override string AuthorName
        {
            get
            {
                return "";
            }
        }
        public override string AuthorContact
        {
            get
            {
                return "";
            }
        }
    }
}
