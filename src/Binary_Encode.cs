using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using System.Drawing;
using System.Linq;

namespace TelteBex
{
    /// <summary>
    /// Component to convert from integer to binary
    /// </summary>
    public class Binary_Encode : GH_Component
    {
        public Binary_Encode()
          : base("Binary Encoder", "Binary Encoder",
              "Convert any positive integer to binary",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Setup Inputs
        /// </summary>
        /// <param name="pManager">Grasshopper Input Manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Number to Convert", "N", "Positive integer to decode to Binary", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Setup Outputs
        /// </summary>
        /// <param name="pManager">Grasshopper Output Manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Binary", "B", "Binary output as a string", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">Grasshopper Element</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int Number = 0;

            DA.GetData(0, ref Number);

            // The value is widened to long before conversion. A negative input gives its 64-bit
            // two's-complement digits rather than a minus sign.
            string binary = Convert.ToString(Convert.ToInt64(Number), 2);
            DA.SetData(0, binary);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.Binary_Encode;
        

        public override Guid ComponentGuid => new Guid("32060ae7-4900-436e-9ed9-bbea0327cf11");
    }
}
