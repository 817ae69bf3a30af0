using System;
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

/// <summary>
/// Discount manager. Implements the observer pattern
/// </summary>
public class DiscountManager: IObservable<DiscountManager>, SmLoader, SmSaver, LoaderAndSaver
{
	/// <summary>
	/// Discount info
	/// Contains the categoryID, itemKey and discountValue
	/// </summary>
	public struct DiscountInfo
	{
		public string itemCategoryID;
		public string itemID;
		public string discountItemKey;
		public string itemContentId;

		public float moneyDiscount;
		public float goldDiscount;
	}

	/// <summary>
	/// Item info.
	/// Contains all the information to an item which may be discounted
	/// </summary>
	public class ItemInfo
	{
		private string itemCategoryID;
		private string discountItemKey;
		private string itemID;
		private string itemContentId;

		private int moneyPrice;
		private int goldPrice;

		private readonly string discountKey = "discount";

		private PlayerItemData playerItemData;
		private ConsumableData consumableData;
		public ItemInfo(string itemcat,PlayerItemData pd, string itemContentId)
		{
			this.itemCategoryID =itemcat;
			this.discountItemKey = discountKey+this.itemCategoryID;
			this.itemID=pd.ID;
     		this.playerItemData =pd;
			this.itemContentId = itemContentId;
		}
		public ItemInfo(string itemcat,ConsumableData cd, string itemContentId)
		{
			this.itemCategoryID =itemcat;
			this.itemID=cd.ID;
			this.discountItemKey = discountKey+this.itemCategoryID;
			this.consumableData =cd;
			this.itemContentId = itemContentId;
		}

		public ItemInfo(string itemcat, string itemContentId, int moneyPrice, int goldPrice)
		{
			this.itemCategoryID =itemcat;
			this.discountItemKey = discountKey+this.itemCategoryID;
			this.moneyPrice = moneyPrice;
			this.goldPrice = goldPrice;
			this.itemContentId = itemContentId;
		}

		public string GetCategoryID()
		{
			return itemCategoryID;
		}
		
		public string GetDiscountItemKey()
		{
			return discountItemKey;
		}

		public string GetItemID()
		{
			return itemID;
		}

		public string GetItemContentId()
		{
			return itemContentId;
		}

		public int GetMoney()
		{
			if (playerItemData != null)
			{
				return playerItemData.MoneyPrice;
			}
			if (consumableData != null)
			{
				return consumableData.MoneyPrice;
			}
			return moneyPrice;
		}
		
		public int GetGold()
		{
			if (playerItemData != null)
			{
				return playerItemData.GoldPrice;
			}
			if (consumableData != null)
			{
				return consumableData.GoldPrice;
			}
			return goldPrice;
		}
	}

	/// <summary>
	/// Unsubscriber to observer, pattern
	/// </summary>
	private class Unsubscriber : IDisposable
	{
		private List<IObserver<DiscountManager>> _observers;
		private IObserver<DiscountManager> _observer;
		
		public Unsubscriber(List<IObserver<DiscountManager>> observers, IObserver<DiscountManager> observer)
		{
			_observer = observer;
			_observers = observers;
		}
		
		public void Dispose()
		{
			if (_observer != null && _observers.Contains(_observer))
			{
				_observers.Remove(_observer);
			}
		}
	}

	//The disccount value
	private const float discountVal = 0.5f;

	//Temporal list for storing which item categories can be discounted
	private List<string> filteredItemsCategoty;

	//Current discount item info
	public DiscountInfo discountInfo;

	//List which will hold all the observers
	private List<IObserver<DiscountManager>> observers;

	//Items which can be discounted
	private Dictionary<string, List<ItemInfo>> items;

	//Probability of a certain item to be chosen
	private DiscountItemsProbability itemProbability;
	/// <summary>
	/// Singleton reached through GetInstance. It picks a half-price item after a random number of
	/// completed matches and notifies observers.
	/// </summary>
	private DiscountManager()
	{
		items = new Dictionary<string, List<ItemInfo>>();
		observers = new List<IObserver<DiscountManager>>();
		itemProbability = new DiscountItemsProbability();
		filteredItemsCategoty = new List<string>();
	}

	private static DiscountManager discountManager=null;
	
	/// <summary>
	/// Handles the on main player change event.
	/// Will load all the possible items from ItemsShopCategoryInfo.json
	/// </summary>
	private void HandleOnMainPlayerChange() 
	{
		//Events
		ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;

		//Reset the match counter
		ResetMatchCounter();

		//Init the dirscount item(s)
		LoadingItems();
	}

	/// <summary>
	/// Handles the on completed match event
	/// </summary>
	/// <param name="simulationType">Simulation type.</param>
	/// <param name="match">Match.</param>
	private void HandleOnCompletedMatch(MatchSimulationType simulationType, Match match) 
	{
		// The counter is decremented once per completed match. Reaching -1 starts a new random
		// countdown, so an offer is only possible while it stays at 0.
		matchCounter--;
		if(matchCounter == -1)
		{
			ResetMatchCounter();
		}
	}
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static DiscountManager GetInstance(){
		if(discountManager == null){
			discountManager = new DiscountManager();
		}
		return discountManager ;	
	}

