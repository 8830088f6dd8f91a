using data;
namespace game {
	/// <summary>A field on the map: its model and its water.</summary>
	public class Block {
		public ChipModel crop_;
		public city.MapChip mapchip_;
		public int water_ = 60;
		public int GetWater() { return water_; }
	}
	/// <summary>A person on the farm: type 0 a resident, 5 an insect.</summary>
	public class Human {
		public int type_, frame_, body_, face_;
		public float x_, y_;
		public int[] equipment_ = { -1, -1 };
		public Character character_;
		public city.Building home_;
		public string GetName() { return character_ == null ? string.Empty : character_.name_; }
		public Character GetCharacter() { return character_; }
	}
}
