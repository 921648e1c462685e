/*
 * Code-behind for a WPF window that only loads its XAML-defined components.
 */
using System.Windows;
namespace 简易静态服务器
{
    public partial class AddMimeType : Window
    {
        public AddMimeType()
        {
            InitializeComponent();
        }
    }
}
