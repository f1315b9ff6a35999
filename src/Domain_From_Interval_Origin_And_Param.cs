using TelteBex.Properties;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using System;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;

namespace TelteBex
{
    /// <summary>
    /// Component that builds an interval of a given width placed so the origin number sits at a
    /// normalized parameter t within it.
    /// </summary>
    public class Domain_From_Interval_Origin_And_Param : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Domain_From_Interval_Origin_And_Param()
          : base("Domain From Interval, Origin, and Parameter (One Dimensional)", "Domain WOP 1D",
              "Returns a Domain of a specified Interval Width, from a specified Number, as measured by a Normalized Parameter", "Velbelio", "Numbers")
        {
        }


        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Domain Width", "D", "Total Width of the Domain", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Origin Number", "O", "Number from which to measure the Width of the Domain", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Origin Parameter(t)", "t", "Normalized Parameter of the Origin within the Domain", GH_ParamAccess.item, 0.5);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntervalParameter("Range", "R", "A list of the values in the range", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double Width = 0;
            double Origin = 0;
            double t = 0;
            Interval DW = new Interval(-1, 1);

            DA.GetData(0, ref Width);
            DA.GetData(1, ref Origin);
            DA.GetData(2, ref t);

            if (t >= 0 && t <= 1)
            {
                // The start lies t widths below the origin and the end lies (1 - t) widths above
                // it. Width 10, origin 0 and t 0.25 give -2.5 to 7.5.
                DW[0] = Origin - (t * Width);
                DW[1] = Origin + ((1 - t) * Width);


            }
            else
            {
                // A t outside 0 to 1 is clamped to the nearer end, with an error reported; the
                // interval is then computed as above.
                if (t < 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Parameter is Normalized, must be between 0 and 1. A value of 0 has been substituted.");
                    t = 0;
                }

                if (t > 1)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Parameter is Normalized, must be between 0 and 1. A value of 1 has been substituted.");
                    t = 1;
                }

                // A negative width makes the interval run in reverse; the sign is kept.
                DW[0] = Origin - (t * Width);
                DW[1] = Origin + ((1 - t) * Width);
            }
            DA.SetData(0, DW);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                //You can add image files to your project resources and access them like this:
                return Resources.DomainWOP;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("3ed44dc3-614e-4bb0-af3f-814bca0a553a"); }
        }
    }
}
