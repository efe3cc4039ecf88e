using System.Windows;

namespace HanoiTower3D
{
    public partial class App : Application
    {
    }
}
