using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using System.Drawing;
using System.Linq;

namespace TelteBex
{
    /// <summary>
    /// Component to convert from binary to integer
    /// </summary>
    public class Binary_Decode : GH_Component
    {
        public Binary_Decode()
          : base("Binary Decoder", "Binary Decoder",
              "Convert any binary number to a positive integer",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Setup Inputs
        /// </summary>
        /// <param name="pManager">Grasshoper Input Manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Binary to Convert", "B", "Binary number to convert to a positive integer", GH_ParamAccess.item, "0");
        }

        /// <summary>
        /// Setup Outputs
        /// </summary>
        /// <param name="pManager">Grasshoper Output Manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Integer", "I", "Integer output", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">Grasshoper Element</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string Binary = "";
            int Number = 0;

            DA.GetData(0, ref Binary);

            // Only the characters 0 and 1 are accepted. Any other character, or more than 32
            // digits, makes Convert throw. Exactly 32 digits starting with 1 give a negative
            // number.
            Number = Convert.ToInt32(Binary, 2);

            DA.SetData(0, Number);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.Binary_Decode;


        public override Guid ComponentGuid => new Guid("60860ab2-4375-4598-aac3-978c9f845aef");
    }
}
