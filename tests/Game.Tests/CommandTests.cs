using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The protocol registry is static and shared with the tests that open sessions.
    [Collection("Network")]
    public class CommandTests
    {
        // Sends a command the way the server does (inside LineData, framed by Protocol.Encode) and reads it
        // back the way ProtocolHandler does: the id at offset 0, CreateS2CCmd, rewind, UnMarshal.
        private static UEGSCmd ThroughLineData(UEGSCmd sent)
        {
            LineData data = new LineData();
            data.command_data = sent.Marshal();
            LineData got = (LineData)Protocol.Decode(data.Encode());
            got.command_data.position(0);
            ushort id = got.command_data.unmarshal_ushort();
            UEGSCmd cmd = UEGSCmd.CreateS2CCmd(id);
            got.command_data.position(0);
            cmd.UnMarshal(got.command_data);
            return cmd;
        }

        [Fact]
        public void SelfInfoReachesItsFields()
        {
            ProtocolList.RegisterProtocols();
            UEGSS2CSelfInfo sent = (UEGSS2CSelfInfo)UEGSCmd.CreateS2CCmd(GS_SID.SELF_INFO);
            sent.cid = 4097;
            sent.level = 12;
            sent.pos = new Vector3(1.5f, 2f, -3f);
            sent.infoState = new UEGSS2CSelfInfo.InfoState();
            sent.infoState.idLeague = 77;

            UEGSS2CSelfInfo got = Assert.IsType<UEGSS2CSelfInfo>(ThroughLineData(sent));

            Assert.Equal(GS_SID.SELF_INFO, got.idCmd);
            Assert.Equal(4097, got.cid);
            Assert.Equal(12, got.level);
            Assert.Equal(new Vector3(1.5f, 2f, -3f), got.pos);
            Assert.Equal(77, got.infoState.idLeague);
        }

        [Fact]
        public void NestedListsKeepTheirOrder()
        {
            ProtocolList.RegisterProtocols();
            UEGSS2CWingInfo sent = (UEGSS2CWingInfo)UEGSCmd.CreateS2CCmd((ushort)GSCMD_WING_DEF.GS_WING_INFO);
            UEGSS2CWingInfo.InfoInfo wing = new UEGSS2CWingInfo.InfoInfo();
            wing.tid = 3;
            wing.sub_level = new int[] { 4, 5 };
            wing.quenchingInfos = new UEGSS2CWingInfo.QuenchInfo[] { new UEGSS2CWingInfo.QuenchInfo(), new UEGSS2CWingInfo.QuenchInfo() };
            wing.quenchingInfos[1].value = 9;
            sent.Info = new UEGSS2CWingInfo.InfoInfo[] { new UEGSS2CWingInfo.InfoInfo(), wing };

            UEGSS2CWingInfo got = (UEGSS2CWingInfo)ThroughLineData(sent);

            Assert.Equal(2, got.Info.Length);
            Assert.Empty(got.Info[0].sub_level);
            Assert.Equal(3, got.Info[1].tid);
            Assert.Equal(new int[] { 4, 5 }, got.Info[1].sub_level);
            Assert.Equal(9, got.Info[1].quenchingInfos[1].value);
        }

        [Fact]
        public void RegisteredIdsReachTheirHandlerAndUnknownIdsDoNot()
        {
            UEGSCmdHandler handler = new UEGSCmdHandler();
            // A handler that reads no payload still gets a command carrying its id.
            UEGSCmd broadcast = UEGSCmd.CreateS2CCmd((ushort)GS2C_PROTOCOL.GS2C_PLAYER_BROADCAST);
            Assert.Equal((ushort)GS2C_PROTOCOL.GS2C_PLAYER_BROADCAST, broadcast.idCmd);
            Assert.Equal(0, handler.ProcessCmd(broadcast));

            Assert.Null(UEGSCmd.CreateS2CCmd(65000));
            Assert.Equal(1, handler.ProcessCmd(new UEGSCmd(65000)));
        }

        [Fact]
        public void ClientCommandCarriesItsRequest()
        {
            List<UEC2SCmd.SortIvtrInfo> moves = new List<UEC2SCmd.SortIvtrInfo>();
            UEC2SCmd.SortIvtrInfo move = new UEC2SCmd.SortIvtrInfo();
            move.src_index = 4;
            move.dst_index = 1;
            moves.Add(move);
            UEGSC2SSortInventory sent = new UEGSC2SSortInventory();
            sent.pack = IVTR_TYPE.IVTR_EQUIP_PACK;
            sent.moves = moves;

            OctetsStreamLE os = sent.Marshal();
            os.position(0);
            UEGSC2SSortInventory got = new UEGSC2SSortInventory();
            got.UnMarshal(os);

            Assert.Equal(UEGSC2SSortInventory.CMD_ID, got.idCmd);
            Assert.Equal(IVTR_TYPE.IVTR_EQUIP_PACK, got.pack);
            Assert.Equal(4, got.moves[0].src_index);
            Assert.Equal(1, got.moves[0].dst_index);
            Assert.True(os.eos());
        }
    }
}
