// Stand-in for the Visio drawing control, a host program's that no registry serves: only the
// members that the program calls. It reads .vdx (XML) drawings, not .vsd (binary) files.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Visio;

namespace AxMicrosoft.Office.Interop.VisOcx
{
    public delegate void EVisOcx_DocumentOpenedEventHandler(object sender, EVisOcx_DocumentOpenedEvent e);

    public class EVisOcx_DocumentOpenedEvent
    {
    }

    public class AxDrawingControl : Control
    {
        private static readonly XNamespace vdx = "http://schemas.microsoft.com/visio/2003/core";

        private string src;

        public event EVisOcx_DocumentOpenedEventHandler DocumentOpened;

        public DrawingWindow Window { get; private set; }

        public string Src
        {
            get
            {
                return src;
            }
            set
            {
                src = value;

                // The first page of the drawing stands for the active page.
                XElement pageElement = XDocument.Load(value).Descendants(vdx + "Page").First();
                Page page = new Page();
                Dictionary<string, Shape> shapesById = new Dictionary<string, Shape>();
                foreach (XElement shapeElement in pageElement.Elements(vdx + "Shapes").Elements(vdx + "Shape"))
                {
                    string id = (string)shapeElement.Attribute("ID");
                    Shape shape = new Shape();
                    shape.Name = (string)shapeElement.Attribute("Name") ?? (string)shapeElement.Attribute("NameU") ?? "Sheet." + id;
                    shapesById[id] = shape;
                    page.Shapes.Add(shape);
                }

                // FromSheet is the connector, ToSheet the shape it is glued to.
                foreach (XElement connectElement in pageElement.Elements(vdx + "Connects").Elements(vdx + "Connect"))
                {
                    Connect connect = new Connect();
                    connect.FromSheet = shapesById[(string)connectElement.Attribute("FromSheet")];
                    connect.ToSheet = shapesById[(string)connectElement.Attribute("ToSheet")];
                    connect.FromSheet.Connects.Add(connect);
                    connect.ToSheet.FromConnects.Add(connect);
                }

                DrawingApplication application = new DrawingApplication();
                application.ActivePage = page;
                Window = new DrawingWindow();
                Window.Application = application;

                if (DocumentOpened != null)
                {
                    DocumentOpened(this, new EVisOcx_DocumentOpenedEvent());
                }
            }
        }
    }
}
