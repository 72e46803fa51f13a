/*
 * Exercises the menus and the plug-ins: title and about screens, ranking, sharing through
 * ShareSDK, sound, Google Mobile Ads with its click defence, and the store callback. Plug-in
 * results are injected with commands such as "share cancel", "share success" and "adclick", and
 * shown through the message board and labels.
 */
using System.Linq;
using cn.sharesdk.unity3d;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menus and the plug-ins.</summary>
    public class MenuTests
    {
        [Fact]
        public void TitleEffectShowsTheGamesTitle()
        {
            using (Play play = new Play())
            {
                play.Do("attach GameMainTitle EffectGameMainTitle");
                Assert.Equal("城际行商", Play.Label("GameMainTitle"));
                Assert.Equal(64, Play.Find("GameMainTitle").GetComponent<UILabel>().fontSize);
            }
        }

        /// <summary>
        /// Finishing with 1000 cash against the 5000 debt earns -4000. The upload fails, and
        /// leaving the ranking prompts a share. The second game, finished with 20000, ranks above
        /// the first.
        /// </summary>
        [Fact]
        public void RankingScreenListsLocalGamesOpensTheForumAndGoesBackWithTheSharePrompt()
        {
            using (Play play = new Play())
            {
                Play.Set("PLAYER_CASH", 1000);
                play.FinishGame("甲");
                Assert.Equal("成绩上传失败，网络恢复后将自动上传。", Play.MessageBoard);
                string output = play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click Button_Ranking_Back RankingCanelAction");
                Assert.Equal("把你的成绩分享给朋友吧！", Play.MessageBoard);
                Assert.Contains("甲赚到了-4000元，健康100，成为穷光蛋！", output);
                // Cancelling the share brings a further message, so two cancel clicks are needed
                // before the next game can be finished.
                play.Do("share cancel", "click Button_Message_Board_Cancel MessageBoardAction", "click Button_Message_Board_Cancel MessageBoardAction");
                Play.Set("PLAYER_CASH", 20000);
                play.FinishGame("乙");
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click Button_Ranking_Back RankingCanelAction", "share cancel",
                    "click Button_Message_Board_Cancel MessageBoardAction", "click Button_Message_Board_Cancel MessageBoardAction", "click RankingButton RankMenuAction");
                Assert.Equal(GameManager.GAME_MAINSTATE.RANKING, GameManager.gameMainState);
                play.Do("show Ranking_Local Ranking_Local_ContentEnable");
                string[] rows = Play.Find("Ranking_Local_UIGrid").transform.Cast<Transform>()
                    .Select(item => Util.Find(item.gameObject, "Label_Ranking_Name").GetComponent<UILabel>().text + " " + Util.Find(item.gameObject, "Label_Ranking_Reputation_Value").GetComponent<UILabel>().text).ToArray();
                Assert.Equal(new[] { "[00FF00]乙[-] 商人", "[00FF00]甲[-] 穷光蛋" }, rows);
                Assert.Contains("OpenURL: http://127.0.0.1:8088/forum", play.Do("click Ranking_Tab_Discuzz RankingDiscuzz"));
                play.Do("click Button_Ranking_Back RankingCanelAction");
                Assert.Equal(GameManager.GAME_MAINSTATE.MAINMENU, GameManager.gameMainState);
                Assert.Null(Play.MessageBoard);
                // With the forum switched off by this setting, the ranking screen no longer shows
                // the forum tab.
                Play.Set("CLOSE_FORUM_ANDROID", "Y");
                play.Do("click RankingButton");
                Assert.False(Play.Shown("Ranking_Tab_Discuzz"));
            }
        }

        [Fact]
        public void AboutShowsTitleVersionsStaffAndForum()
        {
            using (Play play = new Play())
            {
                play.Do("click ExitButton MainMenuAction", "attach ExitGameTitle EffectExitGameTitle");
                Assert.Equal("城际行商\n引擎版本：10\n内容版本：1", Play.Label("CompanyLabel"));
                Assert.StartsWith("制作团队\n", Play.Label("StuffList"));
                Assert.Equal("欢迎到论坛交流心得\n排行榜中可进入论坛", Play.Label("ForumLabel"));
                Assert.Equal("城际行商", Play.Label("ExitGameTitle"));
                Assert.True(Play.Shown("Anchor_Exit"));
            }
        }

        /// <summary>
        /// A successful share gives the next new game 3000 cash, a store of 120 and a deposit of
        /// 500 instead of 2000, 100 and 0. A restart after that is back to 2000 cash, so the bonus
        /// is used once.
        /// </summary>
        [Fact]
        public void ShareFromTheMenuGivesTheNextGameTheBonus()
        {
            using (Play play = new Play())
            {
                string output = play.Do("click ShareButton ShareMenuAction");
                Assert.Contains("我在玩《城际行商》，一起来低买高卖吧！http://127.0.0.1:8088/app/android", output);
                Assert.Equal("分享本游戏给朋友，新游戏开局可获得额外资金！", Play.MessageBoard);
                play.Do("share cancel", "click Button_Message_Board_Cancel MessageBoardAction");
                Assert.Equal("分享没有成功。 您取消了分享。", Play.MessageBoard);
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click ShareButton ShareMenuAction", "share success", "click Button_Message_Board_Cancel MessageBoardAction");
                Assert.Equal("分享成功！下一局新游戏将获得额外资金。", Play.MessageBoard);
                play.Do("click Button_Message_Board_Cancel MessageBoardAction");
                play.NewGame();
                Assert.Equal(new[] { 3000, 120, 500 }, new[] { Play.Player.getCash(), Play.Player.getStoreCapacity(), Play.Player.getDeposit() });
                play.Restart();
                Assert.Equal(2000, Play.Player.getCash());
            }
        }

        /// <summary>
        /// Turning sound off stops the music, shows the ban texture and persists "N". A relaunch
        /// keeps it off, and re-attaching SoundAction restores the ban texture from the saved
        /// value.
        /// </summary>
        [Fact]
        public void SoundTurnsOffAndOnAndIsKeptAcrossARestart()
        {
            using (Play play = new Play())
            {
                AudioSource music = GameManager.audioManager.m_AudioBackground;
                play.Do("click SoundButton SoundAction");
                Assert.False(music.isPlaying);
                Assert.True(Play.Find("SoundBanBackground").GetComponent<UITexture>().enabled);
                Assert.Equal("N", PersistenceManager.getParam("TURN_ON_OFF_AUDIO", null));
                play.Launch();
                Assert.False(GameManager.audioManager.m_AudioBackground.isPlaying);
                play.Do("attach SoundButton SoundAction");
                Assert.True(Play.Find("SoundBanBackground").GetComponent<UITexture>().enabled);
                play.Do("click SoundButton");
                Assert.True(GameManager.audioManager.m_AudioBackground.isPlaying);
                Assert.False(Play.Find("SoundBanBackground").GetComponent<UITexture>().enabled);
                Assert.Equal("Y", PersistenceManager.getParam("TURN_ON_OFF_AUDIO", null));
            }
        }

        [Fact]
        public void AdsLoadAndTooManyTapsTurnThemOffForLaterLaunches()
        {
            using (Play play = new Play())
            {
                Assert.NotNull(BannerView.Current);
                Assert.False(Play.Shown("Anchor_ad_banner"));
                // The share button is moved by the banner: -0.08 - 100 / 1280 = -0.158125,
                // compared to four decimal places.
                Assert.Equal(-0.08f - 100f / 1280, Play.Find("ShareButton").GetComponent<UIAnchor>().relativeOffset.y, 4);
                Assert.True(Admob.showInterstitialNow());
                // The first of four ad clicks shows no warning, the next two warn, and the fourth
                // closes the ads: the banner is gone and Admob.m_turnOn is false.
                string[] expected = { null, "请不要频繁点击广告。", "再次提醒：频繁点击广告将关闭广告。", "点击广告过于频繁，广告已关闭，请退出游戏。" };
                foreach (string warning in expected)
                {
                    play.Do("adclick");
                    Assert.Equal(warning, AdmobManager.goAdmobDefenseDialog.activeSelf ? Play.Label("Admob_defense_content") : null);
                }
                Assert.Null(BannerView.Current);
                Assert.False(Admob.m_turnOn);
                play.Launch();
                Assert.NotNull(BannerView.Current);
                // After the click count is reset to 0, four more clicks stop the ads, and on the
                // following launch the banner is not created and the defence dialog explains why.
                Play.Set("DEFENSE_AD_CLICK_TIMES", 0);
                for (int i = 0; i < 4; i++)
                {
                    play.Do("adclick");
                }
                play.Launch();
                Assert.Null(BannerView.Current);
                Assert.Equal("由于多次频繁点击广告，广告已停止展示。", Play.Label("Admob_defense_content"));
            }
        }

        [Fact]
        public void StoreAnswersUnpaidAndTheCallbackReportsTheFailure()
        {
            using (Play play = new Play())
            {
                // The platform is set to iPhone before IOSBackInvoke is attached. The purchase is
                // reported as a failure in the output, and checkPayed stays false.
                Application.platform = RuntimePlatform.IPhonePlayer;
                play.Do("attach Store IOSBackInvoke");
                Assert.Equal("UGameObject", Play.Find("UGameObject").name);
                GameManager.goodsManager.PurchaseGoods("1");
                Assert.Contains("购买失败: payment not completed", play.Out.ToString());
                Assert.False(GoodsManager.checkPayed());
            }
        }

        [Fact]
        public void SceneEffectsActWhenAttached()
        {
            using (Play play = new Play())
            {
                play.Do("attach Flash DelayAction m_delayDestoryTime=1.5");
                GameObject flash = Play.Find("Flash");
                // Unity's overloaded equality makes a destroyed object compare equal to null,
                // which is how the later check sees the flash removed.
                Assert.False(flash == null);
                play.Do("attach Background BackgroundMove", "attach Badge EffectTransform",
                    "attach StartButton MainMenuAction", "attach fm_btn_help GamePlayFunctionAction", "attach Slider_Volume BankAction");
                Vector3 scale = Play.Find("Badge").transform.localScale;
                // Advancing time by 1 must move the background texture offset past 0.5, destroy
                // the flash, and change the badge's scale.
                play.Do("wait 1");
                Assert.True(Play.Find("Background").GetComponent<UITexture>().material.mainTextureOffset.x > 0.5f);
                Assert.True(flash == null);
                Assert.NotEqual(scale.x, Play.Find("Badge").transform.localScale.x);
                play.Do("hover StartButton true");
                Assert.Equal(MainMenuAction.MENU_STATE_SELECT, Play.Find("StartButton").GetComponent<Animator>().GetInteger("MainMenuState"));
                // The help button's animator stays disabled until ActiveAnimator is called with
                // SHOW_HELP.
                Assert.False(Play.Find("fm_btn_help").GetComponent<Animator>().enabled);
                GamePlayFunctionAction.gpfaHelp.ActiveAnimator(GamePlayFunctionAction.ANIMATOR_SWITCH_STATE.SHOW_HELP);
                Assert.True(Play.Find("fm_btn_help").GetComponent<Animator>().enabled);
                // A slider attached to BankAction sets the global AudioListener volume directly.
                play.Do("slide Slider_Volume 0.25");
                Assert.Equal(0.25f, AudioListener.volume);
                // The debug label reports the banner and interstitial ad unit ids in use.
                Assert.Contains("bannerId=test-banner-0001", Play.Label("Debug_Label"));
                Assert.Contains("interstitialId=test-interstitial-0001", Play.Label("Debug_Label"));
            }
        }
    }
}
