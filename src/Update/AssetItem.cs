namespace Update
{
    /// <summary>
    /// A file of the update, by its path under the update server's root.
    /// </summary>
    public class AssetItem
    {
        public string AssetPath = string.Empty;
    }
}
