/*
 * Hosts a Visio drawing control in the window, lets the user open a diagram file, and turns the
 * opened page into a tree of shapes joined by connectors for display. When the control reports an
 * opened document, each page shape not yet reached becomes a root, and recursion follows the
 * connectors glued to it to the shapes at their other ends. One visited list, shared across the
 * whole walk, keeps any shape or connector from appearing twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AxMicrosoft.Office.Interop.VisOcx;
using Microsoft.Office.Interop.Visio;
using Microsoft.Win32;

namespace VisioParentChild
{
    public partial class MainWindow : Window
    {
        private AxDrawingControl visioControl = new AxDrawingControl();

        public MainWindow()
        {
            InitializeComponent();
            host.Child = visioControl;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing here means only documents opened after the window has loaded rebuild the
            // tree.
            visioControl.DocumentOpened += new EVisOcx_DocumentOpenedEventHandler(visioControl_DocumentOpened);
        }

        private void visioControl_DocumentOpened(object sender, EVisOcx_DocumentOpenedEvent e)
        {
            List<Shape> processedShapes = new List<Shape>();
            List<ShapeWrapper> shapesWithConnections = new List<ShapeWrapper>();

            // Page order decides direction: if shapes A and B share a connector and B is listed
            // first, B becomes the root and A its child.
            foreach (Shape shape in visioControl.Window.Application.ActivePage.Shapes)
            {
                if (!processedShapes.Contains(shape))
                {
                    ShapeWrapper rootShape = new ShapeWrapper(shape);
                    shapesWithConnections.Add(rootShape);
                    FindChildren(rootShape, processedShapes);
                }
            }

            treeShapes.ItemsSource = shapesWithConnections;
        }

        private void FindChildren(ShapeWrapper parent, List<Shape> processedShapes)
        {
            processedShapes.Add(parent.Shape);
            foreach (Connect fromConnect in parent.Shape.FromConnects)
            {
                // The connector is processed too, so that it never becomes a root.
                Shape connector = fromConnect.FromSheet;
                processedShapes.Add(connector);
                // The connector's glue also points back at the parent, which is already visited
                // and so skipped; only the far-end shape becomes a child.
                foreach (Connect connect in connector.Connects)
                {
                    // Shapes already listed are skipped, so connectors in a ring do not loop.
                    if (!processedShapes.Contains(connect.ToSheet))
                    {
                        ShapeWrapper child = new ShapeWrapper(connect.ToSheet);
                        parent.Children.Add(child);
                        FindChildren(child, processedShapes);
                    }
                }
            }
        }

        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Visio Diagrams|*.vsd;*.vdx";

            bool? result = openDialog.ShowDialog();
            if (result == true)
            {
                // Setting the source loads the file, and the tree is then rebuilt by the
                // opened-document handler.
                visioControl.Src = openDialog.FileName;
            }
        }
    }

    /// <summary>
    /// One tree node; Children is created per instance and is only added to, never replaced.
    /// </summary>
    public class ShapeWrapper
    {
        public Shape Shape { get; set; }
        public List<ShapeWrapper> Children
        {
            get
            {
                return children;
            }
        }

        private List<ShapeWrapper> children = new List<ShapeWrapper>();

        public ShapeWrapper(Shape shape)
        {
            Shape = shape;
        }
    }
}