	#region observer pattern

	private void NotifyObservers()
	{
		for(int i=0;i<observers.Count;i++)
		{
			observers[i].OnNext(this);
		}
	}

	public IDisposable Subscribe(IObserver<DiscountManager> observer)
	{
		//Store for later use
		observers.Add(observer);

		//Return the unsubscriber object
		return(new Unsubscriber(observers, observer));
	}

	#endregion

	/// <summary>
	/// Gets the discount info.
	/// </summary>
	/// <param name="discount">Contains discouunt info.</param>
	/// <param name="itemInfo">Item info.</param>
	private void GetDiscount(ref DiscountInfo discount,ItemInfo itemInfo)
	{
		discount.itemCategoryID=itemInfo.GetCategoryID();
		discount.itemID=itemInfo.GetItemID();
		discount.itemContentId=itemInfo.GetItemContentId();
		// Only money is discounted, at half price; gold gets no discount.
		discount.moneyDiscount=discountVal;
		discount.discountItemKey=itemInfo.GetDiscountItemKey();
		discount.goldDiscount=0;
	}

	/// <summary>
	/// Determines whether this instance can generate discount.
	/// </summary>
	/// <returns><c>true</c> if this instance can generate discount; otherwise, <c>false</c>.</returns>
	public bool CanGenerateDiscount()
	{
		// A discount is only offered once the match countdown has reached zero or below.
		if (matchCounter>0)
		{
			return false;
		}
		FilteredItems();
		return (filteredItemsCategoty.Count>0);
	}

	/// <summary>
	/// Generates the discount.
	/// </summary>
	public void GenerateDiscount()
	{
		// Callers must check CanGenerateDiscount first, since FindItem relies on the filtered list
		// that it fills.
		ItemInfo itemFound=FindItem();
		GetDiscount(ref discountInfo,itemFound);
		
		NotifyObservers();
	}
	
	/// <summary>
	/// Resets the match counter.
	/// </summary>
	public void ResetMatchCounter()
	{
		// Unity's int Random.Range excludes the max, so the countdown is 7 to 14 matches.
		matchCounter = UnityEngine.Random.Range(minMatchOffer,maxMatchOffer);
	}
	
	/// <summary>
	/// Finds the item to be discounted
	/// </summary>
	/// <returns>The item.</returns>
	private ItemInfo FindItem()
	{
		string CategoryID= itemProbability.GetItem(filteredItemsCategoty);

		List<ItemInfo> infos=this.items[CategoryID];
		int index=0;

		// Always takes the first item in the chosen category; every stored list has at least one
		// entry.
		ItemInfo item =infos[index];

		return item;
	}

	//Check which items can be discounted by the player
	private void FilteredItems()
	{
		filteredItemsCategoty.Clear();

		int playerMoney = GameLogic.GameInfo.GetMoney();
		foreach( var itemCat in items.Values)
		{
			ItemInfo item=itemCat[0];
			float moneyPrice=item.GetMoney();
			// The half price is truncated toward zero, so a price of 101 gives 50.
			int discountMoneyPrice=(int)(moneyPrice*discountVal);
			string categoryID = item.GetCategoryID();
			// A category qualifies only when the player cannot afford even its half price and it
			// has a weight in DiscountItemsProbability.
			if (playerMoney<(discountMoneyPrice) && itemProbability.HasItemToDiscount(categoryID))
			{
				filteredItemsCategoty.Add(item.GetCategoryID());
			}
		}
	}

	//Initialize all the items
	private void LoadingItems()
	{
		if (ManagementDataManager.GetInstance().MainPlayer!=null)
		{
			//happens if this method is called twice
			items.Clear();
			ItemsShopCategoryInfo itemShopCatInfo=new ItemsShopCategoryInfo();
			itemShopCatInfo.Load();
			
			int max = itemShopCatInfo.itemsCategoryInfo.Count;
			
			for(int i=0;i < max;i++)
			{
				SetInfo(itemShopCatInfo,i);
			}
		}
	}
	
