/*
 * Offers the five lattice centering types as a right-click list of named integers and turns the
 * chosen integer into a one-letter code: P, I, C, F or R. These are the letters the Lattice Cell
 * Constructor compares its centering text against. SolveInstance reads the integer, picks the
 * matching letter and writes it to the single text output.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;
using Grasshopper.GUI.Base;
using Grasshopper.GUI;
using Rhino.Geometry;

namespace TelteBex
{
    public class Centering_Type_Selector : GH_Component
    {
        // ==================================================================================================================
        //   Constructors and Destructors
        // ==================================================================================================================
        public Centering_Type_Selector()
            : base("Centering Type Selector", "Centering Type Selector",
                "Right click to select from the possible Centerings of the Unit Cell",
                "Velbelio", "Inputs")
        {
        }
        // ==================================================================================================================
        /// <para>
        /// Registers all the input parameters for this component.
        /// </para>
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to 0, so an unconnected input gives "P". The description text lists the
            // letters on separate lines.
            pManager.AddIntegerParameter("Cell Centering Type", "CT", "P\nI\nC\nF\nor R", GH_ParamAccess.item, 0);
            // The cast holds because index 0 is the integer parameter registered just above. Named
            // values have to be attached to that Param_Integer for them to show in its right-click
            // menu.
            Grasshopper.Kernel.Parameters.Param_Integer param0 = (Grasshopper.Kernel.Parameters.Param_Integer)pManager[0];
            // The numbers 0 to 4 here must stay in step with the comparisons in SolveInstance,
            // which map the same numbers to P, I, C, F and R.
            param0.AddNamedValue("P (Primitive)", 0);
            param0.AddNamedValue("I (Body)", 1);
            param0.AddNamedValue("C (C-Face)", 2);
            param0.AddNamedValue("F (Face-Based)", 3);
            param0.AddNamedValue("R (Rhombohedral)", 4);
        }
        // ==================================================================================================================
        /// <para>
        /// Registers all the output parameters for this component.
        /// </para>
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Centering Type", "CT", "The Centering Type. Input along with the Lattice System to construct the Bravais Lattices.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int inputIndex = 0;
            // Stays as the output for any integer outside 0–4, such as 7 or -1, because none of
            // the comparisons below matches it.
            string outputString = "If you see this, something has gone wrong.";

            DA.GetData(0, ref inputIndex);
            // Each test stands alone rather than as else-if. Since the values are distinct, at
            // most one assignment runs; for example, 3 gives "F".
            if (inputIndex == 0) { outputString = "P"; }
            if (inputIndex == 1) { outputString = "I"; }
            if (inputIndex == 2) { outputString = "C"; }
            if (inputIndex == 3) { outputString = "F"; }
            if (inputIndex == 4) { outputString = "R"; }
            DA.SetData(0, outputString);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Cell_Centering;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this value to find the component in saved definitions, so it has to
            // stay fixed.
            get { return new Guid("10b733a1-7685-47bb-ad96-0ddb4015f85d"); }
        }
    }
}
