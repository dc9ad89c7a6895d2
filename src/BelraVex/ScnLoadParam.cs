namespace BelraVex
{
    /// <summary>
    /// A scene to load: its path ("Scene&City&city"), the data set its records are chosen by, and
    /// whether the load may skip garbage collection.
    /// </summary>
    public class ScnLoadParam
    {
        public ScnLoadParam(string scenepath)
        {
            ScenePath = scenepath;
        }

        public string ScenePath { get; private set; }

        public uint DataSet { get; set; }

        public bool SkipGC { get; set; }
    }
}
