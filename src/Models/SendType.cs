namespace 简易静态服务器.Models
{
    /// <summary>
    /// The answers the server sends; SendContentType gives the status text for each.
    /// </summary>
    public enum SendType
    {
        Send200OK,
        Send404NotFound
    }
}
