using bririlin.unity.ui;
namespace data {
	/// <summary>A building, field or road that the catalogue offers.</summary>
	public class ChipModel {
		public int id_, category_, type_, price_, flag_, crop_ = -1, company_ = -1, width_ = 1, height_ = 1;
		public int popular_, appeal_, state_ = 1, frame_, chipItemIndex_;
		public int[] chipItems_ = new int[0];
		public bool new_ = true;
		public string name_;
		public bool Check(int bit) { return (flag_ & bit) != 0; }
		public int GetWidthNum() { return width_; }
		public int GetHeightNum() { return height_; }
	}
	public class CropData {
		public int id_, upPrice_, upQuantity_, upTaste0_, upTaste1_, upTaste2_, upTaste3_;
		public string name_;
	}
	/// <summary>A person: flag 1 can be employed, 2 is kept in the records, 4 is a robot.</summary>
	public class Character {
		public int id_, flag_, talk_ = -1, height_;
		public string name_;
		public bool Check(int bit) { return (flag_ & bit) != 0; }
		public string GetName() { return name_; }
		public void Draw(Graphics g, int x, int y, int pose, int frame) { }
		public void DrawBustup(Graphics g, int x, int y) { }
	}
	public class CompanyData {
		public int id_, chara_;
		public string name_;
	}
	/// <summary>A company's request; state 1 is open.</summary>
	public class RequestData {
		public int id_, company_, state_, progress_;
		public int GetTotalProgress() { return progress_; }
	}
	/// <summary>An investment; state 1 can be started, 2 is under way.</summary>
	public class InvestData {
		public int id_, state_, week_, restWeek_;
		public string name_;
	}
	public class ItemData {
		public int id_, num_;
		public bool createOk_;
		public string name_;
	}
	/// <summary>A crop combination; state 1 is found.</summary>
	public class Combination {
		public int state_;
		public string name_;
	}
	public class BibleData {
		public string name_;
	}
	public class EventLog {
		public int type_, icon_;
		public long value_;
		public string name_;
	}
	public class Factory {
		public int[] elements_ = new int[2];
	}
	/// <summary>The crop improvement under way, and its building.</summary>
	public class Improvement {
		public city.Building building_;
	}
}
