using System;

namespace BelraVex
{
    /// <summary>
    /// The model part type a model component class loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class UEModelTypeNameAttribute : Attribute
    {
        public UEModelTypeNameAttribute(UEMODEL_TYPE type)
        {
            ModelType = type;
        }

        public UEMODEL_TYPE ModelType { get; private set; }
    }
}
