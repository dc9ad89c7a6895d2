/*
 * Keeps a static registry of prototype commands keyed by integer type, and builds new commands by
 * cloning the registered prototype. Encoding writes the type as a compact uint32, then the
 * command's own marshalled body as one nested stream. Decode reads those two parts inside a
 * Begin/Commit pair, clones the prototype for the type and unmarshals the body into it. Register
 * must run for a type before Create or Decode can produce it. Unknown types and marshal failures
 * are logged and yield null.
 */
using System.Collections.Generic;
using LANRAREL.Common;

namespace LANRAREL
{
    /*! \brief 网络命令基类
     *
     *  实现了网络命令序列化与反序列化接口, 具体实现与协议无关, 一般要继承该类实现特定协议命令, 方便于数据的收发
     */
    public abstract class Command : LANRAREL.Common.Marshal
    {
        //! 网络命令类型
        public int type;

        //! 网络命令深拷贝, 用于生成特定的命令对象
        public abstract object Clone();
        //! 网络命令序列化
        public abstract LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os);
        //! 网络命令反序列化
        public abstract LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os);

        //! 构造
        public Command(int t)
        {
            type = t;
        }

        //! 注册网络命令
		public static void Register(int t, Command p)
		{
		    // Dictionary.Add throws on a duplicate key, so registering the same type twice fails
		    // instead of replacing the prototype.
		    map.Add(t, p);
		}

        //! 获取特定类型的网络命令
        public static Command GetStub(int type)
        {
            Command cmd;
            // Returns the shared prototype itself, so callers that need their own instance go
            // through Create.
            if (map.TryGetValue(type, out cmd))
                return cmd;
            return null;
        }

        //! 以指定类型构造网络命令
        public static Command Create(int type)
        {
            Command cmd = GetStub(type);
            // An unregistered type gives null rather than throwing.
            return (cmd != null) ? (Command)cmd.Clone() : null;
        }

        //! 获取网络命令类型
        public virtual int getCommandType()
        {
            return type;
        }

        //! 编码网络命令到指定数据中
        internal void Encode(OctetsStream os)
        {
            // The body goes into a fresh stream before it is appended, so a reader can take it as
            // one unit before it knows the concrete class.
            os.compact_uint32((uint)type).marshal(new OctetsStream().marshal(this));
        }

        //! 序列化网络命令
        /*! \return 序列化后的数据
         */
        public Octets Encode()
        {
            OctetsStream os = new OctetsStream();
            this.Encode(os);
            return os;
        }

        //! 反序列化网络命令
        /*! \param content 待以反序列化的数据
         *  \return 反序列后的网络命令
         */
        public static Command Decode(Octets content)
        {
            Command cmd = null;
            int type = 0;

            OctetsStream os = new OctetsStream(content);
            OctetsStream tmp = new OctetsStream();

            try
            {
                // Begin marks the read position that Rollback returns to if either header part is
                // malformed.
                os.Begin();
                type = (int)os.uncompact_uint32();
                os.unmarshal(tmp);
                os.Commit();

                // A body unmarshal failure here is also caught below, because it throws inside the
                // same try.
                if ((cmd = Create(type)) != null)
                    cmd.unmarshal(tmp);
                else
                    BelraVex.UELogMan.LogError(string.Format("Command type {0} not found", type), BelraVex.LoggerFile.LF_DEFAULT);
            }
            catch (MarshalException)
            {
                os.Rollback();
                BelraVex.UELogMan.LogError(string.Format("Command decode error, type {0}", type), BelraVex.LoggerFile.LF_DEFAULT);
                // Reset so that a partly filled command is never returned.
                cmd = null;
            }

            return cmd;
        }

        //! 网络命令注册表
		private static readonly Dictionary<int, Command> map = new Dictionary<int, Command>();
    }
}
