using System;
using FootballManagement;

namespace GameLogic
{
	/// <summary>
	/// The main player's wallet, credits and consumables, as the career data holds them.
	/// </summary>
	public static class GameInfo
	{
		static Player MainPlayer { get { return ManagementDataManager.GetInstance().MainPlayer; } }

		#region Single player
		/// <summary>
		/// A game can be played when the credits cover its cost.
		/// </summary>
		public static bool CanPlaySinglePlayer()
		{
			return MainPlayer.Data.Stats.credits >= ManagementDataManager.GetInstance().CreditsPerPlay;
		}

		/// <summary>
		/// Takes the cost of one game from the credits.
		/// </summary>
		public static void RemoveStatOnPlaySinglePlayer()
		{
			if(CanRemoveCredits) { MainPlayer.Data.Stats.credits -= ManagementDataManager.GetInstance().CreditsPerPlay; }
		}

		/// <summary>
		/// True when a game costs credits; with a free game nothing is removed (and nothing animates).
		/// </summary>
		public static bool CanRemoveCredits
		{
			get { return ManagementDataManager.GetInstance().CreditsPerPlay > 0; }
		}
		#endregion

		#region Money
		public static bool HasMoney(int amount) { return MainPlayer.Data.Stats.money >= amount; }

		public static void RemoveMoney(int amount) { MainPlayer.Data.Stats.money -= amount; }

		public static int GetMoney() { return MainPlayer.Data.Stats.money; }
		#endregion

		#region Gold
		public static bool HasGold(int amount) { return MainPlayer.Data.Stats.gold >= amount; }

		public static void RemoveGolds(int amount) { MainPlayer.Data.Stats.gold -= amount; }
		#endregion

		#region Items
		/// <summary>
		/// Whether the main player owns the item whose id hashes to itemHash.
		/// </summary>
		public static bool HasItem(int itemHash) { return MainPlayer.Data.HasItem(itemHash); }
		#endregion

		#region Consumables
		/// <summary>
		/// The consumable whose id hashes to consumableHash, or null.
		/// </summary>
		public static ConsumableData GetConsumable(int consumableHash)
		{
			return ManagementDataManager.GetInstance().Consumables.Find(c => c.ID.GetHashCode() == consumableHash);
		}

		/// <summary>
		/// Whether the main player owns at least one of the consumable whose id hashes to consumableHash.
		/// </summary>
		public static bool HasConsumable(int consumableHash)
		{
			ConsumableData consumable = GetConsumable(consumableHash);
			int count;
			return consumable != null && MainPlayer.Data.consumables.TryGetValue(consumable.ID, out count) && count > 0;
		}

		public static void AddConsumable(ConsumableData consumable, int quantity)
		{
			int count;
			MainPlayer.Data.consumables.TryGetValue(consumable.ID, out count);
			MainPlayer.Data.consumables[consumable.ID] = count + quantity;
		}

		/// <summary>
		/// Spends one owned consumable and applies it: a drink adds energy, a medikit heals injury weeks.
		/// False when none is owned.
		/// </summary>
		public static bool UseConsumable(int consumableHash)
		{
			ConsumableData consumable = GetConsumable(consumableHash);
			int count;
			if(consumable == null || !MainPlayer.Data.consumables.TryGetValue(consumable.ID, out count) || count <= 0) { return false; }
			MainPlayer.Data.consumables[consumable.ID] = count - 1;
			if(consumable.Type == ConsumableType.Drink) { MainPlayer.AddEnergy(consumable.Value); }
			else { MainPlayer.Heal(consumable.Value); }
			return true;
		}

		public static bool CanAddEnergy() { return MainPlayer.Data.Stats.energy < Player.MAX_ENERGY; }

		public static bool CanUseMedikit() { return MainPlayer.Data.Stats.injuryLevel > 0; }
		#endregion
	}
}
