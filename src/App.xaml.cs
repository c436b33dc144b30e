using System.Windows;

namespace VisioParentChild
{
    public partial class App : Application
    {
    }
}
