/*
 * Nests an enum of target judge results, -1 to 1, and an empty class.
 */
namespace UEngine
{
    public class UEObjectDef
    {
        public enum TARGET_JUDGE
        {
            JUDGE_INVALID = -1,
            JUDGE_OK = 0,
            JUDGE_NOTOK,
        }

        public class OBJECT_DIYPARAM
        {
        }
    }
}
