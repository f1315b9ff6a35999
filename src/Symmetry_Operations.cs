using Grasshopper;
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

namespace TelteBex
{

    /// <summary>
    /// Grasshopper component that copies the input geometry by the symmetry elements in a
    /// space-group symbol. It applies them about each lattice origin of a unit cell and outputs the
    /// originals together with every copy.
    /// </summary>
    public class Symmetry_Operations : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Symmetry_Operations class.
        /// </summary>
        public Symmetry_Operations()
          : base("Symmetry Operations", "Symmetry Operations",
              "Processes Symmetry Operations on Geometry, based on the Hermann-Mauguin (aka International) Symbol. This component is VERY MUCH still under development. Use at your own risk!!!",
              "Velbelio", "Symmetry")
        {
        }



        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Geometry", "G", "The Geometry to subject to the transformations based on the chosen Symmetry Group", GH_ParamAccess.list);
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the Space Symmetry Group belongs", GH_ParamAccess.item, "Triclinic");
            pManager.AddTextParameter("Symbol", "Sym", "String containing long-form International (Hermann-Mauguin) Symbol for Space Group. Connect from S output of Symbol Composer Component.", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "The Points which will be the basis of the Symmetry Operations. Connect to the CV output of the Unit Cell Component", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Unit Cell", "CBB", "Unit Cell for Symmetry Operations. Connect to CBB Output of Unit Cell Component", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Result", "R", "The Geometry resulting from the application of the Symmetry Operations to the input Geometry.", GH_ParamAccess.list);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Symmetry_Operations;
        /// <summary>
        /// Solves the component. Here is where the magic happens.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //instantiates a new instance of the Symmetries object
            Symmetries symOp = new Symmetries();
            var latSys = "Triclinic";
            var symbol = "";
            //variables and containers to collect input
            var geo = new List<GH_GeometricGooWrapper>();
            var points = new List<Point3d>();
            //origins of the symmetry operations, one for each lattice point of the cell
            var origins = new List<Point3d>();
            var baseBrep = new Brep();
            var geoResult = new List<IGH_GeometricGoo>();
            var geoOutput = new List<IGH_GeometricGoo>();

            //variables for Symmetry Operation
            //principle symmetry translations
            Vector3d ePoint0 = default(Vector3d);//3d inital vector of a, b, or c
            Vector3d ePoint1 = default(Vector3d);//3d inital vector of a, b, or c
            Vector3d ePoint2 = default(Vector3d);//3d inital vector of a, b, or c
            //initializes a container for the intial vectors 
            List<Vector3d> origVec = new List<Vector3d>();
            //planes, wo origins stored in pointZ list
            Plane planeA = default(Plane);
            Plane planeB = default(Plane);
            Plane planeC = default(Plane);
            List<Plane> planesOrig = new List<Plane>();

            //inital indexers
            var rots = 0;
            var screwSubscript = 0;


            //input data to Data Access object for input parameters
            DA.GetDataList(0, geo);
            // GetData leaves the default "Triclinic" in place when nothing is connected.
            DA.GetData(1, ref latSys);
            DA.GetData(2, ref symbol);
            DA.GetDataList(3, points);
            DA.GetData(4, ref baseBrep);

