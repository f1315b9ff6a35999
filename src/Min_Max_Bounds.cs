using Grasshopper.Kernel;
using GH_IO.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;


namespace TelteBex
{
    /// <summary>
    /// Grasshopper component that reports the smallest and largest value of a number list, and the
    /// interval running between them.
    /// </summary>
    public class Min_Max_Bounds : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Min_Max_Bounds()
          : base("Min Max and Bounds", "Min Max and Bounds",
              "Returns the Bounds of a list of values like the Grasshopper 'Bounds' Component. However it also returns the Minimum and Maximum values separately.",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // List access, so SolveInstance runs once per branch and sees the whole list rather
            // than one value at a time.
            pManager.AddNumberParameter("List of Numbers", "L", "Values of which to find Min, Max, and Bounds", GH_ParamAccess.list);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Min", "Min", "Minimum Value from List", GH_ParamAccess.list);
            pManager.AddIntervalParameter("Bounds", "B", "Bounds of List of Values", GH_ParamAccess.item);
            pManager.AddNumberParameter("Max", "Max", "Maximum Value from List", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<double> NumberList = new List<double>();
            Interval Bounds = new Interval();
            double Min = 0;
            double Max = 0;

            // If the list is empty the loop below never runs, so Min and Max stay 0 and Bounds
            // stays at its default interval.
            DA.GetDataList(0, NumberList);

            // The loop body does not depend on i; every pass writes the same Min, Max and Bounds,
            // so for a non-empty list one pass gives the same result as many.
            for (int i = 0; i < NumberList.Count; i++)
            {
                Min = NumberList.Min();
                Max = NumberList.Max();

                // Bounds[0] is always the minimum, so the interval is never reversed; for {3, -2,
                // 7} it is -2 to 7.
                Bounds[0] = Min;
                Bounds[1] = Max;
            }

            // Output order must match the registration order: Min, Bounds, Max.
            DA.SetData(0, Min);
            DA.SetData(1, Bounds);
            DA.SetData(2, Max);
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("f9d94fa0-08dc-49b8-aad6-c5c94b41b92c"); }
        }
    }
}
