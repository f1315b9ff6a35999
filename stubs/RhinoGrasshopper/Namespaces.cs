// Stand-in for the Rhino/Grasshopper SDK: namespaces that TelteBex imports but uses nothing from;
// one empty class holds each.

namespace Rhino.Collections
{
    internal class NamespaceHolder
    {
    }
}

namespace Rhino.DocObjects
{
    internal class NamespaceHolder
    {
    }
}

namespace Rhino.Display
{
    internal class NamespaceHolder
    {
    }
}

namespace Rhino.Input.Custom
{
    internal class NamespaceHolder
    {
    }
}

namespace Rhino.Geometry.Intersect
{
    /// <summary>
    /// Empty here but for this holder; in RhinoCommon this namespace holds the Intersection class.
    /// </summary>
    internal class NamespaceHolder
    {
    }
}

namespace Rhino.Geometry.Collections
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.GUI
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.GUI.Base
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.GUI.Gradient
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.Kernel.Special
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.Kernel.Expressions
{
    internal class NamespaceHolder
    {
    }
}

namespace Grasshopper.Kernel.Geometry.SpatialTrees
{
    internal class NamespaceHolder
    {
    }
}

namespace GH_IO.Serialization
{
    internal class NamespaceHolder
    {
    }
}
