using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace TelteBex
{
    /// <summary>
    /// Holds the Cartesian position and the integer grid index of one lattice node.
    /// </summary>
    class Node
    {
		// the Cartesian location of each individual node
		internal double XCartesian { get; set; }
		internal double YCartesian { get; set; }
		internal double ZCartesian { get; set; }
		// the assigned axial Index of each node
		internal int XInd { get; set; }
		internal int YInd { get; set; }
		internal int ZInd { get; set; }
		// the Data Tree Path of each individual node, as such: {X, Y, Z}
		internal GH_StructurePath ItemIndex { get; set; }

		/// <summary>
		/// Returns a GH_Path created from the individual XYZ values, using a path
		/// of a form such as {X, Y, Z}
		/// </summary>
		/// <returns>GH_Path of form {X, Y, Z}</returns>
		/// 
		internal GH_Path NewItemIndex()
		{
			return new GH_Path(XInd, YInd, ZInd);
		}

		/// <summary>
		/// Creates a list of GH_Paths containing the paths of each individual node from Cell
		/// that are relevant to a new cell - that is to say, each node X, Y, or Z of a 
		/// cell that falls within the RootNode's X, Y, or Z and X+1, Y+1, or Z+1
		/// </summary>
		/// <returns>List of GH_Paths for Initial Root Node and seven Neighbors</returns>
		/// 
		internal List<GH_Path> CubeVertexIndices()
		{
			// initial root node path, of the form {X, Y, Z}
			GH_Path rN = new GH_Path(XInd, YInd, ZInd);

			// cube vertex of 8 max nodes dependent on the location of a cell - 
			// some components will have paths that 
			// do not exist, and thus these components will not display any 
			// geometry
			GH_Path AX = new GH_Path(XInd + 1, YInd, ZInd);
			GH_Path DX = new GH_Path(XInd, YInd + 1, ZInd);
			GH_Path DXAX = new GH_Path(XInd + 1, YInd + 1, ZInd);
			GH_Path AZ = new GH_Path(XInd, YInd, ZInd + 1);
			GH_Path AZAX = new GH_Path(XInd + 1, YInd, ZInd + 1);
			GH_Path DXAXAZ = new GH_Path(XInd + 1, YInd + 1, ZInd + 1);
			GH_Path DXAZ = new GH_Path(XInd, YInd + 1, ZInd + 1);

			// list of these paths in a semi-rational order
			List<GH_Path> cubeNodeIndices = new List<GH_Path> { rN, AX, DXAX, DX, AZ, AZAX, DXAXAZ, DXAZ };
			return cubeNodeIndices;
		}
    }

}
