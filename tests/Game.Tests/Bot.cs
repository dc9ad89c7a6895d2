/*
 * Drives one test client through login over a loopback TCP socket: it answers the server's
 * Challenge with an HMAC-MD5 proof, trades KeyExchange nonces to key an outgoing ARCFOUR cipher
 * and an incoming decompressing one, then selects and enters the role. Send ciphers each encoded
 * frame once mOSec exists; Wait takes matching protocols from Received and calls Read to refill
 * it, and Read deciphers each chunk, buffers it in mIn and cuts whole frames out. The outgoing key
 * is set before our KeyExchange is sent and the incoming one only after, so these calls must keep
 * their order.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace Game.Tests
{
    // The second player: a client of the stand-in that speaks the game's protocol with the
    // project's classes as the player's network layer does, logs in and enters the world.
    internal class Bot : IDisposable
    {
        private readonly Socket mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        /// <summary>
        /// Holds received bytes that do not yet form a whole frame; Read appends each deciphered
        /// chunk to its end and parses frames from it.
        /// </summary>
        private readonly OctetsStream mIn = new OctetsStream();
        /// <summary>
        /// Both stay null until the key exchange sets them, and Send and Read skip ciphering while
        /// they are null.
        /// </summary>
        private Security mOSec;
        private Security mISec;

        /// <summary>
        /// Protocols read but not yet claimed; a Wait for one type leaves the others here for later
        /// waits.
        /// </summary>
        public readonly List<Protocol> Received = new List<Protocol>();

        public Bot(int port, GSRole role)
        {
            mSocket.Connect(IPAddress.Loopback, port);
            // Each Receive in Read gives up after 100 ms with a SocketException, so Wait's loop
            // gets back to check its 5 second deadline.
            mSocket.ReceiveTimeout = 100;
            Challenge challenge = Wait<Challenge>(c => true);
            // The key is MD5 over "test" twice in a row, and the proof is HMAC-MD5 of the
            // challenge nonce under that key.
            MD5Hash md5 = new MD5Hash();
            md5.Update(new Octets("test"));
            md5.Update(new Octets("test"));
            Octets proof = Hmac(md5.Final(new Octets()), challenge.nonce);
            Response response = new Response();
            response.accountname = new Octets("test");
            response.response = proof;
            Send(response);
            KeyExchange theirs = Wait<KeyExchange>(k => true);
            mOSec = Security.Create("ARCFOURSECURITY");
            // Outgoing key: HMAC-MD5 of the server's nonce keyed by the proof; it is set before
            // Send(mine), so our KeyExchange already goes out ciphered.
            mOSec.SetParameter(Hmac(proof, theirs.nonce));
            KeyExchange mine = new KeyExchange();
            mine.nonce = new Octets();
            new LANRAREL.Common.Security.Random().Update(mine.nonce.resize(16));
            Send(mine);
            mISec = Security.Create("DECOMPRESSARCFOURSECURITY");
            // The incoming key is derived the same way from our own 16 random bytes, and it is set
            // after Send(mine) so that nothing received earlier is deciphered.
            mISec.SetParameter(Hmac(proof, mine.nonce));
            Wait<OnlineAnnounce>(o => true);
            SelectRole select = new SelectRole();
            select.roleid = role.id;
            Send(select);
            Wait<SelectRole_Re>(r => true);
            EnterWorld enter = new EnterWorld();
            enter.roleid = role.id;
            Send(enter);
            // In the world once his own info comes.
            Wait<LineData>(l => true);
        }

        private static Octets Hmac(Octets key, Octets msg)
        {
            HMAC_MD5Hash h = new HMAC_MD5Hash();
            h.SetParameter(key);
            h.Update(msg);
            return h.Final(new Octets());
        }

        public void Send(Protocol p)
        {
            Octets frame = p.Encode();
            if (mOSec != null)
            {
                mOSec.Update(frame);
            }
            mSocket.Send(frame.array(), frame.size(), SocketFlags.None);
        }

        // The first protocol of the kind received that matches, waited for a few seconds.
        public T Wait<T>(Func<T, bool> match) where T : Protocol
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                // Buffered protocols are searched first, so one that came in during an earlier
                // Read is found without reading again.
                T found = (T)Received.Find(p => p is T && match((T)p));
                if (found != null)
                {
                    // Removing it keeps a later Wait for the same type from returning it a second
                    // time.
                    Received.Remove(found);
                    return found;
                }
                Read();
            }
            return null;
        }

        private void Read()
        {
            byte[] buf = new byte[65536];
            int n;
            try
            {
                n = mSocket.Receive(buf);
            }
            catch (SocketException)
            {
                // A timed-out Receive lands here and adds nothing, which lets Wait recheck its
                // deadline.
                return;
            }
            Octets data = new Octets(buf[..n]);
            if (mISec != null)
            {
                // Each chunk passes through the incoming cipher in arrival order before buffering,
                // because a stream cipher depends on every earlier byte.
                mISec.Update(data);
            }
            mIn.insert(mIn.size(), data);
            while (true)
            {
                OctetsStream body = new OctetsStream();
                // Begin marks the frame's start: a frame cut short makes uncompact_uint32 or
                // unmarshal throw MarshalException, and Rollback returns to the mark so the
                // partial bytes wait for the next Read.
                mIn.Begin();
                int type;
                try
                {
                    type = (int)mIn.uncompact_uint32();
                    mIn.unmarshal(body);
                    mIn.Commit();
                }
                catch (MarshalException)
                {
                    mIn.Rollback();
                    return;
                }
                // A type id with no protocol gives null, and that frame is dropped.
                Protocol p = Protocol.Create(type);
                if (p != null)
                {
                    p.unmarshal(body);
                    Received.Add(p);
                }
            }
        }

        public void Dispose()
        {
            mSocket.Close();
        }
    }
}
