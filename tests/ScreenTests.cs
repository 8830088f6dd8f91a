using System.IO;
using bririlin.unity.file;
using bririlin.unity.ui;
using city;
using data;
using form;
using game;
using Xunit;
using static Harness;

public class ScreenTests {
	// The system menu (6th main-menu entry), then its entry: 0 save, 1 settings, 2 manual.
	static void SystemMenu(Harness h, int entry) {
		h.MainMenu();
		h.Key(UP, OK);
		for(int i = 0; i < entry; i++) h.Key(DOWN);
		h.Key(OK);
	}
	// The catalogue from the game screen; its first opening runs event 40 (a talk of three pages).
	static void Catalogue(Harness h, bool first) {
		h.MainMenu();
		h.Key(OK);
		if(first) h.Key(OK, OK, OK, OK, OK, OK);
		h.Wait(2);
	}
	// 24 weeks of 20 frames, the 30-frame wait, then the summary until ok is read.
	static void EndTerm(Harness h) {
		h.NewGame();
		h.Wait(480 + 30 + 22);
	}

	[Fact]
	public void SettingsChangeAndAreSavedToTheSystemSave() {
		using Harness h = new Harness();
		h.NewGame();
		SystemMenu(h, 1);
		Assert.True(h.Shows("設定") && h.Shows("速度優先") && h.Shows("画面回転"));
		// 画質 to 画質優先, BGM 0 back to 5, 画面回転 fixed to auto (-1), then fixed again (orientation 1).
		h.Key(RIGHT, DOWN, DOWN, LEFT, DOWN, DOWN, RIGHT);
		Assert.Equal(-1, h.Data.sysSave_.ints[5]);
		// The Lite version's note on the orientation row.
		Assert.True(h.Shows("横画面モードは") && h.Shows("正式版でご利用頂けます!!"));
		h.Key(RIGHT, SOFT2);
		Assert.Null(h.Top);
		h.Start();
		int[] v = h.Data.sysSave_.ints;
		Assert.Equal(new[] { 1, 0, 5, 0, 1 }, new[] { v[1], v[2], v[3], v[4], v[5] });
	}

	[Fact]
	public void ManualTurnsPagesAndWalksOnTheLast() {
		using Harness h = new Harness();
		h.NewGame();
		SystemMenu(h, 2);
		Assert.True(h.Shows("遊び方 1/3") && h.Shows("空いた土地に畑や施設を建てて"));
		h.Key(RIGHT);
		Assert.True(h.Shows("遊び方 2/3") && h.Shows("作物は毎週収穫され"));
		h.Key(LEFT, LEFT);
		Assert.True(h.Shows("遊び方 3/3") && h.Shows("このゲームについて"));
		Human walker = (Human) h.Top.ary1_.ElementAt(1);
		float x = walker.x_;
		h.Wait(1);
		Assert.Equal(x - 3, walker.x_);
		h.Key(SOFT2);
		Assert.Null(h.Top);
		// ok closes it as well.
		SystemMenu(h, 2);
		h.Key(OK);
		Assert.Null(h.Top);
	}

	[Fact]
	public void SaveScreenWritesTheSave() {
		using Harness h = new Harness();
		h.NewGame();
		SystemMenu(h, 0);
		Assert.True(h.Shows("セーブ中"));
		h.Wait(2);
		Assert.True(h.Shows("ゲームセーブ完了") && File.Exists(Path.Combine(h.Dir, "save.dat")));
		h.Key(OK);
		Assert.Null(h.Top);
	}

	[Fact]
	public void Save_FailingWriteShowsTheErrorAndHowFarItGot() {
		using Harness h = new Harness();
		h.NewGame();
		// A folder in the place of save.dat: the write fails after the bins are built (line 2).
		Directory.CreateDirectory(Path.Combine(h.Dir, "save.dat"));
		SystemMenu(h, 0);
		h.Wait(2);
		Assert.True(h.Shows("セーブに失敗しました【2】"));
		Assert.False(h.Shows("ゲームセーブ完了"));
	}

