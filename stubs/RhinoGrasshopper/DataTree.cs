// Stand-in for the Rhino/Grasshopper SDK: Grasshopper's data trees, branches of items keyed by
// paths such as {0;1;2}, kept in the order they were made.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;

namespace Grasshopper
{
    public class DataTree<T> : IGH_DataTree
    {
        private readonly List<GH_Path> paths = new List<GH_Path>();
        private readonly Dictionary<GH_Path, List<T>> branches = new Dictionary<GH_Path, List<T>>();

        public int BranchCount => paths.Count;

        public T this[GH_Path path, int index] => branches[path][index];

        public GH_Path Path(int index)
        {
            return paths[index];
        }

        public List<T> Branch(GH_Path path)
        {
            return branches.TryGetValue(path, out List<T> branch) ? branch : null;
        }

        public List<T> Branch(int index)
        {
            return branches[paths[index]];
        }

        IList IGH_DataTree.Branch(int index)
        {
            return Branch(index);
        }

        /// <summary>Puts the item at that index of the branch, making the branch if it is new.</summary>
        public void Insert(T data, GH_Path path, int index)
        {
            EnsureBranch(path).Insert(index, data);
        }

        public void Add(T data, GH_Path path)
        {
            EnsureBranch(path).Add(data);
        }

        private List<T> EnsureBranch(GH_Path path)
        {
            if (!branches.ContainsKey(path))
            {
                paths.Add(path);
                branches[path] = new List<T>();
            }
            return branches[path];
        }
    }
}

namespace Grasshopper.Kernel.Data
{
    /// <summary>What a host reads of any tree.</summary>
    public interface IGH_DataTree
    {
        int BranchCount { get; }
        GH_Path Path(int index);
        IList Branch(int index);
    }

    public class GH_Structure<T> : DataTree<T>
    {
    }

    public class GH_StructurePath
    {
    }

    /// <summary>A branch address, equal by value and printed as {a;b;c}.</summary>
    public class GH_Path
    {
        private readonly int[] indices;

        public GH_Path(params int[] args)
        {
            indices = (int[])args.Clone();
        }

        public int this[int index]
        {
            get { return indices[index]; }
            set { indices[index] = value; }
        }

        public override bool Equals(object obj)
        {
            return obj is GH_Path other && indices.SequenceEqual(other.indices);
        }

        public override int GetHashCode()
        {
            return indices.Aggregate(17, (hash, index) => hash * 31 + index);
        }

        public override string ToString()
        {
            return "{" + string.Join(";", indices) + "}";
        }
    }
}
