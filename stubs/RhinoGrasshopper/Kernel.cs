// Stand-in for the Rhino/Grasshopper SDK: the component base class and what a component reaches
// through it. A component records its parameters and messages; the canvas drives the solve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item,
        list,
        tree
    }

    /// <summary>
    /// Only Warning and Error exist in this stub; the SDK's message levels also include Blank and
    /// Remark.
    /// </summary>
    public enum GH_RuntimeMessageLevel
    {
        Warning,
        Error
    }

    /// <summary>
    /// Only Primary exists here; the SDK also defines Secondary and Both.
    /// </summary>
    public enum GH_Conversion
    {
        Primary
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int paramIndex, object data);
        bool SetDataList(int paramIndex, IEnumerable data);
        bool SetDataTree(int paramIndex, IGH_DataTree tree);
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => "";
        public virtual Bitmap Icon => null;
        public virtual string Description => "";
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => "";
        public virtual string AuthorContact => "";
    }

    public static class GH_Convert
    {
        /// <summary>
        /// Only a Brep converts in this stub, whereas the SDK's converter also accepts surfaces and
        /// other Brep-like geometry and goo.
        /// </summary>
        public static bool ToGHBrep(object data, GH_Conversion conversion, ref GH_Brep target)
        {
            if (!(data is Brep brep))
            {
                return false;
            }
            target = new GH_Brep(brep);
            return true;
        }
    }

    /// <summary>One registered parameter. Kind names its data: Integer, Number, Boolean, Text,
    /// Interval, Point, Plane, Generic, Geometry, Surface, Brep or Path.</summary>
    public class GH_Param
    {
        public string Name { get; internal set; }
        public string NickName { get; internal set; }
        public string Description { get; internal set; }
        public GH_ParamAccess Access { get; internal set; }
        public string Kind { get; internal set; }
        /// <summary>The registered default, or null where none was given.</summary>
        public object Default { get; internal set; }
        public bool Optional { get; set; }
    }

    public abstract class GH_ParamManager
    {
        private readonly List<GH_Param> parameters = new List<GH_Param>();

        public int ParamCount => parameters.Count;

        public GH_Param this[int index] => parameters[index];

        private void Add(GH_Param param, string kind, string name, string nickname, string description, GH_ParamAccess access, object def)
        {
            param.Kind = kind;
            param.Name = name;
            param.NickName = nickname;
            param.Description = description;
            param.Access = access;
            param.Default = def;
            parameters.Add(param);
        }

        /// <summary>
        /// This and the other Add…Parameter methods return nothing here, whereas the SDK's return
        /// the new parameter's index.
        /// </summary>
        public void AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int? def = null)
        {
            Add(new Param_Integer(), "Integer", name, nickname, description, access, def);
        }

        public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double? def = null)
        {
            Add(new GH_Param(), "Number", name, nickname, description, access, def);
        }

        public void AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool? def = null)
        {
            Add(new GH_Param(), "Boolean", name, nickname, description, access, def);
        }

        public void AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string def = null)
        {
            Add(new GH_Param(), "Text", name, nickname, description, access, def);
        }

        public void AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane? def = null)
        {
            Add(new GH_Param(), "Plane", name, nickname, description, access, def);
        }

        public void AddIntervalParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Interval", name, nickname, description, access, null);
        }

        public void AddPointParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Point", name, nickname, description, access, null);
        }

        public void AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Generic", name, nickname, description, access, null);
        }

        public void AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Geometry", name, nickname, description, access, null);
        }

        public void AddSurfaceParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Surface", name, nickname, description, access, null);
        }

        public void AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Brep", name, nickname, description, access, null);
        }

        public void AddPathParameter(string name, string nickname, string description, GH_ParamAccess access)
        {
            Add(new GH_Param(), "Path", name, nickname, description, access, null);
        }
    }

    public abstract class GH_Component
    {
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
            RegisterInputParams(Inputs);
            RegisterOutputParams(Outputs);
        }

        public string Name { get; }
        public string NickName { get; }
        public string Description { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public GH_InputParamManager Inputs { get; } = new GH_InputParamManager();
        public GH_OutputParamManager Outputs { get; } = new GH_OutputParamManager();
        /// <summary>
        /// A plain list of level and text pairs here; the SDK reads messages through
        /// RuntimeMessages(level), which returns the texts of that level.
        /// </summary>
        public IList<KeyValuePair<GH_RuntimeMessageLevel, string>> RuntimeMessages => messages;

        public abstract Guid ComponentGuid { get; }

        protected virtual Bitmap Icon => null;

        /// <summary>The icon as the host shows it.</summary>
        public Bitmap Icon_24x24 => Icon;

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        /// <summary>Runs one solve over the data that the host collected.</summary>
        public void Solve(IGH_DataAccess DA)
        {
            SolveInstance(DA);
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        }

        public class GH_InputParamManager : GH_ParamManager
        {
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Integer : GH_Param
    {
        public Dictionary<string, int> NamedValues { get; } = new Dictionary<string, int>();

        public void AddNamedValue(string name, int value)
        {
            NamedValues[name] = value;
        }
    }
}

namespace Grasshopper.Kernel.Types
{
    public interface IGH_GeometricGoo
    {
        IGH_GeometricGoo DuplicateGeometry();
        /// <summary>Changes the geometry in place and returns it.</summary>
        IGH_GeometricGoo Transform(Transform xform);
    }

    public class GH_Brep : IGH_GeometricGoo
    {
        public GH_Brep()
        {
        }

        public GH_Brep(Brep brep)
        {
            Value = brep;
        }

        public Brep Value { get; set; }

        public IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_Brep(Value.DuplicateBrep());
        }

        public IGH_GeometricGoo Transform(Transform xform)
        {
            Value.Transform(xform);
            return this;
        }
    }

    /// <summary>Wraps any geometric goo.</summary>
    public class GH_GeometricGooWrapper : IGH_GeometricGoo
    {
        public IGH_GeometricGoo Value { get; private set; }

        public bool CastFrom(object source)
        {
            Value = source as IGH_GeometricGoo;
            return Value != null;
        }

        public IGH_GeometricGoo DuplicateGeometry()
        {
            var copy = new GH_GeometricGooWrapper();
            copy.CastFrom(Value.DuplicateGeometry());
            return copy;
        }

        public IGH_GeometricGoo Transform(Transform xform)
        {
            Value.Transform(xform);
            return this;
        }
    }
}
