/*
 * Each test runs the game's code against a rule it must keep: goods prices, event amounts, daily
 * interest, storage tiers, player limits, local ranking, reputation titles, ad-tap counting and
 * share closing. Most tests boot a Play, which gives the game a save folder of its own and
 * captures the console, and dispose it to undo both. Because Play changes process-wide state, the
 * tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the game rests on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Returns a game already past the intro with the city prompt closed. The caller owns the
        /// Play and must dispose it.
        /// </summary>
        static Play started()
        {
            Play play = new Play();
            play.NewGame();
            return play;
        }

        [Fact]
        public void PricesStayWithinTheBaseTimesTheWaveAndTheRandomRange()
        {
            // The seed fixes the random sequence, so the 50 waves per goods repeat from run to
            // run.
            UnityEngine.Random.InitState(7);
            string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "game_goods.xml"));
            foreach (Goods goods in Goods.parseXML(xml))
            {
                // Freshly parsed goods have no current price until a wave sets one.
                Assert.Equal(0, goods.getCurrentPrice());
                for (int i = 0; i < 50; i++)
                {
                    goods.GenerateWave();
                    // The bounds are the base price times the wave factor (0.6 to 1.4) times a
                    // random factor (0.8 to 1.2). For a price of 100 that is about 48 to 168.
                    Assert.InRange(goods.getCurrentPrice(), (int)(goods.Price * 0.6f * 0.8f), (int)(goods.Price * 1.4f * 1.2f));
                    GoodsBigWave big = goods.GenerateBigWave();
                    // A big wave puts its own Multiple in place of the wave factor, still within
                    // 0.8 to 1.2 of it.
                    Assert.InRange(goods.getCurrentPrice(), (int)(goods.Price * big.Multiple * 0.8f), (int)(goods.Price * big.Multiple * 1.2f));
                    Assert.Contains(goods.Name, big.Title);
                }
            }
        }

        [Fact]
        public void EventAmountsReadEveryForm()
        {
            using (Play play = started())
            {
                // The empty string reads as 0.
                Assert.Equal(0, GameEvent.getPercentageInt(1000, ""));
                // A percentage is taken of the base: 15% of 1000 is 150.
                Assert.Equal(150, GameEvent.getPercentageInt(1000, "15%"));
                Assert.Equal(-200, GameEvent.getPercentageInt(1000, "-20%"));
                // A plain number is returned as it stands, whatever the base.
                Assert.Equal(-7, GameEvent.getPercentageInt(1000, "-7"));
                // 10% of 26 is 2.6, and the result is 3, so the fraction is not cut off.
                Assert.Equal(3, GameEvent.getPercentageInt(26, "10%"));
                // A range draws from the low end up to, but not including, the high end.
                Assert.InRange(GameEvent.getPercentageInt(1000, "100~300"), 100, 299);
                // The ends may be written high first: 10%~5% of 1000 still falls between 50 and
                // 99.
                Assert.InRange(GameEvent.getPercentageInt(1000, "10%~5%"), 50, 99);
                // With this suffix no draw is made and the left value, 100, is returned.
                Assert.Equal(100, GameEvent.getPercentageInt(1000, "10%~5%|left_min"));
                Goods tea = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, 2);
                tea.setCurrentPrice(100);
                Play.Player.addGoods(tea, 10);
                // The held goods' worth, 10 × 100 = 1000, is added to the base 500. Taking -20% of
                // 1500 gives -300.
                Assert.Equal(-300, GameEvent.getPercentageInt(500, "-20%|goods"));
            }
        }

        [Fact]
        public void DebtAndDepositEarnInterestEachDay()
        {
            using (Play play = new Play())
            {
                // InCity turns events off, so nothing but interest moves the debt and the deposit
                // between these days.
                play.InCity("PLAYER_DEPOSIT", 1000);
                play.Travel(8);
                // The deposit of 1000 has grown to 1020 over the days travelled.
                Assert.Equal(new[] { 6050, 1020 }, new[] { Play.Player.getDebt(), Play.Player.getDeposit() });
            }
        }

        [Fact]
        public void StorageTiersRiseInOrderAndCostMoreWithTheDays()
        {
            using (Play play = started())
            {
                // Each capacity maps to the cap of the next tier above it, or 0 when there is
                // none. So 119 and 120 give 120 and 150, and 200 gives 0.
                int[] next = new[] { 100, 119, 120, 150, 199, 200 }.Select(cap =>
                {
                    Play.Player.setStoreCapacity(cap);
                    return StoreHourse.hasNextStoreHourse() ? StoreHourse.getNextStoreHourse().cap : 0;
                }).ToArray();
                Assert.Equal(new[] { 120, 120, 150, 200, 200, 0 }, next);
                Play.Player.setStoreCapacity(100);
                Assert.Equal(1000, GameManager.gameLogic.getStoreLevelPrice());
                GameManager.gameLogic.setPassDay(10);
                // The same upgrade costs 1000 on the first day and 1500 after ten days.
                Assert.Equal(1500, GameManager.gameLogic.getStoreLevelPrice());
                Play.Player.setHealth(60);
                Assert.Equal(800, GameManager.gameLogic.recoverHealthCost());
            }
        }

        [Fact]
        public void PlayerKeepsItsNumbersInBoundsAndAveragesItsGoods()
        {
            using (Play play = started())
            {
                Player p = Play.Player;
                // A cash change of -2000 gives 0 and one of -2030 gives 30.
                Assert.Equal(30, p.getDebtWithaddCash(-2030));
                Assert.Equal(0, p.getDebtWithaddCash(-2000));
                p.addCash(-5000);
                p.addHealth(-150);
                p.addDeposit(-10);
                p.addDebt(-9000);
                // Every value stops at 0 instead of going negative.
                Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { p.getCash(), p.getHealth(), p.getDeposit(), p.getDebt() });
                Assert.False(p.isAlive());
                p.addHealth(150);
                // Health stops at 100 however much is added.
                Assert.Equal(100, p.getHealth());
                Goods silk = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, 3);
                silk.setCurrentPrice(50);
                p.addGoods(silk, 10);
                silk.setCurrentPrice(80);
                p.addGoods(silk, 5);
                // Buying 10 at 50 and 5 at 80 makes one entry of 15 at (500 + 400) / 15 = 60.
                Assert.Equal(new[] { 15, 60 }, new[] { p.ListGoods.Single().getAmount(), p.ListGoods.Single().getCurrentPrice() });
                List<PlayerGoods> restored = Player.getListGoodsFromXml(Player.getXmlFromListGoods(p.ListGoods));
                // The XML round trip keeps the name, the amount and the averaged price.
                Assert.Equal("丝绸 15 60", restored.Select(g => g.Name + " " + g.getAmount() + " " + g.getCurrentPrice()).Single());
                p.lostGoods(p.ListGoods[0], 20);
                // Losing more than is held (20 of 15) removes the entry.
                Assert.Empty(p.ListGoods);
            }
        }

        [Fact]
        public void LocalRankingKeepsTheLivingFirstByMoneyUpToItsLimit()
        {
            using (Play play = started())
            {
                // Twelve players with 1000 to 12000 cash, every third one dead. The name is a
                // static field that is read when each one is written.
                for (int i = 1; i <= 12; i++)
                {
                    Player p = new Player();
                    p.setCash(i * 1000);
                    p.setHealth(i % 3 == 0 ? 0 : 50);
                    Player.userName = "P" + i;
                    GameManager.rankingManager.writeLocalRanking(p);
                }
                string[] names = GameManager.rankingManager.getLocalRankingList(true).Select(r => r.NAME).ToArray();
                // The living come first, by cash descending, then the dead. Only ten are kept, so
                // P6 and P3 drop out.
                Assert.Equal(new[] { "P11", "P10", "P8", "P7", "P5", "P4", "P2", "P1", "P12", "P9" }, names);
            }
        }

        [Fact]
        public void ReputationTitleIsTheLastThresholdTheMoneyReaches()
        {
            using (Play play = new Play())
            {
                // Titles go by thresholds, with one set for the living and another for the dead.
                // 9999 and 10000 land on different sides of one threshold.
                Assert.Equal("穷光蛋", Ranking.getRankingMs(true, -200000000));
                Assert.Equal("小贩", Ranking.getRankingMs(true, 0));
                Assert.Equal("小贩", Ranking.getRankingMs(true, 9999));
                Assert.Equal("商人", Ranking.getRankingMs(true, 10000));
                Assert.Equal("富商", Ranking.getRankingMs(true, 5000000));
                Assert.Equal("孤魂", Ranking.getRankingMs(false, 9999));
                Assert.Equal("富鬼", Ranking.getRankingMs(false, 10000));
            }
        }

        [Fact]
        public void AdTapsAreCountedOnlyWithinTheInterval()
        {
            using (Play play = new Play())
            {
                // Two taps close together bring up the defense dialog.
                play.Do("adclick", "adclick");
                Assert.Equal("请不要频繁点击广告。", Play.Label("Admob_defense_content"));
                // The last tap is moved 700 seconds back, stored as ticks, so the next tap falls
                // outside the interval.
                Play.Set("DEFENSE_AD_CLICK_TIME_RECORD", (DateTime.Now.Ticks - TimeSpan.FromSeconds(700).Ticks).ToString());
                play.Do("hide Anchor_admob_defense", "adclick");
                // Outside the interval the count starts again at 1 and no dialog opens.
                Assert.Equal("1", PersistenceManager.getParam("DEFENSE_AD_CLICK_TIMES", null));
                Assert.False(AdmobManager.goAdmobDefenseDialog.activeSelf);
            }
        }

        [Fact]
        public void SharingClosedForTheChannelsVersionHidesTheButtonAndTheShareEvents()
        {
            using (Play play = new Play())
            {
                // The value is read at boot, hence the relaunch. The hidden button makes the click
                // print that it is not shown.
                Play.Set("CLOSE_SHARE_OFFICIAL", 10);
                play.Launch();
                Assert.Contains("ShareButton is not shown", play.Do("click ShareButton ShareMenuAction"));
                // Only these two events remain, and one happens every day. With sharing closed,
                // the theft event is the one that appears.
                play.OnlyEvents("share_app", "pickpocket");
                play.NewGame();
                play.Travel(2);
                play.Ok();
                Assert.Equal("遇到小偷", Play.DialogTitle);
                // With 9 and a relaunch the button shows again.
                Play.Set("CLOSE_SHARE_OFFICIAL", 9);
                play.Launch();
                Assert.True(GameManager.instance.shareButton.activeSelf);
            }
        }
    }
}
