using System.IO;
using Xunit;
using static Harness;

public class TitleTests {
	[Fact]
	public void TitleMenuStartsLoadsAndErases() {
		using Harness h = new Harness();
		h.Key(OK);
		Assert.True(h.Shows("つづきから") && h.Shows("はじめから") && h.Shows("データ消去"));
		h.Key(OK, OK);
		Assert.Equal("第1週 3,000円", h.App.GetTexts()[0]);
		h.Data.save_.lngs[0] = 1234;
		h.Data.SaveGame();
		h.Start();
		// はじめから asks first; いいえ (the default) keeps the menu and the save.
		h.Key(OK, DOWN, OK);
		Assert.True(h.Shows("今のセーブデータに"));
		h.Key(OK);
		Assert.Equal(13, h.Top.type_);
		// つづきから loads the save.
		h.Key(UP, OK, 0);
		Assert.Equal("第1週 1,234円", h.App.GetTexts()[0]);
		h.Start();
		// データ消去 with はい deletes it.
		h.Key(OK, DOWN, DOWN, OK, LEFT, OK, 0, 0);
		Assert.False(File.Exists(Path.Combine(h.Dir, "save.dat")));
		// はじめから with はい starts a new game with its letter.
		h.Key(OK, DOWN, OK, LEFT, OK, 0, 0);
		Assert.True(h.Shows("ミノル様へ"));
	}
}
