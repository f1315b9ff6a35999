using Grasshopper.Kernel;
using GH_IO.Serialization;
using System;
using System.Data;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using TelteBex.Properties;
using Grasshopper.Kernel.Data;

namespace TelteBex
{
    /// <summary>
    /// Component that joins a centering letter and three positions into one space-group symbol
    /// string.
    /// </summary>
    public class Symbol_Composer : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Symbol_Composer()
          : base("Symbol Composer", "Symbol Composer",
              "Composes the full Symmetry Group Symbol and the number (1-230) of the corresponding Space Group. All symbols follow the " +
              "long form of International (aka Hermann-Mauguin) Notation.",
              "Velbelio", "Symmetry")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Centering Type", "CT", "Centering Type", GH_ParamAccess.item, "P");
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the generated Lattice belongs", GH_ParamAccess.item, "Triclinic");
            pManager.AddTextParameter("Basis Plane", "BP", "The two axes which describe the basis plane for the Lattice", GH_ParamAccess.item, "AB");
            pManager.AddTextParameter("Position 1", "P1", "String containing all Elements describing Position 1. Connect to Position (P) output of a Position Composer or provide text. " +
                "When formatting text, specify an Improper Rotation by adding a Negative (-) symbol behind " +
                "of the Rotations integer. For Screw Axes, place a carat '^' between the Rotations integer and the Subscript integer. " +
                "Note that the Axis / Plane of Reference varies by Bravais Lattice type. All Space Groups will have a Position 1, but may " +
                "not have further Positions. Refer to a crystallography text for guidance.", GH_ParamAccess.item);
            pManager.AddTextParameter("Position 2", "P2", "String containing all Elements describing Position 2. Connect to Position (P) output of a Position Composer.", GH_ParamAccess.item);
            pManager.AddTextParameter("Position 3", "P3", "String containing all Elements describing Position 3. Connect to Position (P) output of a Position Composer.", GH_ParamAccess.item);

            // Every input is optional, so a missing value leaves the matching local default in
            // place.
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Lattice System", "LS", "The System to which describes the generated Lattice belongs", GH_ParamAccess.item);
            pManager.AddTextParameter("Symbol", "Sym", "String containing long-form International (Hermann-Mauguin) Symbol for Space Group. Connect to S input of Symmetry Operator Component.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Number", "#", "Number (from 1-230) corresponding to the Space Group Symbol from output S.", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Symmetries SymGroup = new Symmetries();

            // If the centering type is missing, this placeholder text ends up as the start of the
            // symbol.
            string CT = "If you see this, something has gone wrong.";
            string LS = "Triclinic";
            string BP = "AB";
            // A missing position defaults to "1"; with no inputs connected, the symbol becomes the
            // placeholder text followed by " 1 1 1".
            string P1 = "1";
            string P2 = "1";
            string P3 = "1";
            string PS = "1";
            int SN = 1;

            DA.GetData(0, ref CT);
            DA.GetData(1, ref LS);
            DA.GetData(2, ref BP);
            DA.GetData(3, ref P1);
            DA.GetData(4, ref P2);
            DA.GetData(5, ref P3);

            SymGroup.LatticeSystem = LS;
            // The symbol is centering type and the three positions separated by single spaces, for
            // example "P 2^1 1 1".
            PS = CT + " " + P1 + " " + P2 + " " + P3;
            SymGroup.Symbol = PS;
            SymGroup.Position1 = P1;
            SymGroup.Position2 = P2;
            SymGroup.Position3 = P3;
            SymGroup.Centering = CT;
            SN = SymGroup.SymbolLookup();

            // A warning is added only when Symmetries has set one.
            string message = SymGroup.Warning;
            if (!string.IsNullOrEmpty(message))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
            }


            DA.SetData(0, LS);
            DA.SetData(1, PS);
            DA.SetData(2, SN);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                //You can add image files to your project resources and access them like this:
                return Resources.Symbol_Composer;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("7520dc13-4ecc-45d8-bb74-fc9f2e4f4e4e"); }
        }
    }
}
