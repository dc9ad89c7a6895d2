using LANRAREL;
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
    }
}
