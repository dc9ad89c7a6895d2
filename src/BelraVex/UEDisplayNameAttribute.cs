using System;

namespace BelraVex
{
    /// <summary>
    /// The name an editor shows for a class or member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class UEDisplayNameAttribute : Attribute
    {
        public UEDisplayNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
