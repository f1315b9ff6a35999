using System;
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

using System.Drawing;
using System.Linq;
using Grasshopper.GUI;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Geometry.SpatialTrees;

namespace TelteBex
{
    /// <summary>
    /// This component registers no inputs or outputs, and its solve does nothing.
    /// </summary>
    public class Allowable_Systems : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Allowable_Systems class.
        /// </summary>
        public Allowable_Systems()
          : base("Allowable_Systems", "Allowable Systems",
              "Description",
              "Velbelio", "Inputs")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Returning null gives the component no custom icon.
                return null;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("964e2072-bf8b-4d54-994f-9e65de787a53"); }
        }
    }
}
