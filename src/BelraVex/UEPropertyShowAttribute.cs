using System;

namespace BelraVex
{
    /// <summary>
    /// How an editor shows the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class UEPropertyShowAttribute : Attribute
    {
        public UEPropertyShowAttribute(UEPropertyShowType type)
        {
            ShowType = type;
        }

        public UEPropertyShowType ShowType { get; private set; }
    }
}
