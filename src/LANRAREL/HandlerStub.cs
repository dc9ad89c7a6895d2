namespace LANRAREL
{
    public class HandlerStub
    {
        /// <summary>
        /// Pairs a protocol handler with the logic state it belongs to.
        /// </summary>
        public HandlerStub(PrtclHandler h, int state)
        {
            Handler = h;
            LogicState = state;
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
