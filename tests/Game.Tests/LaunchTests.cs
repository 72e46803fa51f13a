/*
 * Checks what a launch shows: the main menu, the start button, the background music and the banner
 * text, and which saved-game flag survives a launch.
 */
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

        [Fact]
        public void OnlyTheFirstLaunchOfAnEngineVersionClearsTheSavedGame()
        {
            // launch: false builds the harness without starting the game, so values can be written
            // before the first Launch.
            using (Play play = new Play(launch: false))
            {
                // A flag written straight to PlayerPrefs before the first launch does not survive
                // it, so Start is still shown. The flag written with Play.Set before the second
                // launch does survive, which hides Start and shows Resume and Restart.
                PlayerPrefs.SetString("TCFSJ_HAS_RESUME", "Y");
                play.Launch();
                Assert.True(GameManager.StartButton.activeSelf);
                Play.Set("TCFSJ_HAS_RESUME", "Y");
                play.Launch();
                Assert.False(GameManager.StartButton.activeSelf);
                Assert.True(GameManager.ResumeButton.activeSelf && GameManager.RestartButton.activeSelf);
            }
        }
    }
}
