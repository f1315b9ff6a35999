using TelteBex.Properties;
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
    /// Component that produces values going from the domain's start to its end and back, repeated a
    /// set number of times.
    /// </summary>
    public class Triangular_Wave : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Triangular_Wave()
          : base("Triangular Wave Value Generator", "Triangular Wave Value Generator",
              "Takes domain and a specified number of steps between, and repeats a progression from lower to upper and back a specified number of times.",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntervalParameter("Domain", "D", "Domain to subdivide", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Elements", "E", "Number of elements including lower and upper values", GH_ParamAccess.item, 2);
            pManager.AddIntegerParameter("Repetitions", "R", "Number of times to repeat this progression", GH_ParamAccess.item, 1);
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
            int ElementCount = 0;
            int Repetitions = 0;
            List<double> NumbersList = new List<double>();

            // These defaults are overwritten whenever the inputs supply data; both inputs also
            // carry registered defaults of 2 and 1.
            ElementCount = 2;
            Repetitions = 1;

            DA.GetData(0, ref Domain);
            DA.GetData(1, ref ElementCount);
            DA.GetData(2, ref Repetitions);

            // The number of steps is one less than the number of elements; 2 elements give 1 step.
            int StepCount = ElementCount - 1;

            // With 1 element the step count is 0 and so is the step, so the one value is the domain
            // start.
            double StepSize = StepCount == 0 ? 0 : (Domain[1] - Domain[0]) / StepCount;

            for (int j = 0; j < Repetitions; j++)
            {
                int i = 0;

                // The ascending pass stops before the top value, so the peak is written only once,
                // at the start of the descending pass.
                for (i = 0; i < StepCount; i++)
                {
                    double Val = Domain[0] + i * StepSize;

                    NumbersList.Add(Val);
                }

                // The descending pass stops before the start value, so consecutive cycles do not
                // repeat it where they join.
                for (i = StepCount; i > 0; i--)
                {
                    double Val = Domain[0] + i * StepSize;
                    NumbersList.Add(Val);
                }
                // Only the final cycle gets its closing start value. Domain 0 to 1 with 3 elements
                // and 2 repetitions gives 0, 0.5, 1, 0.5, 0, 0.5, 1, 0.5, 0.
                if (j == Repetitions - 1)
                {
                    double Val = Domain[0] + i * StepSize;
                    NumbersList.Add(Val);
                }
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
                return Resources.Tri_Range;
            }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("a4cca100-72da-11ee-b962-0242ac120002"); }
        }
    }
}
