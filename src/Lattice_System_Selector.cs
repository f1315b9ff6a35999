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
    /// Maps an integer from 0 to 7 to a lattice system name. Downstream code compares these exact
    /// strings, for example "Cubic" and "Orthorhombic".
    /// </summary>
    public class Lattice_System_Selector : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Lattice_System_Selector class.
        /// </summary>
        public Lattice_System_Selector()
          : base("Lattice System Selector", "Lattice System Selector",
              "Right click to select from the possible Lattice Systems",
              "Velbelio", "Inputs")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The tooltip lists "Rhobmohedral", but the named value and the output below use
            // "Rhombohedral".
            pManager.AddIntegerParameter("Lattice System", "LS", "Triclinic\nMonoclinic\nOrthorhombic\nTetragonal\nRhobmohedral\nTrigonal\nHexagonal\nor Cubic"
                , GH_ParamAccess.item,0);
            var LSys = (Grasshopper.Kernel.Parameters.Param_Integer)pManager[0];
            LSys.AddNamedValue("Triclinic", 0);
            LSys.AddNamedValue("Monoclinic", 1);
            LSys.AddNamedValue("Orthorhombic", 2);
            LSys.AddNamedValue("Tetragonal", 3);
            LSys.AddNamedValue("Rhombohedral", 4);
            LSys.AddNamedValue("Trigonal", 5);
            LSys.AddNamedValue("Hexagonal", 6);
            LSys.AddNamedValue("Cubic", 7);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Lattice System", "LS",
                "Select a Lattice System. Input along with the Centering Type to construct the Bravais Lattices.",
                GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int inputIndex = 0;
            // Any input outside 0 to 7 outputs this text instead of a system name.
            string SLSys = "If you see this, something has gone wrong.";
            //Input parameter
            DA.GetData(0, ref inputIndex);
            //Operations
            if (inputIndex == 0) { SLSys = "Triclinic"; }
            if (inputIndex == 1) { SLSys = "Monoclinic"; }
            if (inputIndex == 2) { SLSys = "Orthorhombic"; }
            if (inputIndex == 3) { SLSys = "Tetragonal"; }
            if (inputIndex == 4) { SLSys = "Rhombohedral"; }
            if (inputIndex == 5) { SLSys = "Trigonal"; }
            if (inputIndex == 6) { SLSys = "Hexagonal"; }
            if (inputIndex == 7) { SLSys = "Cubic"; }
            //Output
            DA.SetData(0, SLSys);
        }
        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.System_Selector;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("a0804011-00eb-4b66-9ea3-adb86bfdcba0"); }
        }
    }
}