	/// <summary>
	/// Sets the info.
	/// Sets what items can be discounted and which not to avoid processing past matches
	/// </summary>
	/// <param name="catInfo">Cat info.</param>
	/// <param name="index">Index.</param>
	private void SetInfo(ItemsShopCategoryInfo catInfo, int index)
	{
		// Enum.Parse throws if the JSON type string does not name an enum member.
		PlayerItemType typeCat = (PlayerItemType)Enum.Parse(typeof( PlayerItemType ),catInfo.itemsCategoryInfo[index].categoryType);
		
		if (typeCat == PlayerItemType.Consumable)
		{
			ConsumableType type = (ConsumableType)Enum.Parse(typeof( ConsumableType ),catInfo.itemsCategoryInfo[index].itemType);
			if(ConsumablesUtils.ConsumableTypeIsEquippable(type))
			{
				List<ConsumableData> consumablesList = ManagementDataManager.GetInstance().GetConsumablesByType(type);
				InitializeItemShopConsumable(catInfo,consumablesList,index);
			}
		}
		else if(typeCat == PlayerItemType.Item)
		{
			List<PlayerItemData> itemPlayerItemList = ManagementDataManager.GetInstance().GetPlayerItemsByType((ItemType)Enum.Parse(typeof( ItemType ),catInfo.itemsCategoryInfo[index].itemType));
			InitializePlayerShopItem(catInfo,itemPlayerItemList,index);
		}
	}

	/// <summary>
	/// Initializes the item shop.
	/// </summary>
	/// <param name="catInfo">Cat info.</param>
	/// <param name="consumablesList">Consumables list.</param>
	/// <param name="index">Index.</param>
	private void InitializeItemShopConsumable(ItemsShopCategoryInfo catInfo,List<ConsumableData> consumablesList, int index)
	{
		if (consumablesList.Count > 0)
		{
			List<ItemInfo> listOfItems = new List<ItemInfo>();
			string key=string.Empty;
			for (int j=0; j < consumablesList.Count; j++)
			{
				// Items the player already owns are skipped, and a category is stored only if at
				// least one unowned item remains.
				bool hasConsumable = GameLogic.GameInfo.HasConsumable(consumablesList[j].ID.GetHashCode());
				key = catInfo.itemsCategoryInfo[index].itemType;
				if(!hasConsumable)
				{
					listOfItems.Add(
						new ItemInfo( catInfo.itemsCategoryInfo[index].itemType 
						       ,consumablesList[j] 
						       ,catInfo.itemsCategoryInfo[index].itemShopContentId
						      )
						);
				}
			}
			if(listOfItems.Count>0)
				items[key]= listOfItems;
		}
	}

	/// <summary>
	/// Initializes the items.
	/// </summary>
	/// <param name="catInfo">Cat info.</param>
	/// <param name="itemPlayerItemList">Item player item list.</param>
	/// <param name="index">Index.</param>
	private void InitializePlayerShopItem(ItemsShopCategoryInfo catInfo, List<PlayerItemData> itemPlayerItemList, int index)
	{
		if (itemPlayerItemList.Count > 0)
		{
			List<ItemInfo> listOfItems = new List<ItemInfo>();
			string key=string.Empty;
			for (int j=0;j < itemPlayerItemList.Count; j++)
			{
				bool hasItem = GameLogic.GameInfo.HasItem(itemPlayerItemList[j].ID.GetHashCode());
				key = catInfo.itemsCategoryInfo[index].itemType;
				if(!hasItem)
				{
					listOfItems.Add(
						new ItemInfo( catInfo.itemsCategoryInfo[index].itemType 
						             ,itemPlayerItemList[j] 
						             ,catInfo.itemsCategoryInfo[index].itemShopContentId
					)
					);
				}
			}
			if(listOfItems.Count>0)
				items[key]=listOfItems;
		}
	}

	/// <summary>
	/// Adds (or replaces) the items of a category that may be discounted, e.g. a shop page's next level.
	/// </summary>
	public void AddItems(string categoryId, List<ItemInfo> categoryItems)
	{
		items[categoryId] = categoryItems;
	}

	#region initializers
	public void Initialize()
	{
		// Guards against subscribing the match and player-change handlers more than once.
		if(!_isInitialize)
		{
			_isInitialize = true;
			
			Register();
			LoadingItems();
		}
	}
	private void Register()
	{
		if(ManagementDataManager.GetInstance().MainPlayer!=null)
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
		}
		ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange ;
	}
	
	#endregion

	#region save/load

	public void DoLoad()
	{
		if(!PlayerPrefs.HasKey("saveMatchRemain"))
		{
			// With no saved value, a fresh random countdown from 7 to 14 matches is used.
			matchCounter = UnityEngine.Random.Range(minMatchOffer,maxMatchOffer);
		}
		else
		{
			matchCounter=PlayerPrefs.GetInt("saveMatchRemain");
		}
	}

	public void DoSave(string s)
	{
		PlayerPrefs.SetInt("saveMatchRemain",matchCounter);
	}

	#endregion
	
	~DiscountManager()
	{
		observers.Clear();
		discountManager = null;
		filteredItemsCategoty.Clear();
		filteredItemsCategoty=null;
	}

   /// <summary>
   /// Range of matches to play before a discount can be offered
   /// </summary>
	private readonly int minMatchOffer=7;
	private readonly int maxMatchOffer=15;
	/// <summary>
	/// Static, so the countdown is shared across instances; it is persisted through the
	/// "saveMatchRemain" PlayerPrefs key.
	/// </summary>
	static int matchCounter = 0;

#region initializer

	private bool _isInitialize = false; 
	
#endregion

	
}
