using TelteBex.Properties;
using Grasshopper.Kernel;
using System;
using System.Linq;
using GH_IO.Serialization;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel.Data;

namespace TelteBex
{
    /// <summary>
    /// Component that builds one position of a Hermann-Mauguin symbol from a rotation order, a
    /// modifier, an orientation flag and a plane letter.
    /// </summary>
    public class Position_Composer : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Position_Composer()
          : base("Position Composer", "Position Composer",
              "Compose an individual position of the International (Hermann-Mauguin) Symbol for a Symmetry Group. Use with the Symbol Composer Component. " +
              "Note that not all Crystal Systems / Bravais Lattices accept the same Positions or number of Positions. Concise reference forthcoming. " +
              "Until then, refer to a crystallography text for more information.",
              "Velbelio", "Symmetry")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Rotational Symmetry", "N", "Number of Elements rotated around Axis at this Position. Default is 1 (No Rotations). " +
                "Allowable values are 1,2,3,4, and 6", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Rotation Modifier", "n̄ₙ", "Modifies the Rotational Symmetry provided in N. Allowable values are -1 to 5. " +
                "-1 represents a bar (or macron) over N, for Improper Rotations (aka Roto-Inversions). 0 (Default) represents no Modifier. 1-5 represent the Screw Axis operations " +
                "(aka Roto-Translation). Concise reference forthcoming. Until then, refer to a crystallography text for more information.", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Slash", "/", "False (default) = if Mirror Plane(s) are present from input 'm,' Planes are parallel to Axis. " +
                "True = Mirror Plane(s) perpendicular to axis.", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Mirror Plane", "m", "Input letter of any mirror planes present in the Symmetry Group. 0 (no Mirror Planes) is the default. " +
                "Other allowable values are for Glide Reflection operations (Mirror-Translations) - a, b, c, n, d, or e. Concise reference forthcoming. Until then, refer to a crystallography text for more information.", GH_ParamAccess.item, "0");

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Position", "P", "String containing all Elements describing the Position. Connect to Position (Pn) input of Symbol Composer / Symmetry Group Library Component", GH_ParamAccess.item);

        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int Axis = 0;
            int Mod = 0;
            bool Perpen = false;
            string Planes = "0";

            DA.GetData(0, ref Axis);
            DA.GetData(1, ref Mod);
            DA.GetData(2, ref Perpen);
            DA.GetData(3, ref Planes);

            string Position = "";
            string AxisText = Axis.ToString();
            string ModText = Mod.ToString();
            string Perp = "";


            // Only 1, 2, 3, 4 and 6 pass this check; any other value is replaced with 1 and an
            // error is reported.
            if (Axis < 1 || Axis == 5 || Axis > 6)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The only allowable values in Space Groups are 1,2,3,4, and 6. A value of 1 has been supplied.");
                Axis = 1;
            }

            if (Mod < -1 || Mod > 5)
            {

                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The only allowable values in Space Groups are -1 to 5. A value of 0 (no modification to rotations) has been supplied.");
                Mod = 0;
            }

            // A -1 modifier becomes a trailing minus sign. The order of the result is axis digit,
            // then minus or screw subscript, then slash, then plane letter.
            if (Mod == -1 && Axis != 1)
            {
                ModText = "-";
            }

            // With an axis of 1, the axis-greater-than-1 block below is skipped, so the minus is
            // written here; the result is "1-".
            if (Mod == -1 && Axis == 1)
            {
                ModText = "-";
                Position = Axis.ToString() + ModText;
            }

            // Without a plane the slash is dropped, so no bare slash is written.
            if (Planes == "0")
            {
                Perpen = false;
            }

            // Any value outside this list is replaced with "0", and its slash is dropped as well.
            if (Planes != "0" && Planes != "a" && Planes != "b" && Planes != "c" && Planes != "d" && Planes != "e" && Planes != "m" && Planes != "n")
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The only allowable mirror planes in Space Groups are m (mirror plane), a, b, c, n, d, and e. A value of 0 (no modification to rotations) has been supplied.");
                Planes = "0";
                Perpen = false;
            }

            if (Perpen == true)
            {
                Perp = "/";
            }

            if (Axis != 1)
            {
                Position = Position + AxisText;
            }

            if (Axis > 1)
            {
                // The screw subscript is clamped to one less than the rotation order; 4 with a
                // subscript of 5 becomes 4^3.
                if (Mod >= Axis)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Screw Axis Subscript must be less than the number of elements in rotation 'N'. A value of N-1 has been substituted");
                    Mod = Axis - 1;
                }

                // ModText is rebuilt here because Mod may have just been clamped.
                if (ModText != "-")
                {
                    ModText = Mod.ToString();
                }

                if (ModText == "-")
                {
                    Position = Position + ModText;

                }
                // The caret marks a screw subscript, so the output follows the form "N^k" that
                // Symbol Composer's P1 description asks for.
                if (Mod > 0)
                {
                    Position = Position + "^" + ModText;
                }
            }

            Position = Position + Perp;

            if (Planes != "0")
            {
                Position = Position + Planes;
            }

            // An axis of 1 with no modifier and no plane produces no text at all, so the identity
            // symbol "1" is written instead.
            if (Position == "")
            {
                Position = "1";
            }

            DA.SetData(0, Position);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                //You can add image files to your project resources and access them like this:
                return Resources.Position_Composer;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("736b27be-cb5a-4785-b00d-d0c529c57e15"); }

        }
    }
}
