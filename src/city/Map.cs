/*
 * Keeps the farm grid: a flat array of w_*h_ chips, the list of placed buildings, a count of
 * buildings per model, and one block for each placed model that has flag bit 2. Place, Remove and
 * Move keep these in step. A chip points at its building, the building points back at its chip,
 * and a block is tied to the chip its building stands on.
 */
using java.util;
using data;
using game;
namespace city {
	/// <summary>The farm: a grid of map chips, the buildings on them and the field blocks.</summary>
	public class Map {
		/// <summary>
		/// Grid size in chips; the cursor in GameForm moves by w_ to step one row.
		/// </summary>
		public int w_, h_;
		/// <summary>
		/// One chip per cell, created once, so chip i always sits at index i and keeps that index.
		/// </summary>
		public MapChip[] chips_;
		public Vector buildings_ = new Vector();
		public Vector blocks_ = new Vector();
		/// <summary>The number of buildings placed, per model id.</summary>
		public int[] modelTable_;
		public Map(int w, int h, int models) {
			w_ = w;
			h_ = h;
			chips_ = new MapChip[w * h];
			for(int i = 0; i < chips_.Length; i++) chips_[i] = new MapChip(i);
			modelTable_ = new int[models];
		}
		/// <summary>
		/// Overwrites whatever building the chip pointed at, so callers place only on an empty
		/// chip. model.id_ must be below the model count given to the constructor.
		/// </summary>
		public Building Place(ChipModel model, int chip) {
			Building b = new Building(model, chips_[chip]);
			chips_[chip].building_ = b;
			buildings_.AddElement(b);
			modelTable_[model.id_]++;
			// Only models with flag bit 2 get a block, and only blocks are harvested in PassWeek.
			if(model.Check(2)) {
				Block block = new Block();
				block.crop_ = model;
				block.mapchip_ = chips_[chip];
				blocks_.AddElement(block);
			}
			return b;
		}
		public void Remove(Building b) {
			b.mapchip_.building_ = null;
			buildings_.RemoveElement(b);
			modelTable_[b.model_.id_]--;
			// A block is matched by its chip, so it goes with the building that stood on that
			// chip.
			for(int i = 0; i < blocks_.Size(); i++) {
				if(((Block) blocks_.ElementAt(i)).mapchip_ == b.mapchip_) blocks_.RemoveElement(blocks_.ElementAt(i));
			}
		}
		public void Move(Building b, int chip) {
			// Blocks are moved first, while b.mapchip_ still names the old chip; done after the
			// move, no block would match.
			for(int i = 0; i < blocks_.Size(); i++) {
				Block block = (Block) blocks_.ElementAt(i);
				if(block.mapchip_ == b.mapchip_) block.mapchip_ = chips_[chip];
			}
			b.mapchip_.building_ = null;
			b.mapchip_ = chips_[chip];
			chips_[chip].building_ = b;
		}
		/// <summary>
		/// Collects the buildings whose model is this exact object, in placement order.
		/// </summary>
		public Vector GetEnableBuildingList(ChipModel model) {
			Vector v = new Vector();
			for(int i = 0; i < buildings_.Size(); i++) {
				if(((Building) buildings_.ElementAt(i)).model_ == model) v.AddElement(buildings_.ElementAt(i));
			}
			return v;
		}
	}
	public class MapChip {
		public int index_, hidden_ = -1;
		public Building building_;
		public MapChip(int index) { index_ = index; }
		public Building GetBuilding() { return building_; }
		public ChipModel GetModel() { return building_ == null ? null : building_.model_; }
	}
	public class Building {
		public ChipModel model_;
		public MapChip mapchip_;
		public int flag_, constructWeek_;
		public Human resident_;
		public Building(ChipModel model, MapChip chip) { model_ = model; mapchip_ = chip; }
		public Human GetHomeResident() { return resident_; }
		public MapChip GetMapChip() { return mapchip_; }
		public int GetModelId() { return model_.id_; }
		public bool IsConstructing() { return constructWeek_ > 0; }
	}
}
