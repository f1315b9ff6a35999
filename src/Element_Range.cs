using TelteBex.Properties;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using GH_IO.Serialization;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Component that gives evenly spaced values across a domain, where the count is the number of
    /// values instead of the number of steps.
    /// </summary>
    public class Element_Range : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Element_Range()
          : base("Element Range", "Element Range",
              "A component which returns even intervals between n elements. The regular Range component in Grasshopper returns n steps, " +
              "which produces an extra element. Use this component to avoid having to subtract 1 from your list length n to get the proper " +
              "number of steps", "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntervalParameter("Domain", "D", "Domain to subdivide", GH_ParamAccess.item);
            pManager.AddNumberParameter("Elements", "E", "Number of elements n - number of steps will be this n-1", GH_ParamAccess.item, 2);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Range", "R", "A list of the values in the range", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Interval Domain = new Interval(0, 1);
            double Element = 0;
            List<double> NumbersList = new List<double>();

            DA.GetData(0, ref Domain);
            DA.GetData(1, ref Element);

            // A fractional count is rounded first; Math.Round uses banker's rounding, so 2.5
            // rounds to 2 and 3.5 to 4.
            Element = Math.Round(Element);

            double StepCount;
            // The step count also overwrites Element.
            StepCount = Element = Element - 1;

            // A count of 1 gives 0 steps and a step of 0, so the single value is the domain start.
            // A count of 0 or less outputs an empty list.
            double StepSize = StepCount == 0 ? 0 : (Domain[1] - Domain[0]) / StepCount;
            // Using <= includes both domain ends; domain 0 to 1 with 5 elements gives 0, 0.25,
            // 0.5, 0.75, 1.
            for (int i = 0; i <= StepCount; i++)
            {
                double Val = Domain[0] + i * StepSize; 
                NumbersList.Add(Val); 
            }
            DA.SetDataList(0, NumbersList);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                //You can add image files to your project resources and access them like this:
                return Resources.Element_Range;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("347cc5fd-4fcf-4ead-96a3-e4a31b2901d3"); }
        }
    }
}
