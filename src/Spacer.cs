using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.GUI.Gradient;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Parameters;
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Collections;

using System.Linq;
using Grasshopper.GUI;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Geometry.SpatialTrees;

namespace TelteBex
{
    /// <summary>
    /// Grasshopper component that pushes overlapping points apart on a Brep. Each solve makes one
    /// relaxation pass, so repeated solves move the points further.
    /// </summary>
    public class Spacer : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Spacer class.
        /// </summary>
        public Spacer()
          : base("Surface Spacer",
                "Distributes points or frames -approximately- evenly across a base surface",
                "Distributes points or frames -approximately- evenly across a base surface",
                "Velbelio", "Counters")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Reset", "RP", "Set to True to reset pattern to original", GH_ParamAccess.item);
            pManager.AddSurfaceParameter("Base BRep", "B", "BRep for Pull Surface. Use SI Parameter to specify which Surface of BRep to populate.", GH_ParamAccess.item);
            pManager.AddPointParameter("Starting Positions", "SP", "Starting Positions of points to distribute", GH_ParamAccess.list);
            pManager.AddNumberParameter("Radii", "R", "Radii by which to space points", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Index of Surface", "SI", "Index of Surface from Base BRep to Populate. Default is 0", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Final Positions", "FP", "Final redistributed points", GH_ParamAccess.list);
            pManager.AddPlaneParameter("Frames", "F", "frames on the Pull Surface at the Final Positions", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Reset = false;
            Brep InBrep = new Brep();
            List<Point3d> InPoints = new List<Point3d>();
            List<double> InRadii = new List<double>();
            int IndexOfSurface = 0;

            DA.GetData(0, ref Reset);
            DA.GetData(1, ref InBrep);
            DA.GetDataList(2, InPoints);
            DA.GetDataList(3, InRadii);
            DA.GetData(4, ref IndexOfSurface);

            //Create Lists for Points and Distances within spacing algorithm

            List<Point3d> PPoints = new List<Point3d>(InPoints); //P in the Algorithm Nomenclature
            List<Vector3d> Vectors = new List<Vector3d>();
            List<double> Instances = new List<double>();
            // This aliases PPoints rather than copying it, so every write to IterativePoints also
            // changes PPoints.
            List<Point3d> IterativePoints = PPoints; //Q in the Algorithm Nomenclature

            //Create Variables for Final Frames
            Plane FinalFrame;
            FinalFrame = new Plane();
            List<Plane> FinalFrameList = new List<Plane>();

            //Create Lists and Variables to store Surfaces from BRep
            List<BrepFace> BaseFaces = new List<BrepFace>();
            Point3d ProjectPoint;
            ProjectPoint = new Point3d();

            //Populate P, Vector, and Instance Lists with 0s
            for (int i = 0; i < PPoints.Count; i++)
            {
                // Frames start as WorldXY placeholders so that the output loop can assign by
                // index.
                FinalFrameList.Add(Plane.WorldXY);
                Vectors.Add(new Vector3d(0, 0, 0));
                Instances.Add(0);
            }

            //Populate Surface List with Surfaces from Brep
            for (int i = 0; i < InBrep.Faces.Count; i++)
            {
                BaseFaces.Add(InBrep.Faces[i]);
            }
            // IndexOfSurface must be a valid face index. A negative or too-large value throws
            // here.
            var Surface = BaseFaces[IndexOfSurface];

            //If you want to reset pattern run this
            if (Reset == true)
            {
                // Reset skips the relaxation pass, and the output loop below only pulls the inputs
                // onto the Brep.
                IterativePoints = InPoints;
            }
            //Otherwise run this
            else
            {
                //For each point in P (each item in the iterative Points List)
                for (int j = 0; j < IterativePoints.Count; j++)
                {
                    //Project the point onto the BRep
                    ProjectPoint = InBrep.ClosestPoint(IterativePoints[j]);
                    //For each point after that point in P's list  (j+n) 
                    for (int k = j + 1; k < IterativePoints.Count; k++)
                    {
                        // A radii list shorter than the points repeats its last radius, as
                        // Grasshopper does with a shorter list.
                        double RadiiSum = InRadii[Math.Min(j, InRadii.Count - 1)] + InRadii[Math.Min(k, InRadii.Count - 1)];
                        // Point j has already been projected, but point k may not be yet, so the
                        // distance mixes a projected point with an unprojected one.
                        double Distance = ProjectPoint.DistanceTo(IterativePoints[k]);
                        //If radii touch or intersect
                        if (Distance <= RadiiSum)
                        {
                            // Each overlapping pair gets an equal and opposite push. Example:
                            // radii 1 and 1 at distance 1.5 move each point 0.25 along the pair
                            // direction.
                            Vector3d VectorToAvg = ProjectPoint - IterativePoints[k];
                            // When the two points coincide this vector has zero length, so Unitize
                            // leaves it zero and the pair adds no push.
                            VectorToAvg.Unitize();
                            VectorToAvg *= 0.5 * (RadiiSum - Distance);
                            Vectors[j] += VectorToAvg;
                            Vectors[k] -= VectorToAvg;
                            Instances[j] += 1;
                            Instances[k] += 1;
                        }
                    }
                    // The summed push is averaged over the number of overlaps, so a point with
                    // many neighbours does not jump too far. Points with no overlap keep their
                    // projected position.
                    if (Instances[j] != 0)
                    {
                        ProjectPoint += Vectors[j] / Instances[j];
                    }
                    // Writing back inside the loop means later pairs already see j's moved
                    // position. The pass is sequential, not simultaneous.
                    IterativePoints[j] = ProjectPoint;
                }
            }
            //Generate ClosestPoint and Frames
            for (int l = 0; l < IterativePoints.Count; l++)
            {
                // Points are pulled onto the whole Brep first and then onto the chosen face, so
                // the frame comes from that face only.
                IterativePoints[l] = InBrep.ClosestPoint(IterativePoints[l]);
                Surface.ClosestPoint(IterativePoints[l], out double u, out double v);
                Surface.FrameAt(u, v, out FinalFrame);
                FinalFrameList[l] = FinalFrame;
            }


            //Output the Points and Frames List
            DA.SetDataList(0, IterativePoints);
            DA.SetDataList(1, FinalFrameList);

        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("744a262d-175a-4cac-8c93-b6ffa63c8a38"); }
        }
    }
}
