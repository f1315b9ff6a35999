using System;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel.Data;

using Grasshopper.Kernel.Types;

namespace TelteBex
{
	/// <summary>
	/// Carries a lattice's symmetry labels and the parameters for translating, inverting, rotating
	/// or mirroring a wrapped geometry.
	/// </summary>
	class Symmetries
	{
		// Name of Lattice System (9th Level of Classification)
		internal string LatticeSystem { get; set; }
		// Hermann-Mauguin Symbol (e.g. mmm, 4/mmm, -3m)
		internal string Symbol { get; set; }
		// Twelve Bravais Lattice Symmetries
		internal string Centering { get; set; }
		internal string Warning { get; set; }
		internal int LatticeNumber { get; set; }
		// Position Symmetries
		internal string Position1 { get; set; }
		internal string Position2 { get; set; }
		internal string Position3 { get; set; }
		// Functions for manipulating Lattice as a Whole
		internal GH_GeometricGooWrapper Geometry { get; set; }
		internal GH_GeometricGooWrapper GeometryOut { get; set; }
		// Functions for generated Point Sets and Individual Cells
		internal Transform XForm { get; set; }
		// Individual placement dependent on the placement of each Node in the main Lattice
		internal Point3d XFormBP { get; set; }
		// Vector of translation
		internal Vector3d XFormVec { get; set; }
		internal Plane XFormPl { get; set; }
		internal int XFormRotElements { get; set; }
		internal int XFormRotSingle { get; set; }

		/// <summary>
		/// Takes a Identifier String for the Symmetries of a Lattice and
		/// Converts it into a number for use in the Extended Sanity Checker
		/// </summary>
		/// <returns></returns>
		internal int SymbolLookup()
		{
			string cent = this.Centering;
			string posX = this.Position1;

			// sanity check for default inputs. will throw a warning if no
			// valid input is given
			if (LatticeSystem == "Triclinic" || LatticeSystem == "Triclinic *")
			{
				if (posX == "1")
				{
					LatticeNumber = 1;
				}
				if (posX == "1-")
				{
					LatticeNumber = 2;
				}
			}

			if (LatticeSystem == "Monoclinic")
			{
				if (cent != "P" && cent != "C")
				{
					SymbolWarning();
				}
			}
			if (LatticeSystem == "Orthorhombic")
			{
				if (cent == "R")
				{
					SymbolWarning();
				}
			}
			if (LatticeSystem == "Tetragonal")
			{
				if (cent != "P" && cent != "I")
				{
					SymbolWarning();
				}
			}
			if (LatticeSystem == "Trigonal")
			{
				if (cent != "P" && cent != "R")
				{
					SymbolWarning();
				}
			}
			if (LatticeSystem == "Hexagonal")
			{
				if (cent != "P")
				{
					SymbolWarning();
				}
			}
			if (LatticeSystem == "Cubic")
			{
				if (cent != "P" && cent != "I" && cent != "F")
				{
					SymbolWarning();
				}
			}
			return LatticeNumber;
		}

		/// <summary>
		/// Throws a Warning when the Lattice System is determined to be not
		/// valid based on the current settings
		/// </summary>
		/// <returns>A Warning string as to why the SymbolLookup
		/// did not generate results</returns>
		internal string SymbolWarning()
		{
			string str = this.LatticeSystem;
			string bStr = "This is not a valid Symbol for the ";
			string eStr = "Symmetry Group.";
			Warning = bStr + " " + str + " " + eStr;
			return Warning;
		}

		/// <summary>
		/// Performs a Translational transformation on an arbitrary geometry 
		/// object
		/// </summary>
		/// <returns>A translated Geometry wrapped in a GH_GeometricGooWrapper
		/// form</returns>
		internal GH_GeometricGooWrapper Translation()
		{
			GH_GeometricGooWrapper child = this.Geometry;
			// XForm is stored on the instance, so after any of these methods it holds the last
			// transform used.
			XForm = Transform.Translation(this.XFormVec);
			child.Transform(XForm);
			GeometryOut = child;
			return GeometryOut;
		}

		/// <summary>
		/// Performs a Scaling transformation on an arbitrary geometry object
		/// The only output currently is the -1 scale 
		/// </summary>
		/// <returns>An inverted Geometry wrapped in a GH_GeometricGooWrapper
		/// form</returns>
		internal GH_GeometricGooWrapper Inversion()
		{
			GH_GeometricGooWrapper child = this.Geometry;
			// Scaling by -1 about XFormBP is a point inversion. A point at XFormBP + v moves to
			// XFormBP - v.
			XForm = Transform.Scale(this.XFormBP, -1);
			child.Transform(XForm);
			GeometryOut = child;
			return GeometryOut;
		}

		/// <summary>
		/// Performs a Rotational transformation on an arbitrary geometry object
		/// </summary>
		/// <returns>A rotated Geometry wrapped in a GH_GeometricGooWrapper
		/// form</returns>
		internal GH_GeometricGooWrapper Rotations()
		{
			GH_GeometricGooWrapper child = this.Geometry;
			Point3d bp1 = this.XFormBP;
			double single = this.XFormRotSingle;
			double elements = this.XFormRotElements;
			Vector3d axis = this.XFormVec;

			// Rotates by XFormRotSingle steps of a full turn divided into XFormRotElements. For
			// example, 1 of 4 gives π/2, and 3 of 6 gives π. XFormRotElements must be nonzero, and
			// XFormVec sets the axis through XFormBP.
			XForm = Transform.Rotation(single * 2 * Math.PI / elements, 
				axis, bp1);

			child.Transform(XForm);
			GeometryOut = child;
			return GeometryOut;
		}

		/// <summary>
		/// Performs a Mirror transformation on an arbitrary geometry object
		/// </summary>
		/// <returns>A mirrored Geometry wrapped in a GH_GeometricGooWrapper
		/// form</returns>
		internal GH_GeometricGooWrapper Mirror()
		{
			GH_GeometricGooWrapper child = this.Geometry;
			// XFormPl must be set before calling, because the mirror plane comes only from it.
			XForm = Transform.Mirror(XFormPl);
			child.Transform(XForm);
			GeometryOut = child;
			return GeometryOut;
		}

		/// <summary>
		/// Performs a Glide Reflection on an arbitrary geometry object: the
		/// mirror in XFormPl followed by a translation of half of XFormVec
		/// </summary>
		/// <returns>A glided Geometry wrapped in a GH_GeometricGooWrapper
		/// form</returns>
		internal GH_GeometricGooWrapper Glide()
		{
			GH_GeometricGooWrapper child = this.Geometry;
			XForm = Transform.Translation(this.XFormVec / 2) * Transform.Mirror(XFormPl);
			child.Transform(XForm);
			GeometryOut = child;
			return GeometryOut;
		}
	}
}
