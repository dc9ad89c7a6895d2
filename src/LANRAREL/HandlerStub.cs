/*
 * Pairs a protocol handler with the logic state it belongs to and an execute mode; constructors
 * that take no state assign PrtclState.GAME.
 */
namespace LANRAREL
{
    public class HandlerStub
    {
        public HandlerStub(PrtclHandler h, int state)
        {
            Handler = h;
            LogicState = state;
        }

        /// <summary>
        /// A handler without a state belongs to the game.
        /// </summary>
        public HandlerStub(PrtclHandler h) : this(h, PrtclState.GAME)
        {
        }

        /// <summary>
        /// Chains to the GAME constructor and then sets the mode; the other two constructors leave
        /// ExecuteMode at its default value.
        /// </summary>
        public HandlerStub(PrtclHandler h, HandlerExecuteMode mode) : this(h, PrtclState.GAME)
        {
            ExecuteMode = mode;
        }

        public HandlerExecuteMode ExecuteMode
        {
            get;
            set;
        }
        public PrtclHandler Handler
        {
            get;
            set;
        }
        public int LogicState
        {
            get;
            set;
        }

    }
}
