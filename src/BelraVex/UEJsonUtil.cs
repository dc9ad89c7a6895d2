using System.Text.Json;

namespace BelraVex
{
    /// <summary>
    /// The JSON settings of the engine layer, made once before its modules start.
    /// </summary>
    public class UEJsonUtil
    {
        private static JsonSerializerOptions mOptions;

        public static void InitJson()
        {
            if (mOptions != null)
            {
                return;
            }
            // Engine value types such as Vector3 keep their data in public fields.
            mOptions = new JsonSerializerOptions();
            mOptions.IncludeFields = true;
        }
    }
}
