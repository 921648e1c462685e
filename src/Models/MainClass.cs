/*
 * Wraps a single string so that a collection of them can be bound in a view.
 */
namespace 简易静态服务器.Models
{
    public class MainClass
    {
        public string StocketSting { get; set; }
    }
}
