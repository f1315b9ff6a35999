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
    /// Component that returns the length of a one-dimensional interval, either as a magnitude or
    /// keeping its direction.
    /// </summary>
    public class Domain_Span : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Domain_Span()
          : base("Span of 1d Domain", "Span of Domain",
              "Returns the total Span of a One-Dimensional Domain",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntervalParameter("Domain", "D", "Input Domain", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Signed", "S", "Signed Span", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Span", "Span", "The total Span of a Grasshopper Domain", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Interval Dom = new Interval();
            bool Signed = false;

            DA.GetData(0, ref Dom);
            DA.GetData(1, ref Signed);

            double Dom_0 = 0;
            double Dom_1 = 0;
            double val = 0;

            // A decreasing or zero-length domain lands here; only this branch looks at the Signed
            // flag.
            if (Dom[0] >= Dom[1])
            {
                if (Signed == true)
                {
                    // Signed swaps the ends so the result is Dom[1] - Dom[0]; for 5 to 2 that
                    // gives -3.
                    Dom_0 = Dom[1];
                    Dom_1 = Dom[0];
                }
                else
                {
                    // Unsigned keeps the order, giving Dom[0] - Dom[1]; for 5 to 2 that gives 3.
                    Dom_0 = Dom[0];
                    Dom_1 = Dom[1];
                }
            }
            else
            {
                // An increasing domain is always subtracted as end minus start, so 2 to 5 gives 3
                // whether Signed is true or false.
                Dom_0 = Dom[1];
                Dom_1 = Dom[0];
            }

            val = Dom_0 - Dom_1;

            DA.SetData(0, val);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                //You can add image files to your project resources and access them like this:
                return Resources.Domain_Span_1d;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("512ef7d2-6064-4570-be28-79cb579bead8"); }
        }
    }
}
