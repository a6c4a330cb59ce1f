using System.Windows;
using C2S_DataModel; 


namespace Torrimex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