	[Fact]
	public void LetterShowsThePlayersNameAndPages() {
		using Harness h = new Harness();
		h.Key(OK, OK);
		h.Wait(1);
		Assert.True(h.Shows("ミノル様へ") && h.Shows("1/2") && h.Shows("農園の経営をお任せします。"));
		h.Key(RIGHT);
		Assert.True(h.Shows("2/2") && h.Shows("村長より"));
		h.Key(RIGHT);
		Assert.True(h.Shows("1/2"));
		h.Key(LEFT);
		Assert.True(h.Shows("2/2"));
		h.Key(OK);
		Assert.Null(h.Top);
	}

	[Fact]
	public void TimedFormClosesAfterItsFrames() {
		using Harness h = new Harness();
		h.NewGame();
		// The term is 24 weeks of 20 frames; the wait opens with 30 frames.
		h.Wait(479);
		Assert.Null(h.Top);
		h.Wait(1);
		Assert.Equal(10, h.Top.type_);
		h.Wait(29);
		Assert.Equal(10, h.Top.type_);
		h.Wait(1);
		Assert.Equal(11, h.Top.type_);
	}

	[Fact]
	public void ScoreSummaryScrollsThenBeatsTheHighScore() {
		using Harness h = new Harness();
		h.NewGame();
		h.Wait(510);
		Assert.True(h.Shows("集計中") && h.Shows("累計収穫量") && !h.Shows("所持金"));
		// ok is not read while it scrolls.
		h.Key(OK);
		Assert.Equal(11, h.Top.type_);
		h.Wait(20);
		Assert.True(h.Shows("閉じる") && h.Shows("所持金") && h.Shows("9,540"));
		h.Key(OK, OK);
		Assert.True(h.Shows("ミノルさん、新記録です!!") && h.Shows("スコア9,540"));
		h.Start();
		Assert.Equal(9540, h.Data.GetHighScore());
		Assert.Equal("ミノル", h.Data.sysSave_.strs[0]);
		Assert.Equal(6, h.Data.sysSave_.bins[8][0]);
	}

	[Fact]
	public void Score_EqualScoreKeepsTheRecordAndBinsAreBigEndian() {
		using Harness h = new Harness();
		EndTerm(h);
		h.Key(OK);
		// The same play again scores the same 9,540: not a new record (event 403).
		h.Start();
		EndTerm(h);
		h.Key(OK, OK);
		Assert.True(h.Shows("ミノルさん、お疲れさまでした。"));
		h.Start();
		Property s = h.Data.sysSave_;
		Assert.Equal(9540, s.lngs[0]);
		Assert.Equal(24, s.ints[12]);
		// Stock of crop 0 is 240 -> 240 * 25 / 100 = 60; the limited models 1 and 8 with their counts.
		Assert.Equal(new sbyte[] { 0, 0, 0, 60, 0, 1, 0, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0, 4, 0, 0, 0, 5, 0, 0 }, s.bins[0]);
		Assert.Equal(new sbyte[] { 0, 1, 0, 2, 0, 8, 0, 0 }, s.bins[1]);
		Assert.Equal(new sbyte[] { 1, 0, 1, -1, -1, -1, -1 }, s.bins[7]);
	}

	[Fact]
	public void Settings_SpeedLockedUntilTheGameIsCleared() {
		using Harness h = new Harness();
		h.NewGame();
		SystemMenu(h, 1);
		h.Key(DOWN, RIGHT, LEFT);
		Assert.True(h.Shows("ｹﾞｰﾑをｸﾘｱすると変更できます"));
		Assert.Equal(0, h.Data.sysSave_.ints[2]);
		// Ending the term marks the game cleared; the summary and its two-page talk close.
		h.Start();
		EndTerm(h);
		h.Key(OK, OK, OK, OK, OK);
		SystemMenu(h, 1);
		h.Key(DOWN, RIGHT);
		Assert.Equal(1, h.Data.sysSave_.ints[2]);
	}

