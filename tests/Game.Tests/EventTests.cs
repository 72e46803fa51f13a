/*
 * These tests check how travel events change the player. Each test has a Play run a new game with
 * an event list given through OnlyEvents, travels, and reads dialog text and Play.Player state
 * before and after Ok. Settings go in through the static Play.Set before Launch. Each Play is
 * disposed at the end of its using block.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The events met on travel, applied at Dialog OK.</summary>
    public class EventTests
    {
        /// <summary>
        /// settings holds name, value pairs, so ("PLAYER_STORE_CAPACITY", "5") makes one Play.Set
        /// call, made after OnlyEvents and before Launch. Once this returns, the tests expect the
        /// event's dialog to be open and not yet applied.
        /// </summary>
        static Play travelTo(string[] events, params string[] settings)
        {
            Play play = new Play();
            play.OnlyEvents(events);
            for (int i = 0; i < settings.Length; i += 2)
            {
                Play.Set(settings[i], settings[i + 1]);
            }
            play.Launch();
            play.NewGame();
            play.Travel(2);
            play.Ok();
            return play;
        }

        [Fact]
        public void NormalEventChangesCashAtDialogOk()
        {
            using (Play play = travelTo(new[] { "pickpocket" }))
            {
                Assert.Equal("遇到小偷", Play.DialogTitle);
                Assert.Equal("你在车站被小偷偷走了一些现金。现金[FF0000]-400[-]", Play.DialogContent);
                Assert.Equal(2000, Play.Player.getCash());
                play.Ok();
                // The -400 is applied only at Ok: 2000 - 400 = 1600.
                Assert.Equal(1600, Play.Player.getCash());
            }
        }

        [Fact]
        public void GivenGoodsAreAddedWhenTheyFit()
        {
            using (Play play = travelTo(new[] { "gift_rice" }))
            {
                Assert.Equal("老乡送米", Play.DialogTitle);
                play.Ok();
                Assert.Equal(new[] { 1, 10, 0 }, new[] { Play.Player.ListGoods[0].Id, Play.Player.ListGoods[0].getAmount(), Play.Player.ListGoods[0].getCurrentPrice() });
            }
            // A capacity of 5 cannot hold the 10 units given, so the dialog ends with that notice
            // and nothing is stored.
            using (Play play = travelTo(new[] { "gift_rice" }, "PLAYER_STORE_CAPACITY", "5"))
            {
                Assert.EndsWith(".可惜仓库放不下", Play.DialogContent);
                play.Ok();
                Assert.Empty(Play.Player.ListGoods);
            }
        }

        [Fact]
        public void LostGoodsTakeAShareOfTheFirstGoodsOrTellOfAnEmptyStore()
        {
            using (Play play = travelTo(new[] { "lost_goods" }))
            {
                // The first meeting finds the store empty. The 10 units bought next are what the
                // second meeting, after Travel(8), cuts to 7.
                Assert.Equal("一场大雨，幸好你的仓库是空的。", Play.DialogContent);
                play.Ok();
                // Opens the buy panel, picks the cheapest goods, types 10 as the amount and
                // accepts.
                play.Do("show Content_Buy BuySell_BuyContentEnable");
                play.Do("click " + Play.CheapestItem("tcfsj_buy_goods_item") + " BuySell_Buy_Goods_Item_Action", "text Label_BuySell_Buy_Amount 10", "click Button_BuySell_Buy_Accept BuySell_Buy_Accept_Action");
                play.Ok();
                play.Travel(8);
                play.CloseDialogs();
                Assert.Equal(7, Play.Player.ListGoods[0].getAmount());
            }
        }

        [Fact]
        public void InteractionAcceptGivesAYesOutcomeAndCancelTheNoOutcome()
        {
            // The accepted outcome is random, so both are checked. From health 50 the bad one
            // gives 50 - 5 = 45 and cash 1800; the good one gives cash 1950 and
            // getExistGoodsCapacity 5.
            using (Play play = travelTo(new[] { "stranger_deal" }, "PLAYER_HEALTH", "50"))
            {
                Assert.Equal("陌生人搭讪", Play.Label("Title_Interactive_Dialog"));
                play.Do("click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                string title = Play.DialogTitle;
                play.Ok();
                if (title == "上当受骗")
                {
                    Assert.Equal(new[] { 1800, 45 }, new[] { Play.Player.getCash(), Play.Player.getHealth() });
                }
                else
                {
                    Assert.Equal("捡到便宜", title);
                    Assert.Equal(new[] { 1950, 5 }, new[] { Play.Player.getCash(), Play.Player.getExistGoodsCapacity() });
                }
                // Health is read after either outcome, so the Cancel check of +5 holds for both.
                int health = Play.Player.getHealth();
                play.Travel(8);
                play.Do("click Button_Cancel_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("谨慎行事", Play.DialogTitle);
                play.Ok();
                Assert.Equal(health + 5, Play.Player.getHealth());
            }
        }

        [Fact]
        public void AdEventRewardsAShownInterstitialElseTellsOfIt()
        {
            using (Play play = travelTo(new[] { "watch_ad" }, "ADMOB_ENABLE", "N"))
            {
                // This Ok goes on from the event dialog. The first meeting expects the ad shown
                // and 2000 + 200 = 2200; the second, after Travel(8), expects a notice with cash
                // left at 2200.
                play.Ok();
                Assert.Equal("看完广告", Play.DialogTitle);
                Assert.Equal(2200, Play.Player.getCash());
                play.Ok();
                play.Travel(8);
                play.Ok();
                Assert.Equal("广告没有打开", Play.DialogTitle);
                Assert.Equal("这次没能看到广告，错过了现金200。", Play.DialogContent);
                Assert.Equal(2200, Play.Player.getCash());
            }
        }

        [Fact]
        public void ShareEventRewardsASuccessfulShareOnly()
        {
            using (Play play = travelTo(new[] { "share_app" }))
            {
                // Ok starts the share, which then waits for an answer given by the share command.
                // Success gives 2000 + 300 = 2300; cancel leaves cash there.
                string output = play.Ok();
                Assert.Contains("Share: ", output);
                Assert.Equal("正在分享", Play.DialogTitle);
                play.Do("share success");
                Assert.Equal(2300, Play.Player.getCash());
                play.Ok();
                Assert.Equal("分享成功", Play.DialogTitle);
                play.Ok();
                play.Travel(8);
                play.Ok();
                play.Do("share cancel");
                play.Ok();
                Assert.Equal("分享没有成功", Play.DialogTitle);
                Assert.Equal("这次没有分享，错过了现金300。", Play.DialogContent);
                Assert.Equal(2300, Play.Player.getCash());
            }
        }

        [Fact]
        public void LuckyDayBringsAGoodEvent()
        {
            using (Play play = new Play())
            {
                // No event list is given here; the test expects the event met to be among these
                // three titles.
                Play.Set("LUCKY_DAYS", "1");
                Play.Set("HAPPEN_GAME_EVENT_PROBABILITY", -1);
                play.NewGame();
                play.Travel(2);
                play.Ok();
                Assert.Contains(Play.DialogTitle, new[] { "路边捡钱", "银行回馈", "老乡送米" });
            }
        }
    }
}
