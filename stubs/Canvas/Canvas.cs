// Stand-in for Grasshopper's canvas: loads a plug-in, places and wires its components from a text
// definition, solves them in the order they were placed and prints their outputs and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Canvas
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono Canvas.exe <path of TelteBex.dll> [definition file]");
                return 1;
            }
            // as Grasshopper does, a plug-in's own dependencies are found beside it
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string candidate = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
            Assembly plugin = Assembly.LoadFrom(args[0]);
            if (args.Length == 1)
            {
                Runner.List(plugin, Console.Out);
                return 0;
            }
            return Runner.Solve(plugin, File.ReadAllLines(args[1]), Console.Out);
        }
    }

    /// <summary>Does Grasshopper's part: places, wires and solves the components of a definition.</summary>
    public static class Runner
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>A component placed on the canvas under an id.</summary>
        private class Placed
        {
            public string Id;
            public GH_Component Component;
            /// <summary>Per input: its literal items and wires, in the order given.</summary>
            public List<object>[] Sources;
            /// <summary>Per output, once solved: its branches; a null path marks an item or list output.</summary>
            public List<KeyValuePair<GH_Path, IList>>[] Results;
        }

        private class Wire
        {
            public Placed From;
            public int Output;
        }

        private static IEnumerable<object> Create(Assembly plugin, Type baseType)
        {
            return plugin.GetTypes().Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t)).Select(Activator.CreateInstance);
        }

        /// <summary>Lists the plug-in and its components as Grasshopper's tabs would show them.</summary>
        public static void List(Assembly plugin, TextWriter output)
        {
            foreach (GH_AssemblyInfo info in Create(plugin, typeof(GH_AssemblyInfo)))
            {
                output.WriteLine(info.Name + " " + info.Id);
            }
            foreach (GH_Component component in Create(plugin, typeof(GH_Component)))
            {
                var icon = component.Icon_24x24;
                output.WriteLine($"{component.Category}/{component.SubCategory}: {component.Name} ({component.NickName}) "
                    + (icon == null ? "no icon" : $"icon {icon.Width}x{icon.Height}"));
            }
        }

        /// <summary>Solves a definition and prints its outputs; 2 where a line can't be read, else 0.</summary>
        public static int Solve(Assembly plugin, IList<string> lines, TextWriter output)
        {
            var prototypes = Create(plugin, typeof(GH_Component)).Cast<GH_Component>().ToList();
            var placed = new List<Placed>();
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.Length > 0 && !line.StartsWith("#") && !Read(line, prototypes, placed))
                {
                    output.WriteLine($"line {i + 1} cannot be read: {lines[i]}");
                    return 2;
                }
            }
            // Each component is solved once, in the order it was placed, so a wire from a
            // component placed later brings no data, unlike Grasshopper, which solves a
            // component's sources before the component itself.
            placed.ForEach(Run);
            foreach (Placed p in placed)
            {
                for (int i = 0; i < p.Component.Outputs.ParamCount; i++)
                {
                    string name = p.Id + "." + p.Component.Outputs[i].Name;
                    var branches = p.Results?[i] ?? new List<KeyValuePair<GH_Path, IList>> { new KeyValuePair<GH_Path, IList>(null, new object[0]) };
                    foreach (var branch in branches)
                    {
                        string items = string.Join("; ", branch.Value.Cast<object>().Select(Format));
                        output.WriteLine(name + (branch.Key == null ? "" : " " + branch.Key) + (items.Length == 0 ? " =" : " = " + items));
                    }
                }
            }
            foreach (Placed p in placed)
            {
                foreach (var message in p.Component.RuntimeMessages)
                {
                    output.WriteLine($"{p.Id}: {message.Key}: {message.Value}");
                }
            }
            return 0;
        }

        private static bool Read(string line, List<GH_Component> prototypes, List<Placed> placed)
        {
            int equals = line.IndexOf('=');
            if (equals < 0)
            {
                return false;
            }
            string left = line.Substring(0, equals).Trim();
            string value = line.Substring(equals + 1).Trim();
            int dot = left.IndexOf('.');
            if (dot < 0)
            {
                GH_Component prototype = prototypes.Find(c => c.Name == value) ?? prototypes.Find(c => c.NickName == value);
                if (left.Length == 0 || prototype == null || placed.Exists(p => p.Id == left))
                {
                    return false;
                }
                var component = (GH_Component)Activator.CreateInstance(prototype.GetType());
                var sources = Enumerable.Range(0, component.Inputs.ParamCount).Select(i => new List<object>()).ToArray();
                placed.Add(new Placed { Id = left, Component = component, Sources = sources });
                return true;
            }
            Placed target = placed.Find(p => p.Id == left.Substring(0, dot));
            int input = target == null ? -1 : Find(target.Component.Inputs, left.Substring(dot + 1).Trim());
            if (input < 0)
            {
                return false;
            }
            Wire wire = ReadWire(value, placed);
            if (wire != null)
            {
                target.Sources[input].Add(wire);
                return true;
            }
            GH_Param param = target.Component.Inputs[input];
            foreach (string text in param.Access == GH_ParamAccess.item ? new[] { value } : value.Split(';'))
            {
                object item = Literal(param, text.Trim());
                if (item == null)
                {
                    return false;
                }
                target.Sources[input].Add(item);
            }
            return true;
        }

        /// <summary>The parameter found by its Name, else its NickName; -1 where none fits.</summary>
        private static int Find(GH_ParamManager manager, string name)
        {
            var all = Enumerable.Range(0, manager.ParamCount);
            return all.Where(i => manager[i].Name == name).Concat(all.Where(i => manager[i].NickName == name)).DefaultIfEmpty(-1).First();
        }

        private static Wire ReadWire(string value, List<Placed> placed)
        {
            int dot = value.IndexOf('.');
            Placed from = dot < 0 ? null : placed.Find(p => p.Id == value.Substring(0, dot));
            int output = from == null ? -1 : Find(from.Component.Outputs, value.Substring(dot + 1).Trim());
            return output < 0 ? null : new Wire { From = from, Output = output };
        }

        /// <summary>The literal read by the input's kind, or null where it can't be.</summary>
        private static object Literal(GH_Param param, string text)
        {
            double[] numbers = Numbers(text, ",");
            Point3d? point = numbers?.Length == 3 ? new Point3d(numbers[0], numbers[1], numbers[2]) : (Point3d?)null;
            switch (param.Kind)
            {
                case "Integer":
                    if (int.TryParse(text, NumberStyles.Integer, Invariant, out int whole))
                    {
                        return whole;
                    }
                    return ((Param_Integer)param).NamedValues.TryGetValue(text, out int named) ? (object)named : null;
                case "Number":
                    return numbers?.Length == 1 ? (object)numbers[0] : null;
                case "Boolean":
                    return text == "true" ? true : text == "false" ? (object)false : null;
                case "Text":
                    return text;
                case "Interval":
                    double[] ends = Numbers(text, " to ");
                    return ends?.Length == 2 ? (object)new Interval(ends[0], ends[1]) : null;
                case "Point":
                    return point;
                case "Plane":
                    if (point == null)
                    {
                        return null;
                    }
                    Plane plane = Plane.WorldXY;
                    plane.Origin = point.Value;
                    return plane;
                default:
                    return null;
            }
        }

        /// <summary>The numbers between the separators, or null where a part is not a number.</summary>
        private static double[] Numbers(string text, string separator)
        {
            string[] parts = text.Split(new[] { separator }, StringSplitOptions.None);
            var numbers = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, Invariant, out numbers[i]))
                {
                    return null;
                }
            }
            return numbers;
        }

        /// <summary>Collects each input's data, skips the solve where a required one has none, and keeps
        /// the outputs of a solve that ends without an exception.</summary>
        private static void Run(Placed p)
        {
            var data = new List<object>[p.Sources.Length];
            bool missing = false;
            for (int i = 0; i < data.Length; i++)
            {
                GH_Param param = p.Component.Inputs[i];
                // Wired items are flattened into one list, branch after branch, and their paths
                // are dropped, unlike Grasshopper, which keeps the tree structure of the data on a
                // wire.
                data[i] = p.Sources[i].SelectMany(s => s is Wire wire ? Items(wire) : new[] { s }).ToList();
                if (p.Sources[i].Count == 0 && param.Default != null)
                {
                    data[i].Add(param.Default);
                }
                if (data[i].Count == 0 && !param.Optional)
                {
                    p.Component.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {param.Name} failed to collect data");
                    missing = true;
                }
            }
            if (missing)
            {
                return;
            }
            var access = new DataAccess(data, p.Component.Outputs.ParamCount);
            try
            {
                // The component is solved a single time with all the collected data, and GetData
                // reads only the first item of an input, unlike Grasshopper, which runs
                // SolveInstance once per item on item-access inputs and matches the inputs up item
                // by item.
                p.Component.Solve(access);
                p.Results = access.Results;
            }
            catch (Exception e)
            {
                p.Component.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
            }
        }

        /// <summary>Every item of a wired output, branch after branch.</summary>
        private static IEnumerable<object> Items(Wire wire)
        {
            var branches = wire.From.Results?[wire.Output];
            return branches == null ? Enumerable.Empty<object>() : branches.SelectMany(b => b.Value.Cast<object>());
        }

        private static string Format(object item)
        {
            switch (item)
            {
                case double number:
                    return Number(number);
                case int whole:
                    return Number(whole);
                case string text:
                    return text;
                case Point3d p:
                    return Number(p.X) + "," + Number(p.Y) + "," + Number(p.Z);
                case Vector3d v:
                    return Number(v.X) + "," + Number(v.Y) + "," + Number(v.Z);
                case Interval interval:
                    return Number(interval[0]) + " to " + Number(interval[1]);
                case Plane plane:
                    return "origin " + Format(plane.Origin) + " xaxis " + Format(plane.XAxis) + " yaxis " + Format(plane.YAxis);
                case GH_Path path:
                    return path.ToString();
                case GH_GeometricGooWrapper wrapper:
                    return Format(wrapper.Value);
                case GH_Brep goo:
                    return Format(goo.Value);
                case Brep brep:
                    BoundingBox box = brep.GetBoundingBox(true);
                    return $"Brep {brep.Faces.Count} faces, box {Format(box.Min)} to {Format(box.Max)}";
                case null:
                    return "null";
                default:
                    return item.GetType().Name;
            }
        }

        private static string Number(double number)
        {
            double rounded = Math.Round(number, 6);
            return (rounded == 0 ? 0 : rounded).ToString(Invariant);
        }

        /// <summary>The data of one solve: inputs as collected, outputs as the component sets them.</summary>
        private class DataAccess : IGH_DataAccess
        {
            private readonly List<object>[] inputs;

            public DataAccess(List<object>[] inputs, int outputCount)
            {
                this.inputs = inputs;
                Results = new List<KeyValuePair<GH_Path, IList>>[outputCount];
            }

            public List<KeyValuePair<GH_Path, IList>>[] Results { get; }

            public bool GetData<T>(int index, ref T destination)
            {
                if (inputs[index].Count == 0 || !Convert(inputs[index][0], out T value))
                {
                    return false;
                }
                destination = value;
                return true;
            }

            public bool GetDataList<T>(int index, List<T> list)
            {
                foreach (object item in inputs[index])
                {
                    if (Convert(item, out T value))
                    {
                        list.Add(value);
                    }
                }
                return inputs[index].Count > 0;
            }

            public bool SetData(int paramIndex, object data)
            {
                return SetDataList(paramIndex, new[] { data });
            }

            public bool SetDataList(int paramIndex, IEnumerable data)
            {
                Results[paramIndex] = new List<KeyValuePair<GH_Path, IList>> { new KeyValuePair<GH_Path, IList>(null, data.Cast<object>().ToList()) };
                return true;
            }

            public bool SetDataTree(int paramIndex, IGH_DataTree tree)
            {
                Results[paramIndex] = Enumerable.Range(0, tree.BranchCount).Select(i => new KeyValuePair<GH_Path, IList>(tree.Path(i), tree.Branch(i))).ToList();
                return true;
            }

            /// <summary>Converts as Grasshopper does where TelteBex needs it: a GH_Brep into a Brep, a
            /// whole number into a double, and any geometry into a wrapper round a copy of it.</summary>
            private static bool Convert<T>(object item, out T value)
            {
                if (typeof(T) == typeof(Brep) && item is GH_Brep goo)
                {
                    item = goo.Value;
                }
                if (typeof(T) == typeof(double) && item is int whole)
                {
                    item = (double)whole;
                }
                if (typeof(T) == typeof(GH_GeometricGooWrapper))
                {
                    IGH_GeometricGoo copy = (item is Brep brep ? new GH_Brep(brep) : item as IGH_GeometricGoo)?.DuplicateGeometry();
                    var wrapper = new GH_GeometricGooWrapper();
                    item = copy is GH_GeometricGooWrapper || !wrapper.CastFrom(copy) ? copy : wrapper;
                }
                // Apart from the three conversions above, any item whose type differs from T
                // fails. A text item never reaches a number input, for example, unlike
                // Grasshopper, which tries to cast text such as "3.5" to a number.
                value = item is T typed ? typed : default(T);
                return item is T;
            }
        }
    }
}