	[Fact]
	public void CatalogueBuildsShowsInfoAndClearsNewFlags() {
		using Harness h = new Harness();
		h.NewGame();
		Catalogue(h, true);
		Assert.True(h.Shows("環境") && h.Shows("作物") && h.Shows("施設") && h.Shows("撤去"));
		// 道: road mode with its tip, then ok places it on chip 1 and pays.
		h.Key(DOWN);
		Assert.True(h.Shows("100円"));
		h.Key(OK, OK);
		Assert.True(h.Shows("これから道を敷きます!!"));
		h.Key(OK, RIGHT, OK);
		Assert.Equal(2900, h.Data.save_.lngs[0]);
		Assert.Equal(0, h.Data.map_.chips_[1].GetModel().id_);
		// Info label: building info for 民家, crop info for キャベツ畑.
		Catalogue(h, false);
		h.Key(LEFT, LEFT, SOFT1);
		Assert.True(h.Shows("民家") && h.Shows("価格 1,000円"));
		h.Key(SOFT2, RIGHT, RIGHT, RIGHT, RIGHT, SOFT1);
		Assert.True(h.Shows("作物情報") && h.Shows("キャベツ"));
		// Back clears the new flag of the models on the map only.
		Assert.True(h.Data.chipModels_[0].new_);
		h.Key(SOFT2, SOFT2);
		Assert.Null(h.Top);
		Assert.False(h.Data.chipModels_[0].new_);
		Assert.True(h.Data.chipModels_[1].new_);
		// 撤去 and 配置換え start the demolish and re-place modes.
		Catalogue(h, false);
		h.Key(OK);
		Assert.True(h.Shows("撤去 [0] 民家"));
		h.Key(SOFT2);
		Catalogue(h, false);
		h.Key(RIGHT, OK);
		Assert.Equal(3, h.Data.frmGame_.state_);
	}

	[Fact]
	public void Catalogue_GridWrapsAndMovesCategories() {
		using Harness h = new Harness();
		h.NewGame();
		Catalogue(h, true);
		// Category 0 holds 4 entries in a grid of at least 6: up from the top keeps the column.
		h.Key(UP);
		Assert.Equal(4, h.Top.select_);
		h.Key(DOWN);
		Assert.Equal(0, h.Top.select_);
		h.Key(RIGHT, UP);
		Assert.Equal(5, h.Top.select_);
		h.Key(DOWN);
		Assert.True(h.Shows("配置換え"));
		// Right from the right column goes to the next tab, left from the left column to the
		// previous one (wrapping) on its right column.
		h.Key(RIGHT);
		Assert.Equal(1, h.Top.buildCategory_);
		Assert.True(h.Shows("キャベツ畑"));
		h.Key(LEFT, LEFT, LEFT);
		Assert.Equal(2, h.Top.buildCategory_);
		Assert.True(h.Shows("直売所"));
		// Category 2 holds 8 entries: up wraps to the last one and scrolls to it.
		h.Key(UP);
		Assert.True(h.Shows("加工所") && h.Shows("2,500円"));
		Assert.Equal(1, h.Top.scrollValue_);
	}

	[Fact]
	public void Catalogue_ChecksBeforeBuildingAndTipsOnce() {
		using Harness h = new Harness();
		h.NewGame();
		Catalogue(h, true);
		Canvas.lastUrl_ = null;
		h.Key(LEFT, LEFT, DOWN, OK);
		Assert.True(h.Shows("資金が足りません"));
		// 記念碑: none on hand and got by events, so event 98 talks.
		h.Key(OK, DOWN, OK, OK);
		Assert.True(h.Shows("記念碑はイベントで"));
		// 研究所: none on hand, a company's, so event 99 offers the site.
		h.Key(OK, RIGHT, OK);
		Assert.True(h.Shows("研究所は正式版で"));
		h.Key(LEFT, OK);
		Assert.Equal(GameDefines.URL_SITE, Canvas.lastUrl_);
		// 花壇: two on hand; the build tip comes only the first time.
		h.Key(RIGHT, DOWN, RIGHT, OK, OK);
		Assert.True(h.Shows("画面をスクロールしながら"));
		h.Key(OK, RIGHT, OK);
		Catalogue(h, false);
		h.Key(DOWN, RIGHT, OK);
		Assert.Null(h.Top);
		h.Key(RIGHT, RIGHT, RIGHT, OK);
		Assert.Equal(0, h.Data.haveChipModels_[1]);
		Catalogue(h, false);
		Assert.True(h.Shows(":0"));
		h.Key(DOWN, RIGHT, OK);
		Assert.True(h.Shows("数が足りません"));
		// 倉庫 (type 21): event 95 talks the first time only.
		h.Key(OK, LEFT, LEFT, LEFT, DOWN, RIGHT, OK, OK);
		Assert.True(h.Shows("倉庫には作物を"));
		h.Key(OK, SOFT2);
		Catalogue(h, false);
		h.Key(LEFT, LEFT, DOWN, RIGHT, OK);
		Assert.Null(h.Top);
		Assert.Equal(1, h.Data.frmGame_.state_);
	}

