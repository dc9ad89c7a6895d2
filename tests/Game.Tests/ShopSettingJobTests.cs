using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shops', welfare's and settings' jobs, each driven from the start through the player loop.
    [Collection("Network")]
    public class ShopSettingJobTests
    {
        [Fact]
        public void Pause_RegistersTheLocalNotifications_AndResumeTakesThemBack()
        {
            Play.InWorld((loop, server, role) =>
            {
                List<UEPlatform.UEPlatformUtil.NotifyInfo> notifies = UEPlatform.UEPlatformUtil.Get().GetLocalNotifies();
                Assert.Equal(string.Empty, loop.Execute("pause"));
                Assert.Contains(notifies, n => n.DayRepeat && n.Content.Contains("world boss"));
                Assert.Equal(string.Empty, loop.Execute("resume"));
                Assert.Empty(notifies);
            });
        }
    }
}
