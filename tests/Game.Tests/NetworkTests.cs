/*
 * Checks the network layer from the bottom up: protocol encoding and OctetsStream's transactional
 * short read, the compact length widths, and the ARCFOUR and decompressing codecs fed in pieces.
 * It then runs real client sessions against a loopback TcpListener acting as the server. The
 * socket tests pair Protocol.Client with PollIO.Init and wait on TestManager's events, which the
 * network thread fills. They close PollIO and the listener in finally whatever the outcome. The
 * last two tests drive the player's session through Play, and a download manager against a local
 * HttpListener.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Update;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using Xunit;

namespace Game.Tests
{
    // PollIO and ThreadPool are static: tests that open sessions share this collection so they do not run at once.
    [Collection("Network")]
    public class NetworkTests
    {
        /// <summary>
        /// Copies only the first size() bytes of the backing array, so assertions compare the
        /// content and not any capacity past it.
        /// </summary>
        private static byte[] Bytes(Octets o)
        {
            byte[] b = new byte[o.size()];
            Array.Copy(o.array(), b, b.Length);
            return b;
        }

        /// <summary>
        /// Fills fields of several kinds so that a byte-order or sign slip in any marshaller shows
        /// up as a changed value: a negative int, a uint with its top bit set, a 64-bit id whose
        /// bytes all differ, a UTF-16 name, a negative float, a nested weapon and one list entry.
        /// </summary>
        private static RoleList_Re MakeRoleList()
        {
            RoleList_Re p = new RoleList_Re();
            p.result = -3;
            p.handle = 7;
            p.accountid = new Octets("account-42");
            p.uclient_sid = 0xfffffff0;
            p.roleinfo.id = 0x0102030405060708L;
            p.roleinfo.name = new Octets(System.Text.Encoding.Unicode.GetBytes("Hero"));
            p.roleinfo.posy = -1.5f;
            p.roleinfo.weapon.guid = -9;
            RoleForbid forbid = new RoleForbid();
            forbid.type = 2;
            forbid.time = 3600;
            forbid.reason = new Octets("spam");
            p.roleinfo.forbid.Add(forbid);
            p.createroleend = 5;
            return p;
        }

        [Fact]
        public void ProtocolRoundTripsAndShortReadRollsBack()
        {
            // Registration lets Protocol.Decode map the frame's type to RoleList_Re; each test
            // that decodes registers first, because xUnit does not fix the order of tests.
            ProtocolList.RegisterProtocols();
            Octets frame = MakeRoleList().Encode();

            // Decode builds a new object from the whole frame; the asserts then check every field
            // that MakeRoleList set.
            RoleList_Re got = Assert.IsType<RoleList_Re>(Protocol.Decode(frame));
            Assert.Equal(-3, got.result);
            Assert.Equal(7, got.handle);
            Assert.Equal("account-42", got.accountid.ToString());
            Assert.Equal(0xfffffff0, got.uclient_sid);
            Assert.Equal(0x0102030405060708L, got.roleinfo.id);
            Assert.Equal("Hero", got.roleinfo.name.getString("UNICODE"));
            Assert.Equal(-1.5f, got.roleinfo.posy);
            Assert.Equal(-9, got.roleinfo.weapon.guid);
            RoleForbid forbid = Assert.Single(got.roleinfo.forbid);
            Assert.Equal(3600, forbid.time);
            Assert.Equal("spam", forbid.reason.ToString());
            Assert.Equal(5, got.createroleend);

            // A body cut short throws and leaves the cursor where the transaction began.
            OctetsStream body = new OctetsStream().marshal(MakeRoleList());
            // Unlike the encoded frame above, this stream is exactly what unmarshal reads
            // directly.
            byte[] all = Bytes(body);
            OctetsStream partial = new OctetsStream();
            partial.insert(0, all, 0, all.Length - 3);
            // Begin marks the read position so that Rollback can return to it after the failed
            // unmarshal.
            partial.Begin();
            Assert.Throws<MarshalException>(() => new RoleList_Re().unmarshal(partial));
            // Without the rollback, the second unmarshal would start where the failed one stopped,
            // in the middle of the body.
            partial.Rollback();
            // Appends the 3 missing bytes at the end, leaving the rolled-back cursor at the start
            // of the body.
            partial.insert(partial.size(), all, all.Length - 3, 3);
            RoleList_Re again = new RoleList_Re();
            again.unmarshal(partial);
            Assert.Equal(5, again.createroleend);
            // eos shows that the second read consumed all the bytes, with none left over.
            Assert.True(partial.eos());
        }

        [Fact]
        public void CompactLengthsSwitchWidthAtTheirLimits()
        {
            // Pairs each limit with the value just past it. The asserted widths give 1 byte below
            // 0x80, 2 below 0x4000, 4 below 0x20000000, and 5 from there up to uint.MaxValue;
            // there is no 3-byte width.
            uint[] values = { 0x7f, 0x80, 0x3fff, 0x4000, 0x1fffffff, 0x20000000, uint.MaxValue };
            int[] widths = { 1, 2, 2, 4, 4, 5, 5 };
            for (int i = 0; i < values.Length; i++)
            {
                OctetsStream os = new OctetsStream().compact_uint32(values[i]);
                Assert.Equal(widths[i], os.size());
                // uncompact reads from the same stream, so each value must also decode back
                // unchanged.
                Assert.Equal(values[i], os.uncompact_uint32());
            }
        }

        [Fact]
        public void ArcFourCodecsWithOneKeyEncipherAndDecipher()
        {
            // Checks one codec against fixed expected bytes; Update enciphers the Octets in place,
            // so plain holds the cipher afterwards.
            Octets plain = new Octets("Plaintext");
            Security enc = Security.Create("ARCFOURSECURITY");
            enc.SetParameter(new Octets("Key"));
            enc.Update(plain);
            Assert.Equal(Convert.FromHexString("BBF316E8D940AF0AD3"), Bytes(plain));

            // Two codecs given the same key must produce the same key stream, one to encipher and
            // the other to decipher.
            Octets key = new Octets(new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 1, 2, 3, 4, 5, 6 });
            Security osec = Security.Create("ARCFOURSECURITY");
            Security isec = Security.Create("ARCFOURSECURITY");
            osec.SetParameter(key);
            isec.SetParameter(key);
            byte[] frame = Bytes(MakeRoleList().Encode());
            Octets wire = new Octets(frame);
            osec.Update(wire);
            // Rules out a codec that leaves the data unchanged, which would pass the round trip
            // trivially.
            Assert.NotEqual(frame, Bytes(wire));

            // The key stream runs on across calls, so the frame may arrive in pieces.
            byte[] cipher = Bytes(wire);
            // Splits the cipher into a 10-byte head and the rest. Deciphering them in two calls
            // must equal deciphering at once, once insert joins them back.
            Octets head = new Octets(cipher[..10]);
            Octets tail = new Octets(cipher[10..]);
            isec.Update(head);
            isec.Update(tail);
            Assert.Equal(frame, Bytes(head.insert(head.size(), tail)));
        }

        [Fact]
        public void DecompressingCodecInflatesWhatArrivesInPieces()
        {
            // Builds the sender side by hand: deflate first, then ARCFOUR with the same key that
            // the decompressing codec gets.
            Octets key = new Octets("in-key");
            byte[] frame = Bytes(MakeRoleList().Encode());
            System.IO.MemoryStream packed = new System.IO.MemoryStream();
            // leaveOpen is true so that packed can still be read after deflating. The stream is
            // flushed but never closed, so the codec must inflate data that has no final block.
            DeflateStream deflate = new DeflateStream(packed, CompressionLevel.Optimal, true);
            deflate.Write(frame, 0, frame.Length);
            deflate.Flush();
            Octets wire = new Octets(packed.ToArray());
            Security rc4 = Security.Create("ARCFOURSECURITY");
            rc4.SetParameter(key);
            rc4.Update(wire);

            Security isec = Security.Create("DECOMPRESSARCFOURSECURITY");
            isec.SetParameter(key);
            byte[] cipher = Bytes(wire);
            Octets output = new Octets();
            // Feeds the cipher in 5-byte pieces, with the last one cut by Math.Min; a 23-byte
            // cipher, for example, gives four pieces of 5 and one of 3. Each Update replaces its
            // piece in place with the deciphered, inflated output, and the outputs are appended in
            // order.
            for (int i = 0; i < cipher.Length; i += 5)
            {
                Octets piece = new Octets(cipher[i..Math.Min(i + 5, cipher.Length)]);
                isec.Update(piece);
                output.insert(output.size(), piece);
            }
            Assert.Equal(frame, Bytes(output));
        }

        /// <summary>
        /// Manager for the socket tests. Its overrides run on the network thread, so it passes what
        /// they see to the test thread through the blocking collection and the two events. It also
        /// keeps the session that Send needs.
        /// </summary>
        private class TestManager : Manager
        {
            public readonly BlockingCollection<Protocol> Received = new BlockingCollection<Protocol>();
            public readonly ManualResetEventSlim Added = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Deleted = new ManualResetEventSlim();
            /// <summary>
            /// Set by OnAddSession; the test reads it only after Added is signalled.
            /// </summary>
            public Session Session;

            protected override void OnAddSession(Session session)
            {
                Session = session;
                Added.Set();
            }

            protected override void OnDelSession(Session session)
            {
                Deleted.Set();
            }

            public override string Identification()
            {
                return "NetworkTests";
            }

            public override void OnRecvProtocol(Session session, Protocol protocol)
            {
                Received.Add(protocol);
            }
        }

        [Fact]
        public void ClientSessionTradesFramesWithALocalSocket()
        {
            ProtocolList.RegisterProtocols();
            // Port 0 lets the system pick a free port, which is then read from LocalEndpoint and
            // given to the manager.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TestManager manager = new TestManager();
            manager.HostName = "127.0.0.1";
            manager.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                // Client must return non-null; the test then starts PollIO and blocks in
                // AcceptSocket until the client's connection arrives.
                Assert.NotNull(Protocol.Client(manager));
                PollIO.Init();
                using Socket server = listener.AcceptSocket();
                // Bounds every Receive below at 5 seconds, so a reply that never comes fails the
                // test with a SocketException instead of hanging it.
                server.ReceiveTimeout = 5000;
                // Waiting on Added guarantees manager.Session is set before Send uses it.
                Assert.True(manager.Added.Wait(5000));

                Challenge challenge = new Challenge();
                challenge.nonce = new Octets(new byte[] { 1, 2, 3, 250 });
                challenge.server_time = 1700000000;
                challenge.timezone_bias = -480;
                challenge.version = 220;
                // long.MinValue + 3 sets the sign bit and the two low bits, so the check covers
                // all 64 bits.
                challenge.func_mask = long.MinValue + 3;
                // The frame goes out exactly as Encode produced it, with no cipher applied on the
                // server side.
                server.Send(Bytes(challenge.Encode()));
                // TryTake waits up to 5 seconds for OnRecvProtocol to hand over the decoded
                // protocol.
                Assert.True(manager.Received.TryTake(out Protocol received, 5000));
                Challenge got = Assert.IsType<Challenge>(received);
                Assert.Equal(new byte[] { 1, 2, 3, 250 }, Bytes(got.nonce));
                Assert.Equal(1700000000, got.server_time);
                Assert.Equal(-480, got.timezone_bias);
                Assert.Equal(220, got.version);
                Assert.Equal(long.MinValue + 3, got.func_mask);

                Response response = new Response();
                response.accountname = new Octets("tester");
                response.response = new Octets(new byte[16]);
                response.mac = new Octets("DEVICE IDENTIFY");
                Assert.True(manager.Send(manager.Session, response));
                Octets inbox = new Octets();
                byte[] buf = new byte[4096];
                Protocol sent = null;
                // TCP may split the frame over several reads, so the loop gathers bytes in inbox
                // until Decode yields a protocol; it relies on Decode returning null while the
                // frame is incomplete. The n > 0 check fails the test if the connection closes
                // first.
                while (sent == null)
                {
                    int n = server.Receive(buf);
                    Assert.True(n > 0);
                    inbox.insert(inbox.size(), buf, 0, n);
                    sent = Protocol.Decode(inbox);
                }
                Response back = Assert.IsType<Response>(sent);
                Assert.Equal("tester", back.accountname.ToString());
                Assert.Equal(16, back.response.size());
                Assert.Equal("DEVICE IDENTIFY", back.mac.ToString());

                // A type that the login state does not accept closes the session.
                server.Send(Bytes(MakeRoleList().Encode()));
                // Deleted is signalled from OnDelSession once the session is dropped over the
                // RoleList_Re.
                Assert.True(manager.Deleted.Wait(5000));
                // A zero-byte Receive means the client closed its end of the connection.
                Assert.Equal(0, server.Receive(buf));
            }
            finally
            {
                // PollIO is static, so it is closed whether or not the asserts pass, before
                // another test in the collection starts it again.
                PollIO.CloseIO();
                listener.Stop();
            }
        }

        [Fact]
        public void FrameAboveItsTypesSizeLimitClosesTheSession()
        {
            ProtocolList.RegisterProtocols();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TestManager manager = new TestManager();
            manager.HostName = "127.0.0.1";
            manager.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.NotNull(Protocol.Client(manager));
                PollIO.Init();
                using Socket server = listener.AcceptSocket();
                Assert.True(manager.Added.Wait(5000));

                // A challenge may be at most 4096 bytes.
                Challenge challenge = new Challenge();
                // A 5000-byte nonce pushes the frame past the limit stated above; the other fields
                // keep their defaults.
                challenge.nonce = new Octets(new byte[5000]);
                server.Send(Bytes(challenge.Encode()));
                Assert.True(manager.Deleted.Wait(5000));
                // Nothing reaches OnRecvProtocol, so the oversized frame is refused before
                // dispatch.
                Assert.Empty(manager.Received);
            }
            finally
            {
                PollIO.CloseIO();
                listener.Stop();
            }
        }

        [Fact]
        public void SessionDroppedWhileDelayedProtocolsRunLeavesTheirQueueWhole()
        {
            Play.InWorld((loop, server, role) =>
            {
                UESession session = UEGlobal.GetSession();
                // Reads the session's private handler by reflection so the test can register its
                // own handler for GetFriends.
                ProtocolHandler handler = (ProtocolHandler)typeof(UESession).GetField("mPrtclHander", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);
                bool delay = true;
                int ran = 0;
                // The drop thread delivers EVENT_DELSESSION as the network thread would, with a
                // null session argument; it is only started from inside the handler.
                Thread drop = new Thread(() => session.NetworkCallback(null, LanraRelDef.EVENT_DELSESSION));
                // While delay is true the handler returns PROCESS_DELAY, so the first
                // ProcessProtocols keeps both GetFriends queued; the second call handles them.
                handler.RegisterHandler(GetFriends.PROTOCOL_TYPE, new HandlerStub(p =>
                {
                    if (delay)
                        return ProtocolHandler.PROCESS_DELAY;
                    // The link drops on the network thread while the first delayed one is handled.
                    if (ran++ == 0)
                    {
                        // The join is bounded at one second, so the handler returns even if the
                        // drop has not finished by then.
                        drop.Start();
                        drop.Join(1000);
                    }
                    return 0;
                }));
                session.AddNewProtocol(new GetFriends());
                session.AddNewProtocol(new GetFriends());
                session.ProcessProtocols();
                delay = false;
                session.ProcessProtocols();
                // Waits for the drop to end before the world is left.
                drop.Join();
                // ran reaches 2 only if the second queued GetFriends was still handled after the
                // drop that began during the first.
                Assert.Equal(2, ran);
            });
        }

        [Fact]
        public void NewDownloadStopsTheOldOneSleepingBetweenTries()
        {
            // Binds port 0 to learn a free port, then stops so that HttpListener can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            ManualResetEventSlim missed = new ManualResetEventSlim();
            // The first file asked for is missing, the next one is there.
            http.BeginGetContext(r =>
            {
                // The first request gets a 404, and only after that is one more request accepted,
                // answered with the bytes 1, 2, 3. No third request is served, so a retry by the
                // old download would take the answer meant for the new one.
                HttpListenerResponse response = http.EndGetContext(r).Response;
                response.StatusCode = 404;
                response.Close();
                missed.Set();
                http.BeginGetContext(r2 => http.EndGetContext(r2).Response.Close(new byte[] { 1, 2, 3 }, false), null);
            }, null);
            // The trailing slash lets file paths be built by plain concatenation.
            string dir = System.IO.Directory.CreateTempSubdirectory().FullName + "/";
            try
            {
                UEHttpDownLoadMan man = new UEHttpDownLoadMan(dir);
                // MaxTry 2 allows the old download a second try after its miss.
                man.DownLoadAsynchronous(new UEDownLoadParam { URL = url + "old", FilePathName = dir + "old", MaxTry = 2 });
                Assert.True(missed.Wait(5000));
                // Gives the old worker time to reach its wait between tries before the new
                // download starts.
                Thread.Sleep(300);
                UEDownLoadParam param = new UEDownLoadParam { URL = url + "new", FilePathName = dir + "new" };
                DOWN_LOAD_STATE state = DOWN_LOAD_STATE.IDLE;
                // The callback records LoadState whenever the manager reports; state stays IDLE if
                // it never does.
                param.CallBack = () => state = param.LoadState;
                man.DownLoadAsynchronous(param);
                // Else the old worker wakes a second after its miss and marks the new download failed.
                Thread.Sleep(1500);
                // The assert right after Tick expects the callback to have run by then.
                man.Tick();
                Assert.Equal(DOWN_LOAD_STATE.SUCCED, state);
                Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(dir + "new"));
            }
            finally
            {
                // Stops the listener and deletes the temporary directory with its files, whatever
                // the asserts did.
                http.Stop();
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
