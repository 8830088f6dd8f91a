/*
 * Drives a new game through Harness, one key a frame with 0 as an idle frame. Each test checks the
 * type_ of the SubForm on top, the drawn texts and AppData fields across the main menu, its
 * submenus, yes/no dialogs, typed talks, event pages and HUD banners. Each test builds its own
 * Harness, and the tests must not run in parallel, because FormManager and Canvas.lastUrl_ are
 * static.
 */
using System.IO;
using System.Linq;
using bririlin.unity.ui;
using data;
using form;
using Xunit;
using static Harness;

public class MenuTests {
	/// <summary>
	/// Main-menu entries as used here: 0 catalogue, 1 items, 2 investment, 3 management (type 14),
	/// 4 info (type 3), 5 system (type 4).
	/// </summary>
	[Fact]
	public void MainMenuShowsHudAndOpensEntries() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		Assert.Equal(2, h.Top.type_);
		// Entries, area, popularity, appeal, residents, insects, fields, water, company, boom.
		foreach(string s in new[] { "建設", "アイテム", "経営", "情報", "システム", "7", "ﾍｸﾀｰﾙ", "21", "10",
			"1人", "0匹", "1個", "60%", "みどり農協", "40", "キャベツﾌﾞｰﾑ到来" })
			Assert.Contains(s, h.App.GetTexts());
		// "投資" is the entry and the label of the investment gauge.
		Assert.Equal(2, h.App.GetTexts().Count(t => t == "投資"));
		// Expected type_ after i downs and ok; index 0 is unused, and index 2 is skipped because
		// ok on the investment list starts an investment and closes every form.
		int[] sub = { 0, SubForm.TYPE_ITEM_MENU, 0, 14, 3, 4 };
		for(int i = 1; i < 6; i++) {
			h.Key(DOWN);
			if(i == 2) continue;
			h.Key(OK);
			Assert.Equal(sub[i], h.Top.type_);
			h.Key(SOFT2);
		}
		h.Key(UP, UP, UP, OK);
		Assert.Equal(SubForm.TYPE_INVEST_LIST, h.Top.type_);
		Assert.True(h.Shows("▶品種研究"));
		// ok puts it under way and closes the list.
		h.Key(OK);
		Assert.Equal(2, h.Data.investData_[1].state_);
		Assert.Null(h.Top);
		// The catalogue, first with its event talk, then alone.
		h.MainMenu();
		h.Key(OK);
		Assert.Equal(0, h.Top.type_);
		// Six oks read through the first-time talk before the catalogue, type 15, is on top; the
		// second opening goes straight to it.
		h.Key(OK, OK, OK, OK, OK, OK);
		Assert.Equal(15, h.Top.type_);
		h.Key(SOFT2);
		h.MainMenu();
		h.Key(OK);
		Assert.Equal(15, h.Top.type_);
		h.Key(SOFT2);
		// Label 7 saves.
		h.MainMenu();
		h.Key(SOFT1, 0, 0);
		Assert.True(h.Shows("ゲームセーブ完了"));
		Assert.True(File.Exists(Path.Combine(h.Dir, "save.dat")));
		h.Key(OK);
		// With nothing left to invest in, a dialog; the menu is already closed.
		h.Key(SOFT2);
		h.MainMenu();
		h.Key(DOWN, DOWN, OK);
		Assert.True(h.Shows("投資計画が"));
		h.Key(OK);
		Assert.Null(h.Top);
	}

	[Fact]
	public void ItemMenuOpensItsScreens() {
		using Harness h = new Harness();
		h.NewGame();
		// Item-menu entries 1 to 3; j runs up to i, so i + 1 downs pass entry 0, item use, which
		// is tested after the loop.
		int[] types = { SubForm.TYPE_CREATE_ITEM_LIST, SubForm.TYPE_PURCHASE_LICENSE_LIST, SubForm.TYPE_TOKUSANHIN_LIST };
		for(int i = 0; i < 3; i++) {
			h.MainMenu();
			h.Key(DOWN, OK);
			for(int j = 0; j <= i; j++) h.Key(DOWN);
			h.Key(OK);
			Assert.Equal(types[i], h.Top.type_);
			h.Key(SOFT2);
			Assert.Null(h.Top);
		}
		h.MainMenu();
		h.Key(DOWN, OK, OK);
		Assert.Equal(5, h.Top.type_);
		Assert.True(h.Shows("アイテムがありません。"));
		// Each event page takes ok only after 17 frames; two pages bring back the item menu.
		for(int i = 0; i < 2; i++) {
			h.Wait(17);
			h.Key(OK);
		}
		// Back on the item menu, アイテム作成 makes 肥料, which アイテム使用 then lists.
		Assert.Equal(SubForm.TYPE_ITEM_MENU, h.Top.type_);
		h.Key(DOWN, OK, OK);
		Assert.Null(h.Top);
		h.MainMenu();
		h.Key(DOWN, OK, OK);
		Assert.Equal(18, h.Top.type_);
		Assert.True(h.Shows("アイテム一覧") && h.Shows("▶肥料"));
	}

	[Fact]
	public void ManagementMenuOpensListsOrTalks() {
		using Harness h = new Harness();
		h.NewGame();
		int[] types = { SubForm.TYPE_CONTEST_LIST, SubForm.TYPE_IMPROVEMENT_CROP_LIST, SubForm.TYPE_REQUEST_LIST };
		for(int i = 0; i < 3; i++) {
			h.MainMenu();
			h.Key(DOWN, DOWN, DOWN, OK);
			Assert.Equal(14, h.Top.type_);
			for(int j = 0; j < i; j++) h.Key(DOWN);
			h.Key(OK);
			Assert.Equal(types[i], h.Top.type_);
			h.Key(SOFT2);
		}
		// A non-null contestOperation_ and a state of 0 on every request make both of these lists
		// give a talk instead.
		h.Data.contestOperation_ = new object();
		foreach(RequestData rd in h.Data.requestData_) rd.state_ = 0;
		h.MainMenu();
		h.Key(DOWN, DOWN, DOWN, OK, OK, OK);
		Assert.True(h.Shows("コンテストの開催中です。"));
		// ok closes that talk; up from entry 0 wraps to entry 2, the requests.
		h.Key(OK, UP, OK);
		Assert.True(h.Shows("依頼がありません"));
		h.Key(OK, 0);
		Assert.Equal(14, h.Top.type_);
	}

	[Fact]
	public void InfoMenuOpensListsOrBibleDialog() {
		using Harness h = new Harness();
		h.NewGame();
		int[] types = { 16, 19, SubForm.TYPE_RESIDENT_LIST, 60, SubForm.TYPE_COMBINATION_DETAIL };
		string[] first = { "▶キャベツ", "▶民家", "▶ノブオ", "▶土の巻", "▶春野菜" };
		for(int i = 0; i < 5; i++) {
			h.MainMenu();
			h.Key(DOWN, DOWN, DOWN, DOWN, OK);
			for(int j = 0; j < i; j++) h.Key(DOWN);
			h.Key(OK);
			Assert.Equal(types[i], h.Top.type_);
			Assert.True(h.Shows(first[i]));
			if(i == 0) {
				Assert.True(h.Shows("スイカ"));
				h.Key(DOWN);
				Assert.True(h.Shows("▶トマト"));
			}
			// Only the found combinations.
			Assert.False(h.Shows("夏野菜"));
			h.Key(SOFT2);
		}
		// Up twice from entry 0 wraps to entry 3, the bible list (type 60); with save_.ints[21] at
		// 2 it gives a dialog instead.
		h.Data.save_.ints[21] = 2;
		h.MainMenu();
		h.Key(DOWN, DOWN, DOWN, DOWN, OK, UP, UP, OK);
		Assert.True(h.Shows("バイブルがありません"));
	}

	[Fact]
	public void SystemMenuEntries() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		// Three ups from entry 0 wrap to the entry just before quit and title; two oks bring up
		// the full-version notice.
		h.Key(UP, OK, UP, UP, UP, OK, OK);
		Assert.True(h.Shows("正式版でご利用頂けます!!"));
		Canvas.lastUrl_ = null;
		h.Key(OK, SOFT1);
		Assert.Equal(GameDefines.URL_SITE, Canvas.lastUrl_);
		// Two downs reach the title entry; left picks はい, ok returns to the title, and NewGame
		// below starts again.
		h.Key(DOWN, DOWN, OK, LEFT, OK, 0);
		Assert.True(h.Shows("決定キーでスタート"));
		h.NewGame();
		int[] types = { 8, 6, 7 };
		for(int i = 0; i < 3; i++) {
			h.MainMenu();
			h.Key(UP, OK);
			Assert.Equal(4, h.Top.type_);
			for(int j = 0; j < i; j++) h.Key(DOWN);
			h.Key(OK);
			Assert.Equal(types[i], h.Top.type_);
			h.Key(0, 0, SOFT2);
			Assert.Null(h.Top);
		}
		Assert.True(File.Exists(Path.Combine(h.Dir, "save.dat")));
		h.MainMenu();
		// With はい on the quit dialog, that frame still returns true; the next frame, with no form
		// left, returns false.
		Assert.True(h.Key(UP, OK, UP, UP, OK, LEFT, OK));
		Assert.False(h.Key(0));
	}

	[Fact]
	public void DialogsSetResultAndClose() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		h.Key(UP, OK, UP, UP, OK);
		SubForm d = h.Top;
		Assert.Equal(1, d.type_);
		// Right keeps select_ at 0 and left sets it to 1; ok then makes result_ 1 while the system
		// menu stays on top.
		h.Key(RIGHT);
		Assert.Equal(0, d.select_);
		h.Key(LEFT);
		Assert.Equal(1, d.select_);
		h.Key(OK);
		Assert.Equal(1, d.result_);
		Assert.Equal(4, h.Top.type_);
		// 研究所 in the catalogue asks to open the site (type 12).
		h.Key(SOFT2, SOFT2);
		h.MainMenu();
		// Six oks read the catalogue's first talk and two idle frames pass; left wraps to the last
		// tab's right column, and two downs reach 研究所.
		h.Key(OK, OK, OK, OK, OK, OK, OK, 0, 0, LEFT, DOWN, DOWN, OK);
		Assert.Equal(12, h.Top.type_);
		Assert.True(h.Shows("研究所は正式版で"));
		// いいえ is the default; left picks はい.
		Canvas.lastUrl_ = null;
		h.Key(OK);
		Assert.Null(Canvas.lastUrl_);
		h.Key(OK, LEFT, OK);
		Assert.Equal(GameDefines.URL_SITE, Canvas.lastUrl_);
		Assert.Equal(15, h.Top.type_);
	}

	[Fact]
	public void TalkTypesPagesAndFollowsItsChain() {
		using Harness h = new Harness();
		h.NewGame();
		h.Data.save_.ints[8] = 2;
		h.MainMenu();
		h.Key(OK, 0);
		Assert.Contains("建", h.App.GetTexts());
		h.Key(OK);
		Assert.True(h.Shows("左右でページを切り替えます。"));
		h.Key(OK, OK);
		Assert.True(h.Shows("建てたいものを選んで"));
		// The next record speaks as the character of save slot 8.
		h.Key(OK, OK);
		Assert.True(h.Shows("よーし、建ててみよう!!") && h.Shows("ハナコ"));
		h.Key(OK);
		Assert.Equal(15, h.Top.type_);
	}

	[Fact]
	public void EventTurnsPagesOnlyAfter17Frames() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		h.Key(DOWN, OK, OK);
		Assert.Equal(5, h.Top.type_);
		// The form opened on the last ok, so 15 idle frames plus this ok make 16 frames, one too
		// few, and the page stays.
		h.Wait(15);
		h.Key(OK);
		Assert.True(h.Shows("アイテムがありません。"));
		// This is the 17th frame, so ok now turns to page 2.
		h.Key(OK);
		Assert.True(h.Shows("アイテムは施設で"));
		h.Wait(15);
		h.Key(OK);
		Assert.Equal(5, h.Top.type_);
		h.Key(OK);
		Assert.Equal(SubForm.TYPE_ITEM_MENU, h.Top.type_);
	}

	[Fact]
	public void MenuCursorWrapsAndBackClosesOneMenu() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		// Up from entry 0 wraps to 5, the last of six; down wraps back to 0.
		h.Key(UP);
		Assert.Equal(5, h.Top.select_);
		h.Key(DOWN);
		Assert.Equal(0, h.Top.select_);
		h.Key(DOWN, OK);
		SubForm sub = h.Top;
		// Back sets the submenu's result_ to -1 and shows the main menu, type 2; a second back
		// closes that too.
		h.Key(SOFT2);
		Assert.Equal(-1, sub.result_);
		Assert.Equal(2, h.Top.type_);
		h.Key(SOFT2);
		Assert.Null(h.Top);
	}

	[Fact]
	public void SystemDialogsActOnlyOnHai() {
		using Harness h = new Harness();
		h.NewGame();
		h.MainMenu();
		// Quit dialog: back gives -1, then いいえ (the default); the title dialog: いいえ.
		h.Key(UP, OK, UP, UP, OK);
		SubForm d = h.Top;
		h.Key(SOFT2, 0);
		Assert.Equal(-1, d.result_);
		Assert.Equal(4, h.Top.type_);
		h.Key(OK, OK, 0);
		Assert.Equal(4, h.Top.type_);
		h.Key(DOWN, OK, OK, 0);
		Assert.Equal(4, h.Top.type_);
		// Both backs close the menus, and the game's first drawn text is then the week and money
		// line.
		Assert.True(h.Key(SOFT2, SOFT2, 0));
		Assert.Equal("第1週 3,000円", h.App.GetTexts()[0]);
	}

	[Fact]
	public void HudBannersFollowTheirWeeks() {
		using Harness h = new Harness();
		h.NewGame();
		// After 6 weeks the boom (4 weeks) and the investment (6 weeks left) are over.
		h.Wait(120);
		h.MainMenu();
		Assert.DoesNotContain("キャベツﾌﾞｰﾑ到来", h.App.GetTexts());
		Assert.Single(h.App.GetTexts(), "投資");
		h.Data.save_.ints[40] = 1;
		h.Data.save_.ints[41] = 2;
		h.Key(0);
		Assert.Contains("キャベツ価格ﾀﾞｳﾝ", h.App.GetTexts());
	}
}
