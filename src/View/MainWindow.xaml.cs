/*
 * Code-behind for the main WPF window that only loads its XAML components.
 */
using System.Windows;

namespace 简易静态服务器
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
