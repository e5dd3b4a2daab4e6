/*
 * Stores a player's items as counted stacks in ten separate lists, one per item category. AddItem,
 * AddItemWithAmount and RemoveItem take a unique item id, let ItemHelper split it into category
 * and numeric id, and hand off to that category's Add or Remove method. That method rebuilds the
 * unique id with ItemHelper.BuildUniqueId and passes it to private helpers that find, create, grow
 * or shrink the stack in the right list. The Get methods pair a stored stack with its item
 * definition from a DataPackage. The lists exist only after InventarGenerated has run, which the
 * constructor does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities {
    /// <summary>
    /// When read back with DataContractSerializer, which does not run the constructor, each list
    /// comes from the serialized data, so a list missing from that data stays null and the Add and
    /// Remove calls on it would throw.
    /// </summary>
    [DataContract()]
    public class Inventar {
		#region Properties
		/// <summary>
		/// As long as items enter only through the Add helpers, each list holds at most one stack
		/// per unique id, because both helpers merge into a stack found by GetStackById before
		/// creating a new one.
		/// </summary>
		[DataMember()]
		public List<InventarStack> Forschungsdokument{ get; set; }
		[DataMember()]
		public List<InventarStack> LootboxRef{ get; set; }
		[DataMember()]
		public List<InventarStack> Motivationsbonus{ get; set; }
		[DataMember()]
		public List<InventarStack> Spezialaktion{ get; set; }
		[DataMember()]
		public List<InventarStack> Spielerfaehigkeit{ get; set; }
		[DataMember()]
		public List<InventarStack> Spielsystem{ get; set; }
		[DataMember()]
		public List<InventarStack> TaktikItemDefensiv{ get; set; }
		[DataMember()]
		public List<InventarStack> TaktikItemOffensiv{ get; set; }
		[DataMember()]
		public List<InventarStack> TrainingsItem{ get; set; }
		[DataMember()]
		public List<InventarStack> ZwischenItem{ get; set; }

        /// <summary>
        /// Only the constructor sets this, to false; InventarGenerated leaves it unchanged, so
        /// clearing the lists does not reset it.
        /// </summary>
        [DataMember()]
        public bool ReceivedStartResources { get; set; }

        #endregion
		#region Construct
		/// <summary>
		/// InventarGenerated must run here, because every Add, Remove and GetStackById call
		/// iterates or changes these lists and would fail on null.
		/// </summary>
		public Inventar () {
            this.ReceivedStartResources = false;
            this.InventarGenerated();
		}
		#endregion
		#region Helper
		/// <summary>
		/// Adds one unit: a missing id gets a new stack with Count 1, and an existing stack goes,
		/// say, from 4 to 5. It always returns true; false only comes from the dispatch methods for
		/// an unknown category.
		/// </summary>
		private bool Add (List<InventarStack> list, string id) {
			var a = this.GetStackById(list, id);
			if (a == null) {
				list.Add(new InventarStack {
					ItemId = id,
					Count = 1,
				});
			}
			else {
				a.Count++;
			}
			return true;
		}
		/// <summary>
		/// The amount is not checked. A new id with amount 0 stores a stack with Count 0, and a
		/// negative amount lowers Count but never removes the stack; only Remove drops empty
		/// stacks.
		/// </summary>
		private bool AddWithAmount (List<InventarStack> list, string id, int amount) {
			var a = this.GetStackById(list, id);
			if (a == null) {
				list.Add(new InventarStack {
					ItemId = id,
					Count = amount,
				});
			}
			else {
				a.Count += amount;
			}
			return true;
		}
		/// <summary>
		/// Returns false when the id has no stack. Otherwise it takes one unit away and drops the
		/// stack once Count reaches 0 or below. For example, Count 1 becomes 0, the stack is
		/// removed, and a second call for the same id returns false.
		/// </summary>
		private bool Remove (List<InventarStack> list, string id) {
			var a = this.GetStackById(list, id);
			if (a == null) {
				return false;
			}
			a.Count--;
			if (a.Count <= 0) {
				list.Remove(a);
			}
			return true;
		}
		/// <summary>
		/// Linear scan that returns the first stack whose ItemId matches by ordinal, case-sensitive
		/// string equality, or null if none matches.
		/// </summary>
		private InventarStack GetStackById (List<InventarStack> list, string id) {
			InventarStack ret = null;
			foreach (var x in list) {
				if (x.ItemId == id) {
					ret = x;
					break;
				}
			}
			return ret;
		}
        #region Public

        /// <summary>
        /// nachdem der nutzer und club in die datenbank geschrieben wird, muss das Inventar initalisiert werden.
        /// </summary>
        public void InventarGenerated() {
            // Replaces all ten lists with new empty ones, so calling this on a filled inventory
            // throws away every stack it held.
            this.Forschungsdokument = new List<InventarStack>();
            this.LootboxRef = new List<InventarStack>();
            this.Motivationsbonus = new List<InventarStack>();
            this.Spezialaktion = new List<InventarStack>();
            this.Spielerfaehigkeit = new List<InventarStack>();
            this.Spielsystem = new List<InventarStack>();
            this.TaktikItemDefensiv = new List<InventarStack>();
            this.TaktikItemOffensiv = new List<InventarStack>();
            this.TrainingsItem = new List<InventarStack>();
            this.ZwischenItem = new List<InventarStack>();
        }

		/// <summary>
		/// The stored ItemId is the id rebuilt by BuildUniqueId from the parsed type and numeric
		/// id, not the string passed in. A type outside these ten categories falls through to false
		/// and changes nothing.
		/// </summary>
		public bool AddItem (string itemId) {
			var id = ItemHelper.GetId(itemId);
			var type = ItemHelper.GetItemType(itemId);
			switch (type) {
				case EntityType.Forschungsdokument: return this.AddForschungsdokument(id);
				case EntityType.LootboxRef: return this.AddLootboxRef(id);
				case EntityType.Motivationsbonus: return this.AddMotivationsbonus(id);
				case EntityType.Spezialaktion: return this.AddSpezialaktion(id);
				case EntityType.Spielerfaehigkeit: return this.AddSpielerfaehigkeit(id);
				case EntityType.Spielsystem: return this.AddSpielsystem(id);
				case EntityType.TaktikItemDefensiv: return this.AddTaktikItemDefensiv(id);
				case EntityType.TaktikItemOffensiv: return this.AddTaktikItemOffensiv(id);
				case EntityType.TrainingsItem: return this.AddTrainingsItem(id);
				case EntityType.ZwischenItem: return this.AddZwischenItem(id);
			}
			return false;
		}

		/// <summary>
		/// Same dispatch as AddItem; the amount reaches AddWithAmount unchanged, with the same
		/// handling of zero and negative values.
		/// </summary>
		public bool AddItemWithAmount (string itemId, int amount) {
			var id = ItemHelper.GetId(itemId);
			var type = ItemHelper.GetItemType(itemId);
			switch (type) {
				case EntityType.Forschungsdokument: return this.AddForschungsdokumentWithAmount(id, amount);
				case EntityType.LootboxRef: return this.AddLootboxRefWithAmount(id, amount);
				case EntityType.Motivationsbonus: return this.AddMotivationsbonusWithAmount(id, amount);
				case EntityType.Spezialaktion: return this.AddSpezialaktionWithAmount(id, amount);
				case EntityType.Spielerfaehigkeit: return this.AddSpielerfaehigkeitWithAmount(id, amount);
				case EntityType.Spielsystem: return this.AddSpielsystemWithAmount(id, amount);
				case EntityType.TaktikItemDefensiv: return this.AddTaktikItemDefensivWithAmount(id, amount);
				case EntityType.TaktikItemOffensiv: return this.AddTaktikItemOffensivWithAmount(id, amount);
				case EntityType.TrainingsItem: return this.AddTrainingsItemWithAmount(id, amount);
				case EntityType.ZwischenItem: return this.AddZwischenItemWithAmount(id, amount);
			}
			return false;
		}

		/// <summary>
		/// Returns false both for an unknown category and for an id the inventory does not hold, so
		/// callers cannot tell these cases apart.
		/// </summary>
		public bool RemoveItem(string itemId) {
			var id = ItemHelper.GetId(itemId);
			var type = ItemHelper.GetItemType(itemId);
			switch (type) {
				case EntityType.Forschungsdokument: return this.RemoveForschungsdokument(id);
				case EntityType.LootboxRef: return this.RemoveLootboxRef(id);
				case EntityType.Motivationsbonus: return this.RemoveMotivationsbonus(id);
				case EntityType.Spezialaktion: return this.RemoveSpezialaktion(id);
				case EntityType.Spielerfaehigkeit: return this.RemoveSpielerfaehigkeit(id);
				case EntityType.Spielsystem: return this.RemoveSpielsystem(id);
				case EntityType.TaktikItemDefensiv: return this.RemoveTaktikItemDefensiv(id);
				case EntityType.TaktikItemOffensiv: return this.RemoveTaktikItemOffensiv(id);
				case EntityType.TrainingsItem: return this.RemoveTrainingsItem(id);
				case EntityType.ZwischenItem: return this.RemoveZwischenItem(id);
			}
			return false;
		}

		#region Entities

        #region Item
        #region Forschungsdokument
        /// <summary>
        /// Each category repeats this pattern: Add, AddWithAmount and Remove take the numeric id
        /// and combine it with the category's EntityType. A numeric id therefore only names an item
        /// within its own category's list.
        /// </summary>
        public bool AddForschungsdokument (long id) {
			return this.Add(this.Forschungsdokument, ItemHelper.BuildUniqueId(EntityType.Forschungsdokument, id));
		}
		public bool AddForschungsdokumentWithAmount(long id, int amount) {
			return this.AddWithAmount(this.Forschungsdokument, ItemHelper.BuildUniqueId(EntityType.Forschungsdokument, id), amount);
		}
		public bool RemoveForschungsdokument (long id) {
			return this.Remove(this.Forschungsdokument, ItemHelper.BuildUniqueId(EntityType.Forschungsdokument, id));
		}
		/// <summary>
		/// Count is copied from the stack, and Item is looked up with List.Find by UniqueId; Item
		/// is null if the package has no Forschungsdokument with that id. Both package and stack
		/// are dereferenced and must not be null.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.Forschungsdokument> GetForschungsdokument (DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.Forschungsdokument>{
				Count = stack.Count,
				Item = package.Forschungsdokument.Find(x => x.UniqueId == stack.ItemId),
			};
		}
        #endregion
        #region LootboxRef
        /// <summary>
        /// LootboxRef stacks use EntityType.LootboxRef in their unique ids, so they never merge
        /// with stacks of other categories that share the numeric id.
        /// </summary>
        public bool AddLootboxRef (long id) {
			return this.Add(this.LootboxRef, ItemHelper.BuildUniqueId(EntityType.LootboxRef, id));
		}
		public bool AddLootboxRefWithAmount(long id, int amount) {
			return this.AddWithAmount(this.LootboxRef, ItemHelper.BuildUniqueId(EntityType.LootboxRef, id), amount);
		}
		public bool RemoveLootboxRef (long id) {
			return this.Remove(this.LootboxRef, ItemHelper.BuildUniqueId(EntityType.LootboxRef, id));
		}
		/// <summary>
		/// Item is null when package.LootboxRef holds no entry whose UniqueId equals stack.ItemId.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.LootboxRef> GetLootboxRef (DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.LootboxRef>{
				Count = stack.Count,
				Item = package.LootboxRef.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region Motivationsbonus
        public bool AddMotivationsbonus(long id) {
			return this.Add(this.Motivationsbonus, ItemHelper.BuildUniqueId(EntityType.Motivationsbonus, id));
		}
		public bool AddMotivationsbonusWithAmount(long id, int amount) {
			return this.AddWithAmount(this.Motivationsbonus, ItemHelper.BuildUniqueId(EntityType.Motivationsbonus, id), amount);
		}
		public bool RemoveMotivationsbonus(long id) {
			return this.Remove(this.Motivationsbonus, ItemHelper.BuildUniqueId(EntityType.Motivationsbonus, id));
		}
		/// <summary>
		/// The stack is not checked against its category, so passing a stack from another list
		/// yields its Count with a null Item.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Motivationsbonus> GetMotivationsbonus(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Motivationsbonus> {
				Count = stack.Count,
				Item = package.Motivationsbonus.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region Spezialaktion
        public bool AddSpezialaktion(long id) {
			return this.Add(this.Spezialaktion, ItemHelper.BuildUniqueId(EntityType.Spezialaktion, id));
		}
		public bool AddSpezialaktionWithAmount(long id, int amount) {
			return this.AddWithAmount(this.Spezialaktion, ItemHelper.BuildUniqueId(EntityType.Spezialaktion, id), amount);
		}
		public bool RemoveSpezialaktion(long id) {
			return this.Remove(this.Spezialaktion, ItemHelper.BuildUniqueId(EntityType.Spezialaktion, id));
		}
		/// <summary>
		/// The returned ItemInventarStack is a new object; Count is a copy of the value at call
		/// time and does not follow later changes to the stack.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spezialaktion> GetSpezialaktion(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spezialaktion>{
				Count = stack.Count,
				Item = package.Spezialaktion.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region Spielerfaehigkeit
        public bool AddSpielerfaehigkeit(long id) {
			return this.Add(this.Spielerfaehigkeit, ItemHelper.BuildUniqueId(EntityType.Spielerfaehigkeit, id));
		}
		public bool AddSpielerfaehigkeitWithAmount(long id, int amount) {
			return this.AddWithAmount(this.Spielerfaehigkeit, ItemHelper.BuildUniqueId(EntityType.Spielerfaehigkeit, id), amount);
		}
		public bool RemoveSpielerfaehigkeit(long id) {
			return this.Remove(this.Spielerfaehigkeit, ItemHelper.BuildUniqueId(EntityType.Spielerfaehigkeit, id));
		}
		/// <summary>
		/// Same lookup as the other Get methods, against package.Spielerfaehigkeit.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spielerfaehigkeit> GetSpielerfaehigkeit(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spielerfaehigkeit>{
				Count = stack.Count,
				Item = package.Spielerfaehigkeit.Find(x => x.UniqueId == stack.ItemId),
			};
		}
		#endregion
		#region Spielsystem
		public bool AddSpielsystem(long id) {
			return this.Add(this.Spielsystem, ItemHelper.BuildUniqueId(EntityType.Spielsystem, id));
		}
		public bool AddSpielsystemWithAmount(long id, int amount) {
			return this.AddWithAmount(this.Spielsystem, ItemHelper.BuildUniqueId(EntityType.Spielsystem, id), amount);
		}
		public bool RemoveSpielsystem(long id) {
			return this.Remove(this.Spielsystem, ItemHelper.BuildUniqueId(EntityType.Spielsystem, id));
		}
		/// <summary>
		/// Item is null when the package lacks a Spielsystem with the stack's unique id.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spielsystem> GetSpielsystem(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.Spielsystem>{
				Count = stack.Count,
				Item = package.Spielsystem.Find(x => x.UniqueId == stack.ItemId),
			};
		}
        #endregion
        #region TaktikItemDefensiv
        public bool AddTaktikItemDefensiv(long id) {
			return this.Add(this.TaktikItemDefensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemDefensiv, id));
		}
		public bool AddTaktikItemDefensivWithAmount(long id, int amount) {
			return this.AddWithAmount(this.TaktikItemDefensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemDefensiv, id), amount);
		}
		public bool RemoveTaktikItemDefensiv(long id) {
			return this.Remove(this.TaktikItemDefensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemDefensiv, id));
		}
		/// <summary>
		/// Lookup against package.TaktikItemDefensiv; Item is null when no entry matches.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.TaktikItemDefensiv> GetTaktikItemDefensiv(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.TaktikItemDefensiv>{
				Count = stack.Count,
				Item = package.TaktikItemDefensiv.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region TaktikItemOffensiv
        public bool AddTaktikItemOffensiv(long id) {
			return this.Add(this.TaktikItemOffensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemOffensiv, id));
		}
		public bool AddTaktikItemOffensivWithAmount(long id, int amount) {
			return this.AddWithAmount(this.TaktikItemOffensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemOffensiv, id), amount);
		}
		public bool RemoveTaktikItemOffensiv(long id) {
			return this.Remove(this.TaktikItemOffensiv, ItemHelper.BuildUniqueId(EntityType.TaktikItemOffensiv, id));
		}
		/// <summary>
		/// Lookup against package.TaktikItemOffensiv; Item is null when no entry matches.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.TaktikItemOffensiv> GetTaktikItemOffensiv(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Evmefen.Shared.Entities.Items.TaktikItemOffensiv>{
				Count = stack.Count,
				Item = package.TaktikItemOffensiv.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region TrainingsItem
        public bool AddTrainingsItem(long id) {
			return this.Add(this.TrainingsItem, ItemHelper.BuildUniqueId(EntityType.TrainingsItem, id));
		}
		public bool AddTrainingsItemWithAmount(long id, int amount) {
			return this.AddWithAmount(this.TrainingsItem, ItemHelper.BuildUniqueId(EntityType.TrainingsItem, id), amount);
		}
		public bool RemoveTrainingsItem(long id) {
			return this.Remove(this.TrainingsItem, ItemHelper.BuildUniqueId(EntityType.TrainingsItem, id));
		}
		/// <summary>
		/// Lookup against package.TrainingsItem; Item is null when no entry matches.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.TrainingsItem> GetTrainingsItem(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.TrainingsItem>{
				Count = stack.Count,
				Item = package.TrainingsItem.Find(x => x.UniqueId == stack.ItemId),
			};
        }
        #endregion
        #region ZwischenItem
        /// <summary>
        /// ZwischenItem stacks are kept in their own list, keyed by ids built with
        /// EntityType.ZwischenItem.
        /// </summary>
        public bool AddZwischenItem(long id) {
			return this.Add(this.ZwischenItem, ItemHelper.BuildUniqueId(EntityType.ZwischenItem, id));
		}
		public bool AddZwischenItemWithAmount(long id, int amount) {
			return this.AddWithAmount(this.ZwischenItem, ItemHelper.BuildUniqueId(EntityType.ZwischenItem, id), amount);
		}
		public bool RemoveZwischenItem(long id) {
			return this.Remove(this.ZwischenItem, ItemHelper.BuildUniqueId(EntityType.ZwischenItem, id));
		}
		/// <summary>
		/// Item is null when stack.ItemId matches no ZwischenItem in the package; Count still comes
		/// from the stack.
		/// </summary>
		public Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.ZwischenItem> GetZwischenItem(DataPackage package, InventarStack stack) {
			return new Evmefen.Shared.UIEntities.ItemInventarStack<Shared.Entities.Items.ZwischenItem>{
				Count = stack.Count,
				Item = package.ZwischenItem.Find(x => x.UniqueId == stack.ItemId),
			};
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#endregion
	}
}
