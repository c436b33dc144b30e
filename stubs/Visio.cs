// Stand-in for the Visio type library, a host program's that no registry serves: only the members
// that the program calls. AxDrawingControl fills it from a .vdx drawing.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Visio
{
    // Not called Window or Application: MainWindow.xaml.cs imports System.Windows too.
    public class DrawingWindow
    {
        public DrawingApplication Application { get; set; }
    }

    public class DrawingApplication
    {
        public Page ActivePage { get; set; }
    }

    public class Page
    {
        public List<Shape> Shapes { get; } = new List<Shape>();
    }

    public class Shape
    {
        public string Name { get; set; }

        // The connections this shape (a connector) makes to the shapes it is glued to.
        public List<Connect> Connects { get; } = new List<Connect>();

        // The connections that connectors glued to this shape make.
        public List<Connect> FromConnects { get; } = new List<Connect>();
    }

    public class Connect
    {
        public Shape FromSheet { get; set; }
        public Shape ToSheet { get; set; }
    }
}