	[Fact]
	public void BuildingInfoOffersItsActions() {
		using Harness h = new Harness();
		h.NewGame();
		// The house with its resident: catch or move.
		h.Key(OK);
		Assert.True(h.Shows("ノブオ") && h.Shows("▶捕まえる"));
		h.Key(RIGHT, OK);
		Assert.Equal(4, h.Data.frmGame_.state_);
		// 直売所 (type 19): three pages, left/right switch it on and off.
		h.Key(SOFT2, RIGHT, OK);
		Assert.True(h.Shows("1/3") && h.Shows("稼働中"));
		h.Key(LEFT);
		Assert.True(h.Shows("稼働停止中"));
		h.Key(DOWN);
		Assert.True(h.Shows("2/3") && h.Shows("特産品開発 0/2"));
		// 農協: its company's open request, selected in the request list.
		h.Key(SOFT2, RIGHT, OK);
		Assert.True(h.Shows("依頼があります"));
		h.Key(OK);
		Assert.Equal(SubForm.TYPE_REQUEST_INFO, h.Top.type_);
		Assert.True(h.Shows("▶みどり農協"));
		// 加工所 develops its one item; page 2 of its info counts it.
		h.Key(SOFT2, RIGHT, RIGHT, OK, OK);
		Assert.True(h.Shows("加工所 0/1"));
		h.Key(OK, DOWN);
		Assert.True(h.Shows("特産品開発 1/1"));
		h.Key(SOFT2);
		h.MainMenu();
		h.Key(DOWN, OK, DOWN, DOWN, DOWN, OK);
		Assert.True(h.Shows("特産品") && h.Shows("▶肥料"));
		h.Key(SOFT2);
		// Catching ノブオ empties the house, which then employs ハナコ.
		h.Key(SOFT2, LEFT, LEFT, LEFT, LEFT, OK, OK, OK, OK, OK);
		Assert.True(h.Shows("雇用") && h.Shows("▶ハナコ"));
		h.Key(OK, 0, OK);
		Assert.True(h.Shows("ハナコ") && h.Shows("▶捕まえる"));
	}

	[Fact]
	public void BuildInfo_EmploysAndRefuses() {
		using Harness h = new Harness();
		h.NewGame();
		// The robot house: no robot can be employed.
		h.Key(LEFT, LEFT, OK);
		Assert.True(h.Shows("空き家"));
		h.Key(OK);
		Assert.True(h.Shows("雇用できる人がいません。"));
		// Once ロボ can be, it lists robots alone; back keeps the info, employing closes it.
		h.Data.characters_[3].flag_ = 5;
		h.Key(OK, OK);
		Assert.True(h.Shows("▶ロボ") && !h.Shows("ハナコ"));
		h.Key(SOFT2, 0);
		Assert.Equal(SubForm.TYPE_BUILD_INFO, h.Top.type_);
		h.Key(OK, OK, 0);
		Assert.Null(h.Top);
		Assert.Equal("ロボ", h.Data.map_.chips_[10].GetBuilding().GetHomeResident().GetName());
		// 倉庫 develops, but has nothing to develop.
		h.Key(RIGHT, OK);
		Assert.True(h.Shows("1/2"));
		h.Key(OK);
		Assert.True(h.Shows("開発できる特産品が"));
		// The house cannot move while its crop is being improved.
		h.Data.improvement_ = new Improvement { building_ = h.Data.map_.chips_[0].GetBuilding() };
		h.Key(OK, SOFT2, RIGHT, OK, RIGHT, OK);
		Assert.True(h.Shows("品種改良中のため"));
	}
}
