using System;

namespace BelraVex
{
    /// <summary>
    /// How an editor edits the member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class UEEditorFieldAttribute : Attribute
    {
        public UEEditorFieldAttribute(UEEditorFieldTypes type)
        {
            FieldType = type;
        }

        public UEEditorFieldTypes FieldType { get; private set; }
    }
}
