/*
 * Turns a single step count into a position within a lattice walk. The walk visits each cell path
 * with A changing fastest, then B, then C, and within each cell runs Items items of Frames frames
 * each. SolveInstance replays the walk from the start on every solve, advancing one step per
 * innermost frame until the count given as Counter In is reached, then reports that frame's
 * normalized parameter, the item index and the cell path. Nothing is kept between solves, so the
 * inputs alone decide the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;

namespace TelteBex
{
    /// <summary>
    /// Component to count through the cells of a lattice data tree
    /// </summary>
    public class MultiCounter : GH_Component
    {
        public MultiCounter()
          : base("Multi-Counter",
                "MultiCounter",
                "Generates a Counter which traverses an entire Data Tree",
                "Velbelio", "Counters")
        {
        }
        
        /// <summary>
        /// Setup Inputs
        /// </summary>
        /// <param name="pManager">Grasshoper Input Manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Counter In", "i", "Increment Counter in.", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("# Frames", "F", "Number of frames to generate from 0 to 1.", GH_ParamAccess.item, 2);
            pManager.AddIntegerParameter("A Count", "A", "Number of Cells in Lattice along A Direction.", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("B Count", "B", "Number of Cells in Lattice along B Direction.", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("C Count", "C", "Number of Cells in Lattice along C Direction.", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Items", "LI", "Number of items in List to iterate through.", GH_ParamAccess.item, 1);
        }

        /// <summary>
        /// Setup Outputs
        /// </summary>
        /// <param name="pManager">Grasshoper Output Manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Normalized Parameter", "NP", "Float Parameter - F number of values starting at 0 ending at 1", GH_ParamAccess.item);
            pManager.AddIntegerParameter("item Count", "LI", "Increment through items on LI list", GH_ParamAccess.item);
            pManager.AddPathParameter("Path", "P", "Data Path to Lattice Cell", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">Grasshoper Element</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int InputCounter = 0; //setup integer for counter
            int InA = 0;
            double NormlParam = 0.0; //setup double for param

            int Frames = 0;
            int CountA = 0;
            int CountB = 0;
            int CountC = 0;
            int Items = 0;
            int p = 0;
            int r = 0;
            bool Finished = false;


            DA.GetData(0, ref InputCounter); //Get Counter value out
            DA.GetData(1, ref Frames);
            DA.GetData(2, ref CountA);
            DA.GetData(3, ref CountB);
            DA.GetData(4, ref CountC);
            DA.GetData(5, ref Items);

            InA = 0; //Number of steps taken in lattice


            // Idx[0], Idx[1] and Idx[2] track the A, B and C positions; they are updated as q, o
            // and p advance, so at the stop they name the cell being visited.
            GH_Path Idx = new GH_Path(new int[3]); //A data path

            p = 0;
            // The while conditions only matter for counts of 0 or less, which skip that level;
            // otherwise each level leaves through its wrap branch below after its last index.
            while (p < CountC)
            {
                int o = 0;
                while (o < CountB)
                {
                    int q = 0;
                    while (q < CountA)
                    {
                        for (r = 0; r < Items; r++)
                        {
                            for (int s = 0; s < Frames; s++)
                            {
                                // The parameter steps by 1/(F-1), so its F values run from 0 to 1;
                                // one frame gives 0. With F=0 the inner loop does not run.
                                NormlParam = s * (1.0 / Math.Max(Frames - 1, 1));


                                // InA counts frames already passed, and the walk stops on the
                                // frame where InA equals Counter In, so a counter of 0 stops on
                                // the very first frame. Example with F=2, Items=1, A=2: counter 1
                                // stops at s=1 (parameter 1) in cell {0;0;0}; counter 2 runs out
                                // of frames there, moves to q=1 and stops at s=0 (parameter 0) in
                                // {1;0;0}.
                                if (InA < InputCounter)
                                {
                                    InA += 1;

                                }
                                else
                                {
                                    Finished = true;
                                    break;
                                }

                            }
                            if (Finished) break;
                        }
                        if (Finished) break;
                        // After the item loop ends r equals Items; resetting it keeps the item
                        // output in range when the walk moves on or runs out.
                        r = 0;

                        // Move to the next A index, or wrap to 0 and leave the A loop so that B
                        // advances; B and C follow the same pattern.
                        if (q < (CountA - 1))
                        {
                            q += 1;
                            Idx[0] = q;

                        }
                        else
                        {
                            q = 0;
                            Idx[0] = q;

                            break;
                        }

                    }
                    if (Finished) break;

                    if (o < (CountB - 1))
                    {
                        o += 1;
                        Idx[1] = o;

                    }
                    else
                    {
                        o = 0;
                        Idx[1] = o;

                        break;
                    }
                }
                if (Finished) break;

                if (p < (CountC - 1))
                {
                    p += 1;
                    Idx[2] = p;

                }
                else
                {
                    // If the counter reaches or passes the whole walk (cells times Items times
                    // Frames steps), the C level wraps too, leaving the path at {0;0;0}, the item
                    // at 0 and the parameter at the last frame computed.
                    p = 0;
                    Idx[2] = p;

                    break;
                }

            }
            DA.SetData(0, NormlParam); //Output parameter
            // r is the item index inside the current cell at the stop.
            DA.SetData(1, r); //Output parameter
            DA.SetData(2, Idx); //Output parameter
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Multitimer;

        public override Guid ComponentGuid => new Guid("2f47a870-1c23-476a-a3ca-e99115f2261d");
    }
}
