namespace BelraVex
{
    /// <summary>
    /// Editors of action and model fields.
    /// </summary>
    public enum UEEditorFieldTypes
    {
        NameOfObject,
        UnEditable,
        ModelSkinType,
        HasChildren,
        AttachHanger,
        ActionAnimation,
    }
}
