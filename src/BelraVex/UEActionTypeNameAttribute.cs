using System;

namespace BelraVex
{
    /// <summary>
    /// The action type an action component class is made for.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class UEActionTypeNameAttribute : Attribute
    {
        public UEActionTypeNameAttribute(UEActionType type)
        {
            ActionType = type;
        }

        public UEActionType ActionType { get; private set; }
    }
}
