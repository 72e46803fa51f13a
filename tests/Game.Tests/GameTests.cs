/*
 * Plays whole games through the Play harness, which runs scripted commands such as "click",
 * "text", "slide", "attach", "show" and "key" and returns their output. The tests then check state
 * read back from GameManager, the player, persisted params and UI labels. Each test holds a Play
 * in a using block, so the harness is disposed when the test ends, even when an assertion throws.
 * Play.Set changes a configuration value before NewGame or InCity builds the game, and later
 * InCity calls in the same test keep it. Result dialogs are dismissed with Ok or CloseDialogs
 * before the next action is scripted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A whole game, from the start.</summary>
    public class GameTests
    {
        /// <summary>
        /// Walks the two opening dialogs and checks the new player's starting figures: cash 2000,
        /// debt 5000, health 100, deposit 0 and a store of 100, on day 0 of 40.
        /// </summary>
        [Fact]
        public void NewGameShowsStatementIntroAndCityPromptWithTheConfiguredStart()
        {
            using (Play play = new Play())
            {
                play.Do("click StartButton MainMenuAction");
                Assert.Equal("特别声明", Play.Label("Title_Dialog"));
                play.Do("click Button_DialogBig_OK DialogBigAction");
                Assert.Equal("游戏简介", Play.Label("Title_Dialog"));
                // The intro text must have its escaped line breaks turned into real ones, so no
                // literal backslash-n may be left in the label.
                Assert.DoesNotContain("\\n", Play.Label("Content_Dialog"));
                play.Do("click Button_DialogBig_OK DialogBigAction");
                Assert.Equal("选择城市", Play.DialogTitle);
                Assert.Equal(new[] { 2000, 5000, 100, 0, 100 }, new[] { Play.Player.getCash(), Play.Player.getDebt(), Play.Player.getHealth(), Play.Player.getDeposit(), Play.Player.getStoreCapacity() });
                Assert.Equal("0/40", Play.Label("player_info_passday_Value"));
            }
        }

        /// <summary>
        /// Restart from the main menu first shows a confirmation. Cancelling hides it, and
        /// accepting resets the day counter to 0 and starts again at the first dialog.
        /// </summary>
        [Fact]
        public void RestartAsksFirstAndCancelHidesTheQuestion()
        {
            using (Play play = new Play())
            {
                play.NewGame();
                play.Travel(2);
                play.Do("click fm_btn_backMainMenu GamePlayFunctionAction", "click RestartButton MainMenuAction");
                Assert.True(GameManager.Restart_Accept.activeSelf);
                play.Do("click Button_Cancel RestartAcceptAction");
                Assert.False(GameManager.Restart_Accept.activeSelf);
                play.Do("click RestartButton MainMenuAction", "click Button_Accept RestartAcceptAction");
                Assert.Equal(0, GameManager.gameLogic.getPassDay());
                Assert.Equal("特别声明", Play.Label("Title_Dialog"));
            }
        }

        /// <summary>
        /// Events are switched off and a big price wave is forced, so the dialogs after arriving
        /// come in a known order: the trading notice, then a price-move dialog.
        /// </summary>
        [Fact]
        public void TravelPassesADayChargesInterestSavesAndOpensTheMarket()
        {
            using (Play play = new Play())
            {
                Play.Set("HAPPEN_GAME_EVENT_PROBABILITY", -1);
                Play.Set("HAPPEN_GOODS_BIG_WAVE_PROBABILITY", 100);
                play.NewGame();
                // Before a city is chosen, function buttons such as the bank only answer with the
                // prompt to pick a city on the map, and Do returns that text.
                Assert.Contains(": 请在地图上选择一座城市开始你的行程。", play.Do("click fm_btn_bank GamePlayFunctionAction"));
                play.Ok();
                // Prices are captured before travel so the assertion below can show that the
                // market was regenerated on arrival.
                string prices = string.Join(",", GameManager.gameLogic.ListGoods.Select(g => g.getCurrentPrice()));
                string output = play.Travel(2);
                Assert.NotEqual(prices, string.Join(",", GameManager.gameLogic.ListGoods.Select(g => g.getCurrentPrice())));
                Assert.Equal(1, GameManager.gameLogic.getPassDay());
                // One day of travel raises the starting debt of 5000 to 5500, an increase of 500.
                Assert.Equal(5500, Play.Player.getDebt());
                Assert.Contains("Game_BuySell_Tab_Title#", output);
                Assert.Equal("北京", Play.Label("Game_BuySell_Tab_Title"));
                Assert.Equal("行商须知", Play.DialogTitle);
                // Arriving also saves the pass day and the city id through PersistenceManager,
                // which is what resuming later reads back.
                Assert.Equal("1", PersistenceManager.getParam("TCFSJ_PASS_DAYS", null));
                Assert.Equal("2", PersistenceManager.getParam("TCFSJ_LAST_STAND_CITY_ID", null));
                play.Ok();
                Assert.Matches("大(涨|跌)$", Play.DialogTitle);
                play.CloseDialogs();
                // Travelling to the city the player is already in only shows a notice and does not
                // pass a day, so the count stays at 1.
                play.Travel(2);
                Assert.Equal("你就在北京", Play.DialogTitle);
                Assert.Equal(1, GameManager.gameLogic.getPassDay());
            }
        }
    
        /// <summary>
        /// Rich cash of 100000 leaves the store as the only limit. A 0.05 slider position gives
        /// some positive amount of the cheapest goods, and the cash drop must equal price times
        /// amount.
        /// </summary>
        [Fact]
        public void BuyChecksMoneyRoomAndAmountThenBuys()
        {
            using (Play play = new Play())
            {
                play.InCity("PLAYER_CASH", 100000);
                play.Do("show Content_Buy BuySell_BuyContentEnable");
                play.Do("click " + Play.CheapestItem("tcfsj_buy_goods_item") + " BuySell_Buy_Goods_Item_Action",
                    "attach Slider_BuySell_Buy BuySell_Buy_Scroller slider=Slider_BuySell_Buy labelAmount=Label_BuySell_Buy_Amount labelCost=Label_Slider_BuySell_Cost",
                    "slide Slider_BuySell_Buy 0.05");
                Goods goods = Play.Player.getWantBuyGoods();
                int amount = int.Parse(Play.Label("Label_BuySell_Buy_Amount"));
                Assert.True(amount > 0);
                play.Do("click Button_BuySell_Buy_Accept BuySell_Buy_Accept_Action");
                Assert.Equal("买入成功", Play.DialogTitle);
                Assert.Equal(100000 - goods.getCurrentPrice() * amount, Play.Player.getCash());
                Assert.Equal(amount, Play.Player.getExistGoodsCapacity());
                play.Ok();
                // Each row pairs an input with its refusal: 0 is no amount, 101 exceeds the store,
                // and 100000 exceeds the cash. After every refusal the held amount is unchanged
                // from the earlier purchase.
                foreach (string[] refused in new[] { new[] { "0", "请选择要买入的数量。" }, new[] { "101", "仓库放不下这么多货物。" }, new[] { "100000", "你的现金不够。" } })
                {
                    play.Do("text Label_BuySell_Buy_Amount " + refused[0], "click Button_BuySell_Buy_Accept BuySell_Buy_Accept_Action");
                    Assert.Equal(refused[1], Play.DialogContent);
                    Assert.Equal(amount, Play.Player.getExistGoodsCapacity());
                    play.Ok();
                }
                play.Do("click Button_BuySell_Close BuySell_Close_Tab");
                Assert.True(GameManager.gameLogic.goGame_BuySell_Tab == null);
            }
        }

        /// <summary>
        /// Buys 10 of the cheapest goods, then travels until some market pays more for them than
        /// was paid, sells half, and checks the profit text and the cash.
        /// </summary>
        [Fact]
        public void SellGivesTheProfitAndRefusesZeroAndAMarketWithoutTheGoods()
        {
            using (Play play = new Play())
            {
                play.InCity("PLAYER_CASH", 100000);
                play.Do("show Content_Buy BuySell_BuyContentEnable");
                play.Do("click " + Play.CheapestItem("tcfsj_buy_goods_item") + " BuySell_Buy_Goods_Item_Action",
                    "text Label_BuySell_Buy_Amount 10", "click Button_BuySell_Buy_Accept BuySell_Buy_Accept_Action");
                play.Ok();
                PlayerGoods held = Play.Player.ListGoods[0];
                int city = 2;
                // Alternates between cities 2 and 8, for at most 30 trips, while the current
                // market either lacks the goods or pays no more than their purchase price.
                for (int i = 0; i < 30 && (GameManager.gameLogic.getSellGoodsById(held.Id) == null || GameManager.gameLogic.getSellGoodsById(held.Id).getCurrentPrice() <= held.getCurrentPrice()); i++)
                {
                    city = city == 2 ? 8 : 2;
                    play.Travel(city);
                    play.CloseDialogs();
                }
                int market = GameManager.gameLogic.getSellGoodsById(held.Id).getCurrentPrice();
                int cash = Play.Player.getCash();
                // The slider at 0.5 over a holding of 10 sells 5. If the goods cost 100 and the
                // market pays 130, the profit shown is (130 - 100) * 5 = 150 and cash rises by 130
                // * 5 = 650.
                play.Do("show Content_Sell BuySell_SellContentEnable", "click tcfsj_sell_goods_item(Clone) BuySell_Sell_Goods_Item_Action",
                    "attach Slider_BuySell_Sell BuySell_Sell_Scroller slider=Slider_BuySell_Sell labelAmount=Label_BuySell_Sell_Amount labelCost=Label_Slider_BuySell_Cost",
                    "slide Slider_BuySell_Sell 0.5", "click Button_BuySell_Sell_Accept BuySell_Sell_Accept_Action");
                Assert.Contains("利润[-]:[00FF00]" + (market - held.getCurrentPrice()) * 5 + "[-]", Play.DialogContent);
                Assert.Equal(cash + market * 5, Play.Player.getCash());
                Assert.Equal(5, held.getAmount());
                // The sell list must be rebuilt after the sale, leaving a single row with the
                // remaining amount of 5.
                Assert.Equal(new[] { "数量:5" }, Play.Find("SellGoodsList_UIGrid").transform.Cast<Transform>()
                    .Select(item => Util.Find(item.gameObject, "Label_PurchasePrice_Goods_Amount").GetComponent<UILabel>().text));
                play.Ok();
                play.Do("click tcfsj_sell_goods_item(Clone) BuySell_Sell_Goods_Item_Action", "text Label_BuySell_Sell_Amount 0", "click Button_BuySell_Sell_Accept BuySell_Sell_Accept_Action");
                Assert.Equal("请选择要卖出的数量。", Play.DialogContent);
                play.Ok();
                // Travels again until the current market no longer lists the goods, so the next
                // sale attempt has nowhere to go.
                for (int i = 0; i < 30 && GameManager.gameLogic.getSellGoodsById(held.Id) != null; i++)
                {
                    city = city == 2 ? 8 : 2;
                    play.Travel(city);
                    play.CloseDialogs();
                }
                // The goods row is still selected from the held list, but the sale is refused and
                // the amount stays at 5.
                play.Do("show Content_Sell BuySell_SellContentEnable", "click tcfsj_sell_goods_item(Clone) BuySell_Sell_Goods_Item_Action", "click Button_BuySell_Sell_Accept BuySell_Sell_Accept_Action");
                Assert.Equal("这座城市今天不收这种货物。", Play.DialogContent);
                Assert.Equal(5, held.getAmount());
            }
        }

        /// <summary>
        /// With the starting cash of 2000, the save field defaults to the whole sum, and slider
        /// positions map proportionally: 0 gives nothing and 0.5 gives 1000.
        /// </summary>
        [Fact]
        public void BankSavesAndWithdrawsCappedAndWarnsOnZero()
        {
            using (Play play = new Play())
            {
                play.InCity();
                play.Do("click fm_btn_bank GamePlayFunctionAction",
                    "attach Slider_Save_Money BankSaveMoneyScroller slider=Slider_Save_Money label=Label_Input_Save_Money",
                    "show Panel_Save_Money BankSaveMoneyEnable");
                Assert.Equal("银行", Play.Label("Bank_Title"));
                Assert.Equal("2000", Play.Label("Label_Input_Save_Money"));
                play.Do("slide Slider_Save_Money 0", "click Button_Save_Confirm BankSaveConfirmAction");
                Assert.Equal("[FA0000]请输入要存入的金额。[-]", Play.DialogContent);
                play.Ok();
                play.Do("slide Slider_Save_Money 0.5", "click Button_Save_Confirm BankSaveConfirmAction");
                Assert.Equal("存入:[00FF00]1000[-]", Play.DialogContent);
                Assert.Equal(1000, Play.Player.getDeposit());
                // A successful deposit closes the bank, so the bank is opened again before each
                // step that follows.
                Assert.True(GameManager.gameLogic.goBank == null);
                play.Ok();
                play.Do("click fm_btn_bank GamePlayFunctionAction",
                    "attach Slider_Get_Money BankGetMoneyScroller slider=Slider_Get_Money label=Label_Input_Get_Money",
                    "show Panel_Get_Money BankGetMoneyEnable");
                Assert.Equal("1000", Play.Label("Label_Input_Get_Money"));
                play.Do("text Label_Input_Get_Money 0", "click Button_Get_Confirm BankGetConfirmAction");
                Assert.Equal("[FA0000]请输入要取出的金额。[-]", Play.DialogContent);
                play.Ok();
                // A withdrawal of 5000 is capped at the 1000 deposited, which brings cash back to
                // 2000 and the deposit to 0.
                play.Do("text Label_Input_Get_Money 5000", "click Button_Get_Confirm BankGetConfirmAction");
                Assert.Equal("取出:[00FF00]1000[-]", Play.DialogContent);
                Assert.Equal(new[] { 2000, 0 }, new[] { Play.Player.getCash(), Play.Player.getDeposit() });
                play.Ok();
                // Typing 9999 into the save input is capped at the cash of 2000.
                play.Do("click fm_btn_bank GamePlayFunctionAction", "show Panel_Save_Money BankSaveMoneyEnable",
                    "attach Input_Save_Money BankSaveMoneyInput input=Input_Save_Money label=Label_Input_Save_Money", "text Input_Save_Money 9999");
                Assert.Equal("2000", Play.Label("Label_Input_Save_Money"));
                // After the label is overwritten with 1, submitting the input field shows 2000 in
                // the label again, and the deposit that follows is 2000, not 1.
                play.Do("text Label_Input_Save_Money 1", "submit Input_Save_Money");
                Assert.Equal("2000", Play.Label("Label_Input_Save_Money"));
                play.Do("click Button_Save_Confirm BankSaveConfirmAction");
                Assert.Equal(2000, Play.Player.getDeposit());
                play.Ok();
                play.Do("click fm_btn_bank GamePlayFunctionAction", "click Button_Bank_Close BankCloseAction");
                Assert.True(GameManager.gameLogic.goBank == null);
            }
        }

        [Fact]
        public void HospitalHealsForItsPriceOrRefuses()
        {
            using (Play play = new Play())
            {
                // Starting at health 60 with cash 2000, healing costs 440, which leaves 1560 and
                // full health.
                play.InCity("PLAYER_HEALTH", 60);
                play.Do("click fm_btn_hospital GamePlayFunctionAction");
                Assert.Equal("你的健康是60，治好需要440元，要治疗吗？", Play.Label("Content_Interactive_Dialog"));
                play.Do("click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("花了[00FF00]440[-]元，你的身体已经完全康复。", Play.DialogContent);
                Assert.Equal(new[] { 100, 1560 }, new[] { Play.Player.getHealth(), Play.Player.getCash() });
                play.Ok();
                play.Do("click fm_btn_hospital GamePlayFunctionAction");
                Assert.Equal("你的身体很健康，不需要治疗。", Play.DialogContent);
                play.Ok();
                // This InCity keeps the health setting of 60 from the first one, so with only 100
                // cash the treatment is refused and health stays at 60.
                play.InCity("PLAYER_CASH", 100);
                play.Do("click fm_btn_hospital GamePlayFunctionAction", "click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("你的现金不够支付医药费。", Play.DialogContent);
                Assert.Equal(60, Play.Player.getHealth());
            }
        }

        [Fact]
        public void PaybackRepaysTheDebtOrRefuses()
        {
            using (Play play = new Play())
            {
                // InCity has passed one day, so the debt is 5500. The starting 2000 cash cannot
                // cover it, and a refusal leaves the debt as it was.
                play.InCity();
                play.Do("click fm_btn_payback GamePlayFunctionAction");
                Assert.Equal("你欠款5500元，要全部还清吗？", Play.Label("Content_Interactive_Dialog"));
                play.Do("click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("你的现金不够还清欠款。", Play.DialogContent);
                Assert.Equal(5500, Play.Player.getDebt());
                play.Ok();
                // With 6000 cash the full 5500 is repaid, leaving 500.
                play.InCity("PLAYER_CASH", 6000);
                play.Do("click fm_btn_payback GamePlayFunctionAction", "click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("你还清了5500元欠款。", Play.DialogContent);
                Assert.Equal(new[] { 500, 0 }, new[] { Play.Player.getCash(), Play.Player.getDebt() });
                play.Ok();
                play.Do("click fm_btn_payback GamePlayFunctionAction");
                Assert.Equal("你没有欠款。", Play.DialogContent);
            }
        }

        /// <summary>
        /// From the starting store of 100, the next size is 120 for 1050, taking cash from 3000 to
        /// 1950. That remainder is too little for the following size.
        /// </summary>
        [Fact]
        public void RentingBuysTheNextSizeUntilTheLargest()
        {
            using (Play play = new Play())
            {
                play.InCity("PLAYER_CASH", 3000);
                play.Do("click fm_btn_renting GamePlayFunctionAction");
                Assert.Equal("可以把仓库扩大到120，需要1050元，要租吗？", Play.Label("Content_Interactive_Dialog"));
                play.Do("click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("花了1050元，仓库扩大了。", Play.DialogContent);
                Assert.Equal(new[] { 120, 1950 }, new[] { Play.Player.getStoreCapacity(), Play.Player.getCash() });
                play.Ok();
                play.Do("click fm_btn_renting GamePlayFunctionAction", "click Button_Accept_Interactive_Dialog InteractiveDialogAction");
                Assert.Equal("你的现金不够租更大的仓库。", Play.DialogContent);
                Assert.Equal(120, Play.Player.getStoreCapacity());
                play.Ok();
                // A store already at 200 is treated as the largest, so no offer is made.
                play.InCity("PLAYER_STORE_CAPACITY", 200);
                play.Do("click fm_btn_renting GamePlayFunctionAction");
                Assert.Equal("你的仓库已经是最大的了。", Play.DialogContent);
            }
        }
    
        /// <summary>
        /// With a one-day limit, the next trip ends the game on day 2. Net worth is the 2000 cash
        /// minus the 5500 debt, which gives -3500.
        /// </summary>
        [Fact]
        public void GameOverAfterTheLastDayLeadsThroughTheNameToTheRanking()
        {
            using (Play play = new Play())
            {
                play.InCity("MAX_GAME_DAYS", 1);
                play.Travel(8);
                Assert.Equal("游戏结束", Play.DialogTitle);
                Assert.Equal("你在第2天结束了行程，身家-3500元，还是一贫如洗。", Play.DialogContent);
                play.Ok();
                Assert.Equal("请输入你的名字，成绩将上传到排行榜。", Play.Label("EnterName_Content_Dialog"));
                Assert.Equal("无名行商", Play.Label("Label_YourName"));
                // A "text" command with no value empties the name, which is refused with a message
                // in the same dialog.
                play.Do("text Label_YourName", "click Button_EnterName_Accept EnterNameAcceptAction");
                Assert.Equal("名字不能为空。", Play.Label("EnterName_Content_Dialog"));
                play.Do("text Label_YourName 张三", "click Button_EnterName_Accept EnterNameAcceptAction");
                Assert.Equal(GameManager.GAME_MAINSTATE.RANKING, GameManager.gameMainState);
                // The accepted name is stored as the single local ranking entry, and the resume
                // flag is set to "N" so the finished game cannot be resumed.
                Assert.Equal("张三", GameManager.rankingManager.getLocalRankingList(true).Single().NAME);
                Assert.Equal("N", PersistenceManager.getParam("TCFSJ_HAS_RESUME", null));
            }
        }

        /// <summary>
        /// Only the cold event can occur. Starting at health 5, the first trip brings the trading
        /// notice and the event, and after those two Ok calls the game is over with health 0.
        /// </summary>
        [Fact]
        public void GameOverAtHealthZeroGivesTheDeadResult()
        {
            using (Play play = new Play())
            {
                play.OnlyEvents("catch_cold");
                Play.Set("PLAYER_HEALTH", 5);
                play.NewGame();
                play.Travel(2);
                play.Ok();
                play.Ok();
                Assert.Equal("游戏结束", Play.DialogTitle);
                Assert.Equal("你倒在了路上，身家-3500元，健康0。", Play.DialogContent);
                // Escape on the game-over dialog does not leave the game: the main state stays
                // GAME_PLAY.
                play.Do("key Escape");
                Assert.Equal(GameManager.GAME_MAINSTATE.GAME_PLAY, GameManager.gameMainState);
            }
        }

        /// <summary>
        /// Plays a day with a purchase, returns to the menu, relaunches and resumes. The
        /// fingerprint from describe must match exactly, and the restored city's title is shown.
        /// </summary>
        [Fact]
        public void ResumeAfterARestartRestoresTheSavedGame()
        {
            using (Play play = new Play())
            {
                play.InCity();
                play.Do("show Content_Buy BuySell_BuyContentEnable");
                play.Do("click " + Play.CheapestItem("tcfsj_buy_goods_item") + " BuySell_Buy_Goods_Item_Action", "text Label_BuySell_Buy_Amount 3", "click Button_BuySell_Buy_Accept BuySell_Buy_Accept_Action");
                play.Ok();
                play.Travel(8);
                play.CloseDialogs();
                string saved = describe();
                play.Do("click fm_btn_backMainMenu GamePlayFunctionAction");
                Assert.True(GameManager.ResumeButton.activeSelf);
                // Launch runs the startup again within the same Play, so the resume must come from
                // what was persisted and not from objects left in memory.
                play.Launch();
                play.Do("click ResumeButton MainMenuAction");
                Assert.Equal(saved, describe());
                Assert.Equal("长沙", Play.Label("Game_BuySell_Tab_Title"));
            }
        }

        /// <summary>
        /// Builds a comparable fingerprint of a game in three groups split by ";". The first group
        /// holds the day, city id and player figures. The second lists each held goods as id, "x",
        /// amount, "@", purchase price, such as "3x3@150". The third holds the trade goods ids,
        /// followed by every market price.
        /// </summary>
        static string describe()
        {
            GameLogic logic = GameManager.gameLogic;
            Player p = logic.getPlayer();
            return string.Join(",", new object[] { logic.getPassDay(), logic.currentCity.Id, p.getCash(), p.getDebt(), p.getHealth(), p.getDeposit(), p.getStoreCapacity() })
                + ";" + string.Join(",", p.ListGoods.Select(g => g.Id + "x" + g.getAmount() + "@" + g.getCurrentPrice()))
                + ";" + string.Join(",", logic.listTradeGoodsId) + ";" + string.Join(",", logic.ListGoods.Select(g => g.getCurrentPrice()));
        }

        /// <summary>
        /// Escape walks the menus: from the main menu it goes to EXITMENU, and from the ranking
        /// back to MAINMENU.
        /// </summary>
        [Fact]
        public void BackKeyLeavesTheGameAndWalksTheMenus()
        {
            using (Play play = new Play())
            {
                play.Do("key Escape");
                Assert.Equal(GameManager.GAME_MAINSTATE.EXITMENU, GameManager.gameMainState);
                play.Do("key Escape", "click RankingButton MainMenuAction");
                Assert.Equal(GameManager.GAME_MAINSTATE.RANKING, GameManager.gameMainState);
                play.Do("key Escape");
                Assert.Equal(GameManager.GAME_MAINSTATE.MAINMENU, GameManager.gameMainState);
                // Only the share event can occur, so the second dialog after the first trip is the
                // sharing dialog.
                play.OnlyEvents("share_app");
                play.NewGame();
                play.Travel(2);
                play.Ok();
                play.Ok();
                Assert.Equal("正在分享", Play.DialogTitle);
                // While sharing is pending, Escape keeps the game running. Only after the share is
                // cancelled and the dialogs are closed does it return to the main menu.
                play.Do("key Escape");
                Assert.Equal(GameManager.GAME_MAINSTATE.GAME_PLAY, GameManager.gameMainState);
                play.Do("share cancel");
                play.CloseDialogs();
                play.Do("key Escape");
                Assert.Equal(GameManager.GAME_MAINSTATE.MAINMENU, GameManager.gameMainState);
                Assert.True(Play.Shown("Anchor_Main"));
            }
        }
    }
}
