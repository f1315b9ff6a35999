using System;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using TelteBex.Properties;
using System.Windows.Forms;

namespace TelteBex
{
    /// <summary>
    /// Component that splits a division into a floored integer quotient and the remainder left
    /// over.
    /// </summary>
    public class Mod_Quot_Rem : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Mod_Quot_Rem()
          : base("Modular Quotient and Remainder", "Quotient and Remainder",
              "Returns the Quotient and Remainder of a Division Operation",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Index 0 is the divisor and index 1 the dividend, so the dividend is the second
            // input.
            pManager.AddNumberParameter("Divisor", "Dr", "Divisor", GH_ParamAccess.item);
            pManager.AddNumberParameter("Dividend", "Dd", "Dividend", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Quotient", "Q", "An integer value of the number of times a Divisor can be removed from the Dividend", GH_ParamAccess.item);
            pManager.AddNumberParameter("Remainder", "R", "The Remainder after the modular division operation", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double Divisor = 0;
            double Dividend = 0;

            int Quotient = 0;
            double Remainder = 0;

            DA.GetData(0, ref Divisor);
            DA.GetData(1, ref Dividend); 

            // Floor rounds toward negative infinity, so the remainder takes the sign of the
            // divisor: for -7 / 2 the quotient is -4 and the remainder is 1, not -3 and -1.
            Quotient = Convert.ToInt32(Math.Floor(Dividend / Divisor));

            // The remainder is rebuilt from the floored quotient, so Dividend = Divisor * Quotient
            // + Remainder holds; for 7.5 / 2 that is Q 3, R 1.5.
            Remainder = Dividend - (Divisor * Quotient);


            DA.SetData(0, Quotient);
            DA.SetData(1, Remainder);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {                //You can add image files to your project resources and access them like this:
                return Resources.Modular_Q_R;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("0c7abb25-9fb9-4f13-84d6-6f49b2507815"); }
        }


    }
}
