using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Yields spreadsheet-style letter labels starting at a chosen letter: single letters first,
    /// then two-letter pairs.
    /// </summary>
    public class Alpha_Char_Gen : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Alpha_Char_Gen class.
        /// </summary>
        public Alpha_Char_Gen()
          : base("Alphabetical Character Generator", "Alpha",
              "Generates a list of alphabetical characters in English for piece marking purposes",
              "Velbelio", "Numbers")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Start", "S", "Index within English alphabet of Letter with which to start.", GH_ParamAccess.item, "A");
            pManager.AddIntegerParameter("Count", "C", "Count of Letters to generate.", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Uppercase", "U", "Set to True for Uppercase Letters, leave False for Lowercase", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Letters", "L", "Output Letters", GH_ParamAccess.list);
        }
        // ==================================================================================================================
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool capState = false;
            char[] lowercaseCharsEn = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
            char[] uppercaseCharsEn = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            string givenLetter = "";
            string correctedLetter = "";
            int letterCount = 0;

            DA.GetData(0, ref givenLetter);
            DA.GetData(1, ref letterCount);
            DA.GetData(2, ref capState);

            if (capState)
            {
                correctedLetter = givenLetter.ToUpper();
            }
            else
            {
                // Case is normalised to match the alphabet chosen below. Only the first character
                // is used.
                correctedLetter = givenLetter.ToLower();
            }
            char[] inputData = correctedLetter.ToCharArray();
            char[] alphabet = new char[26];
            if (capState)
            {
                alphabet = uppercaseCharsEn;
            }
            else
            {
                alphabet = lowercaseCharsEn;
            }

            // A character outside the alphabet gives -1, which shifts every index below by one. An
            // empty Start has no first character to read.
            int alphaIndex = Array.IndexOf(alphabet, inputData[0]);

            int i = 0;
            int j = 0;
            List<string> returnedLetters = new List<string>();
            int quotient, remainder;
            // Starting at 'x' (23) with count 5 gives 28 / 26 = quotient 1, remainder 2. That
            // yields x, y, z, then aa, ab.
            quotient = Math.DivRem(alphaIndex + letterCount, 26, out remainder);
            string firstLetter = "";
            string lastLetter = "";
            if (quotient == 0)
            {
                // When everything fits in one pass of the alphabet, the remainder is
                // alphaIndex + letterCount, so j runs from alphaIndex for letterCount letters.
                for (j = alphaIndex; j < remainder; j++)
                {
                    lastLetter = alphabet[j].ToString();
                    returnedLetters.Add(lastLetter);
                }
            }
            if (quotient > 0)
            {
                for (j = alphaIndex; j < 26; j++)
                {
                    lastLetter = alphabet[j].ToString();
                    returnedLetters.Add(lastLetter);
                }
                // Each full extra pass of 26 uses prefix letters a, b, … in turn. Labels therefore
                // never exceed two characters.
                for (i = 0; i < (quotient - 1); i++)
                {
                    for (j = 0; j < 26; j++)
                    {
                        firstLetter = alphabet[i].ToString();
                        lastLetter = alphabet[j].ToString();
                        returnedLetters.Add(firstLetter + lastLetter);
                    }
                }

                i = quotient - 1;
                for (j = 0; j < remainder; j++)
                {
                    firstLetter = alphabet[i].ToString();
                    lastLetter = alphabet[j].ToString();
                    returnedLetters.Add(firstLetter + lastLetter);
                }
            }
            DA.SetDataList(0, returnedLetters);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Alphabet_Generator;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("d8088d77-7b0b-416e-a6af-e903d9ba7a31"); }
        }
    }
}
