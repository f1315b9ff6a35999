/*
 * Clamps every number of an input list into the closed range spanned by a domain, accepting the
 * domain in either direction, and returns the list in its original order.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Component to clamp numbers within a domain
    /// </summary>
    public class Clamp_Number : GH_Component
    {
        public Clamp_Number()
          : base("Clamp Number", "Clamp Number",
                "Clamps a number within a Domain. If the number is below the lower value of the domain it returns that value if above the higher value it returns that value.",
                "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Setup Inputs
        /// </summary>
        /// <param name="pManager">Grasshoper Input Manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntervalParameter("Domain", "D", "Domain within which to Clamp", GH_ParamAccess.item);
            pManager.AddNumberParameter("Number", "N", "Number to Clamp", GH_ParamAccess.list);
        }

        /// <summary>
        /// Setup Outputs
        /// </summary>
        /// <param name="pManager">Grasshoper Output Manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Clamped", "C", "Clamped Numbers", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">Grasshoper Element</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Interval MyInterval = new Interval();
            double high = 0;
            double low = 0;

            List<double> Numb = new List<double>();

            DA.GetData(0, ref MyInterval);
            // Numb is clamped in place and then sent out as the result; an empty list gives an
            // empty output.
            DA.GetDataList(1, Numb);

            // Despite their names, high ends up holding the smaller end of the domain and low the
            // larger, whichever way the domain runs; the loop below relies on that. Example: a
            // domain from 5 to 2 gives high 2 and low 5.
            if (MyInterval[0] >= MyInterval[1])
            {
                high = MyInterval[1];
                low = MyInterval[0];
            }
            else
            {
                high = MyInterval[0];
                low = MyInterval[1];
            }
            for (int q = 0; q < Numb.Count; q++)
            {
                // Raising to the lower bound first, then cutting to the upper bound, puts each
                // value in range: with bounds 2 and 5, 7 becomes 5, 1 becomes 2 and 3 stays. Equal
                // domain ends set every number to that value.
                if (Numb[q] < high)
                {
                    Numb[q] = high;
                }
                if (Numb[q] > low)
                {
                    Numb[q] = low;
                }
            }
            DA.SetDataList(0, Numb);
        }

        public override Guid ComponentGuid => new Guid("60bbfa01-b153-4fda-95f0-556a32f5165a");
    }
}
