using System.Windows;

namespace 简易静态服务器
{
    public partial class App : Application
    {
    }
}
