using System;

namespace MyKManager
{
    /// <summary>
    /// Tag of each tree node: MyK path, "DIR" or "FILE", size in bytes
    /// </summary>
    public class MyNodeAttribute
    {
        public string Path = string.Empty;
        public string Type = string.Empty;
        public long Size = 0;
    }
}
