/*
 * Declares a view model class holding one private method with an empty body.
 */
namespace 简易静态服务器.ViewModels
{
    public class AddMimeViewModels
    {
        void IsFile()
        {

        }
    }
}