            //centered cells start their corner points one index later
            var cornerOffset = 0;
            // Reading symbol[0] needs a non-empty symbol, or it throws. For I, C and F cells the
            // corner points are shifted one index later in the point list, so every corner lookup
            // below is offset by cornerOffset.
            if (symbol[0] == 'I' || symbol[0] == 'C' || symbol[0] == 'F')
            {
                cornerOffset = 1;
            }
            //defines VA, VB, VC for all cell types
            Vector3d eVecP = new Vector3d(points[cornerOffset + 1] - points[cornerOffset]);
            Vector3d eVecP1 = new Vector3d(points[cornerOffset + 3] - points[cornerOffset]);
            Vector3d eVecP2 = new Vector3d(points[cornerOffset + 4] - points[cornerOffset]);
            Vector3d eVecP3 = new Vector3d(points[cornerOffset + 3] - points[cornerOffset + 1]);
            Vector3d eVecP4 = new Vector3d(points[cornerOffset + 4] - (points[cornerOffset + 1] + points[cornerOffset + 3]));
            Vector3d eVecP5 = new Vector3d(eVecP + eVecP1);
            Vector3d eVecP6 = new Vector3d((2 * (eVecP)) + eVecP1);
            Vector3d eVecP7 = new Vector3d(eVecP + eVecP1 + eVecP2);
            //parses input symbol into a string list after whitespaces
            var symList = new List<string>(symbol.Split(' '));
            //selects the correct orgins for reflected geometry depending on the Bravais Lattice
            if (symList[0] == "P" || symList[0] == "I" || symList[0] == "R")
            {
                origins.Add(points[0]);
            }
            if (symList[0] == "C")
            {
                origins.Add(points[0]);
                // For C lattices, points[9] is used as a second origin. For F lattices, points[9]
                // to points[13] are used. The point list must therefore hold at least 10 or 14
                // entries.
                origins.Add(points[9]);
            }
            if (symList[0] == "F")
            {
                origins.Add(points[0]);
                origins.Add(points[9]);
                origins.Add(points[10]);
                origins.Add(points[11]);
                origins.Add(points[12]);
                origins.Add(points[13]);
            }
            //fills the intital vector list with the corresponding values based on the lattice vector
            if (latSys == "Triclinic")
            {
            }
            if (latSys == "Monoclinic")
            {
                // Monoclinic takes the axes A, B and C and their planes for positions 1 to 3, set
                // with Orthorhombic's below.
            }
            else
            {
                // Every lattice system except Monoclinic reads symList[1..3], so the symbol must
                // split into at least four space-separated parts. Triclinic also lands here, and
                // its ePoint values stay zero.
                var aVar = symList[1];
                var bVar = symList[2];
                var cVar = symList[3];
            }
            if (latSys == "Orthorhombic" || latSys == "Monoclinic")
            {
                // The ePoint values are copied before the Unitize calls below. Vector3d is a
                // struct, so origVec keeps the full cell lengths that the screw translations
                // scale. Only the plane axes use the unit vectors.
                ePoint0 = eVecP;
                ePoint1 = eVecP1;
                ePoint2 = eVecP2;
                //orthagonal constraint
                eVecP.Unitize();
                eVecP1.Unitize();
                eVecP2.Unitize();
            }
            if (latSys == "Tetragonal")
            {
                ePoint0 = eVecP2;
                ePoint1 = eVecP;
                ePoint2 = eVecP5;
                //orthagonal constraint
                eVecP.Unitize();
                eVecP1.Unitize();
                eVecP2.Unitize();
                eVecP5.Unitize();
                eVecP3.Unitize();
            }
            if (latSys == "Trigonal" || latSys == "Hexagonal")
            {
                ePoint0 = eVecP2;
                ePoint1 = eVecP;
                ePoint2 = eVecP6;
                //orthagonal constraint
                eVecP.Unitize();
                eVecP1.Unitize();
                eVecP2.Unitize();
                eVecP6.Unitize();
            }
            if (latSys == "Cubic")
            {
                ePoint0 = eVecP;
                ePoint1 = eVecP7;
                ePoint2 = eVecP5;
                //orthagonal constraint
                eVecP.Unitize();
                eVecP1.Unitize();
                eVecP2.Unitize();
                eVecP7.Unitize();
                eVecP5.Unitize();
                eVecP4.Unitize();
                eVecP3.Unitize();
            }
            //inserts the initial vector values
            origVec.Insert(0, ePoint0);
            origVec.Insert(1, ePoint1);
            origVec.Insert(2, ePoint2);
            //iterates through each of the origins to insert plane values
            for (int t = 0; t < origins.Count; t++)
            {
                // symOp.XFormBP is set to the current origin, so every operation on symOp in this
                // pass works about this origin.
                symOp.XFormBP = origins[t];
                if (latSys == "Orthorhombic" || latSys == "Monoclinic")
                {
                    planeA.Origin = origins[t];
                    planeA.XAxis = eVecP1;
                    planeA.YAxis = eVecP2;
                    planeA.ZAxis = eVecP;
                    planeB.Origin = origins[t];
                    planeB.XAxis = eVecP2;
                    planeB.YAxis = eVecP;
                    planeB.ZAxis = eVecP1;
                    planeC.Origin = origins[t];
                    planeC.XAxis = eVecP;
                    planeC.YAxis = eVecP1;
                    planeC.ZAxis = eVecP2;
                }
                if (latSys == "Tetragonal")
                {
                    planeA.Origin = origins[t];
                    planeA.XAxis = eVecP;
                    planeA.YAxis = eVecP1;
                    planeA.ZAxis = eVecP2;
                    planeB.Origin = origins[t];
                    planeB.XAxis = eVecP1;
                    planeB.YAxis = eVecP2;
                    planeB.ZAxis = eVecP;
                    planeC.Origin = origins[t];
                    planeC.XAxis = eVecP3;
                    planeC.YAxis = eVecP2;
                    planeC.ZAxis = eVecP5;
                }
                if (latSys == "Trigonal" || latSys == "Hexagonal")
                {
                    planeA.Origin = origins[t];
                    planeA.XAxis = eVecP;
                    planeA.YAxis = eVecP1;
                    planeA.ZAxis = eVecP2;
                    planeB.Origin = origins[t];
                    planeB.XAxis = eVecP1;
                    planeB.YAxis = eVecP2;
                    planeB.ZAxis = eVecP;
                    planeC = new Plane(origins[t], eVecP6);
                }
                if (latSys == "Cubic")
                {
                    planeA.Origin = origins[t];
                    planeA.XAxis = eVecP1;
                    planeA.YAxis = eVecP2;
                    planeA.ZAxis = eVecP;
                    planeB = new Plane(origins[t], eVecP7);
                    planeC.Origin = origins[t];
                    planeC.XAxis = eVecP3;
                    planeC.YAxis = eVecP2;
                    planeC.ZAxis = eVecP5;
                }
                // Inserting at 0, 1 and 2 on each pass pushes the previous origin's planes further
                // back. Indices 0 to 2 therefore always hold the planes of the current origin.
                planesOrig.Insert(0, planeA);
                planesOrig.Insert(1, planeB);
                planesOrig.Insert(2, planeC);
                ////converts object, subclassing GH_GeometricGooWrapper, into base IGH_GeometricGoo
                // Each origin starts again from the input geometry, so no origin transforms the
                // results of an earlier one.
                geoResult = new List<IGH_GeometricGoo>(geo);
                var tempList = new List<IGH_GeometricGoo>();
                // Positions 1 to 3 of the symbol pair with origVec[r-1] and planesOrig[r-1].
                for (int r = 1; r < 4; r++)
                {
                    Vector3d vector = origVec[r - 1];
                    // symOp.XFormVec gets the full-length vector that belongs to this symbol
                    // position.
                    symOp.XFormVec = vector;
                    Plane planeZ = planesOrig[r - 1];
                    // Each symbol position is read one character at a time. The flags allow only
                    // the first rotation and the first inversion in a position to take effect.
                    var positionChars = symList[r].ToCharArray();
                    var firstRotOp = false;
                    var firstInvOp = false;

                    //init boolean to add additional symmetry elements
                    //iterates thorugh each char array character
                    for (int i = 0; i < positionChars.Length; i++)
                    {
                        ///if character is 1, skip it, if '-', and the previous one is a 1, mirror it through center.
                        if (positionChars[i] == '1' || positionChars[i] == '-')
                        {
                            // A position consisting only of '1' or '-' adds nothing, so its scan
                            // stops here.
                            if (positionChars.Length == 1)
                            {
                                break;
                            }
                            if (positionChars[i] == '-')
                            {
                                // This branch reads the character before '-'. It only inverts when
                                // that character is '1', as in "1-"; after another digit, as in
                                // "4-", the rotoinversion block below applies it.
                                if (positionChars[i - 1] == '1')
                                {
                                    //creates a new container to store the mirrored results
                                    var tempList2 = new List<IGH_GeometricGoo>();
                                    //second index to count up and provide correct results
                                    for (int geoIndex2 = 0; geoIndex2 < geoResult.Count; geoIndex2++)
                                    {
                                        //here is the sub that duplicates the elements
                                        IGH_GeometricGoo dupItem = geoResult[geoIndex2].DuplicateGeometry();
                                        //we then create a new transformation operation to invert the duplicated element
                                        // Scaling by -1 about the origin point is a point
                                        // inversion through that point.
                                        Transform trInvert = Transform.Scale(origins[t], -1);
                                        dupItem.Transform(trInvert);
                                        //adds the inverted element to the output list
                                        tempList2.Add(geoResult[geoIndex2]);
                                        tempList2.Add(dupItem);
                                    }
                                    geoResult = tempList2;

                                    firstInvOp = true;
                                }
                            }
                        }
                        if (!firstRotOp)
                        {
                            if (positionChars[i] == '2' || positionChars[i] == '3' || positionChars[i] == '4' || positionChars[i] == '6')
                            {
                                //define the rotations for the rotation ccw relative to the vector value
                                //convert op code to an int that specifies the correct rotation.
                                rots = positionChars[i] - '0';
                                symOp.XFormRotElements = rots;
                                var tempList2 = new List<IGH_GeometricGoo>();
                                for (int geoIndex2 = 0; geoIndex2 < geoResult.Count; geoIndex2++)
                                {
                                    // This makes rots-1 rotated copies per item, so the list grows
                                    // by a factor of rots. For example, 2 items with '3' become 2
                                    // + 4 = 6. The copies are appended after all originals.
                                    for (int rotIndex2 = 1; rotIndex2 < rots; rotIndex2++)
                                    {
                                        IGH_GeometricGoo ggResult = geoResult[geoIndex2];
                                        //here is the sub that duplicates the elements
                                        IGH_GeometricGoo dupItem = ggResult.DuplicateGeometry();
                                        GH_GeometricGooWrapper wrapper = new GH_GeometricGooWrapper();
                                        wrapper.CastFrom(dupItem);
                                        //we then rotate the duplicated element
                                        symOp.XFormRotSingle = rotIndex2;
                                        symOp.Geometry = wrapper;
                                        symOp.Rotations();
                                        GH_GeometricGooWrapper gooResult = symOp.GeometryOut;
                                        //adds the rotated element to the output list
                                        tempList2.Add(gooResult);
                                    }
                                }
                                geoResult.AddRange(tempList2);
                                firstRotOp = true;
                            }
                        }
                        if (positionChars[i] == '-')
                        {
                            if (!firstInvOp)
                            {
                                var tempList3 = new List<IGH_GeometricGoo>();
                                var intIndexer = 0;
                                // For counts 2 and 6, the even-indexed items are kept and each is
                                // followed by the inversion of the next, so the count is unchanged.
                                // A count of 3 is doubled by pairing each item with its inversion.
                                // For a count of 4, items 1 and 3 are inverted in place. Any other
                                // count only sets the flag.
                                if (geoResult.Count == 6 || geoResult.Count == 2)
                                {
                                    for (intIndexer = 0; intIndexer < geoResult.Count; intIndexer = intIndexer + 2)
                                    {
                                        //here is the sub that duplicates the elements
                                        IGH_GeometricGoo dupItem = geoResult[intIndexer + 1].DuplicateGeometry();
                                        //we then create a new transformation operation to invert the duplicated element
                                        Transform trInvi = Transform.Scale(origins[t], -1);
                                        dupItem.Transform(trInvi);
                                        //adds the inverted element to the output list
                                        tempList3.Add(geoResult[intIndexer]);
                                        tempList3.Add(dupItem);
                                    }
                                    geoResult = tempList3;
                                }
                                if (geoResult.Count == 3)
                                {
                                    for (intIndexer = 0; intIndexer < 3; intIndexer++)
                                    {
                                        //here is the sub that duplicates the elements
                                        IGH_GeometricGoo dupItem = geoResult[intIndexer].DuplicateGeometry();
                                        //we then create a new transformation operation to invert the duplicated element
                                        Transform trCubed = Transform.Scale(origins[t], -1);
                                        dupItem.Transform(trCubed);
                                        tempList3.Add(geoResult[intIndexer]);
                                        tempList3.Add(dupItem);
                                    }
                                    geoResult = tempList3;
                                }
                                if (geoResult.Count == 4)
                                {
                                    for (intIndexer = 1; intIndexer < 4; intIndexer = intIndexer + 2)
                                    {
                                        Transform trInvi = Transform.Scale(origins[t], -1);
                                        geoResult[intIndexer].Transform(trInvi);
                                    }
                                }
                                firstInvOp = true;

                            }
                        }
                        if (positionChars[i] == '^')
                        {
                            // '^' takes the next character as the screw number, so a digit must
                            // follow it. The loop divides by rots, so a rotation must already have
                            // set rots to a non-zero value.
                            screwSubscript = positionChars[i + 1] - '0';
                            // The loop starts at Count/rots and translates only the appended
                            // rotated copies. The originals stay in place.
                            for (int geoIndex = geoResult.Count / rots; geoIndex < geoResult.Count; geoIndex++)
                            {
                                // Each item's rots-1 copies follow one another, so a copy's rotation
                                // index is its place among them plus one. The product and the modulo
                                // are integer operations, and only the final division is floating
                                // point. For example, with rots 4 and screwSubscript 1, rotations 1, 2
                                // and 3 of each item move by 1/4, 2/4 and 3/4 of the full-length vector.
                                Double trFactor = (((geoIndex - geoResult.Count / rots) % (rots - 1) + 1) * screwSubscript % rots) / ((Double)rots);
                                Transform trTile = Transform.Translation(vector * trFactor);
                                geoResult[geoIndex].Transform(trTile);
                            }
                        }
                        //defines the reflection planes for each char value
                        if (positionChars[i] == '/')
                        {
                            //rotate the reflective plane 90 degrees to correct choice.
                            planeZ.Transform(Transform.Rotation(-Math.PI / 2, planeZ.XAxis, planeZ.Origin));
                            symOp.XFormPl = planeZ;
                        }

                        if (positionChars[i] == 'm')
                        {
                            //rotate the reflective plane 90 degrees to correct choice.
                            planeZ.Transform(Transform.Rotation(Math.PI / 2, planeZ.XAxis, planeZ.Origin));
                            symOp.XFormPl = planeZ;
                            var mirrorList = new List<IGH_GeometricGoo>();
                            // Each item is followed by its mirror copy, so the count doubles.
                            for (int mirrorIndex = 0; mirrorIndex < geoResult.Count; mirrorIndex++)
                            {
                                IGH_GeometricGoo dupItem = geoResult[mirrorIndex].DuplicateGeometry();
                                GH_GeometricGooWrapper wrapper = new GH_GeometricGooWrapper();
                                wrapper.CastFrom(dupItem);
                                symOp.Geometry = wrapper;
                                symOp.Mirror();
                                GH_GeometricGooWrapper mirrorResult = symOp.GeometryOut;
                                mirrorList.Add(geoResult[mirrorIndex]);
                                mirrorList.Add(mirrorResult);
                            }
                            geoResult = mirrorList;
                        }
                        /*
                         * do op codes for glide symbols, like 'a','c','d' or 'e'
                         */
                        if (positionChars[i] == 'a' || positionChars[i] == 'b' || positionChars[i] == 'c' || positionChars[i] == 'd' || positionChars[i] == 'e')
                        {
                            var glideList = new List<IGH_GeometricGoo>();
                            for (int glideIndex = 0; glideIndex < geoResult.Count; glideIndex++)
                            {
                                IGH_GeometricGoo dupItem = geoResult[glideIndex].DuplicateGeometry();
                                GH_GeometricGooWrapper wrapper = new GH_GeometricGooWrapper();
                                wrapper.CastFrom(dupItem);
                                symOp.Geometry = wrapper;
                                symOp.Glide();
                                GH_GeometricGooWrapper glideResult = symOp.GeometryOut;
                                glideList.Add(geoResult[glideIndex]);
                                glideList.Add(glideResult);
                            }
                            geoResult = glideList;
                        }
                        if (positionChars[i] == '1')
                        {
                        }
                    }
                }
                geoOutput.AddRange(geoResult);
            }
            // The output is each origin's originals and copies, one origin after another.
            DA.SetDataList(0, geoOutput);
        }
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved Grasshopper files find this component by this ID.
            get { return new Guid("b2dcce82-56f9-4872-a58a-e0ea67d464c6"); }
        }
    }
}
