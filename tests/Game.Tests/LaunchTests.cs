using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LaunchShowsTheMainMenuWithStartAndPlaysTheMusic()
        {
            using (Play play = new Play())
            {
                Assert.True(Play.Shown("Anchor_Main"));
                Assert.True(GameManager.StartButton.activeSelf);
                Assert.False(GameManager.ResumeButton.activeSelf);
                AudioSource music = GameManager.audioManager.m_AudioBackground;
                Assert.True(music.isPlaying);
                Assert.Equal("main_bgm", music.clip.name);
                Assert.Equal("城际行商 — 低买高卖，走遍四方", Play.Label("Label_ad_banner"));
            }
        }
    }
}
