using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Splits the input integer into its prime factors by trial division, in ascending order with
    /// repeats, e.g. 12 gives 2, 2, 3.
    /// </summary>
    public class Prime_Decomposition : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Prime_Decomposition()
          : base("Prime Decomposition", "Prime Decomposition",
            "A component for the decomposition of any positive integer into a list of its prime factors",
            "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Number to Decompose", "N", "Positive integer to decompose into a list of its prime factors", GH_ParamAccess.item, 2);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prime Factors", "F", "A list of the prime factors of a positive integer", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int num = 0;
            DA.GetData(0, ref num);

            List<int> primefactors = new List<int>();

            // Dividing out each factor as soon as it is found means every i that divides num is
            // prime, because its smaller factors are already gone.
            int i = 2;
            // Inputs of 1, 0 or any negative number never enter the loop and give an empty list.
            while (i <= num)
            {
                if (num % i == 0)
                {
                    primefactors.Add(i);
                    // i is not incremented after a division, so a repeated factor is taken again.
                    // For example, 8 gives 2, 2, 2.
                    num /= i;
                }
                else
                {
                    i++;
                }
            }
            DA.SetDataList(0, primefactors);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Prime_Decomposition;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it.
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("4b0f140f-d064-4601-bafa-80c6753f3352"); }
        }
    }
}
