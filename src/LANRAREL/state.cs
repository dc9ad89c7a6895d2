/*
 * Integer constants for protocol logic states and for handler result codes, each set held in its
 * own class.
 */
namespace LANRAREL
{
    class PrtclState
    {
        public const int NONE = 0;
        public const int LOGIN = 1;
        public const int GAME = 2;
    }

    class PrtclRet
    {
        public const int DONE = 0;
        public const int IGNORED = 1;
        public const int POSTPONED = 2;
        public const int RPCDONE = 3;
    }
}
