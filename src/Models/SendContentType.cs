/*
 * Maps a SendType value to its status text: "200 OK" or "404", and an empty string for any other
 * value.
 */
using System;

namespace 简易静态服务器.Models
{
    public class SendContentType
    {
        public static string GetSendString(SendType type)
        {
            String res = String.Empty;
            switch (type)
            {
                case SendType.Send200OK:
                    res = "200 OK";
                    break;
                case SendType.Send404NotFound:
                    res = "404";
                    break;
               
            }
            return res;
        }
    }
}
