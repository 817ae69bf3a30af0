/*
 * Picks a random discountable item category by fixed integer weights. Each GetItem call keeps only
 * the requested categories and rewrites the shared cumulative array with their running sums.
 * ExtractItem then draws a number below the total and maps the first larger sum back to a key.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

public class DiscountItemsProbability
{
	private Dictionary<string, int> itemsProb;
	private int[] cumulativeProb; 

	public DiscountItemsProbability()
	{
		itemsProb = new Dictionary<string, int>() { 
			{"FootballShoes", 30}, 
			{"ShinGuards", 10}, 
			{"KinesioTaping", 10}, 
			{"Medikit", 20}, 
			{"PageStaffPersonalMentorContent", 5}, 
			{"PageStaffPersonalTrainerContent", 5}, 
			{"PageStaffPersonalCoachContent", 5} 
		};
		// The array is sized to the full table, so any filtered subset fits; slots past the subset
		// stay at zero.
		cumulativeProb = new int[itemsProb.Count];
		CalcCumProb(ref itemsProb,ref cumulativeProb);

		//Dubug only
		ValidateProb();
	}

	private void ValidateProb() 
	{
		int validation=0;
		foreach (int val in itemsProb.Values)
			validation+=val;
	}

	public string GetItem(List<string> filteredItems)
	{
		Dictionary<string, int> filteredItemsProb = new Dictionary<string, int>();
		int removedProbability=0;

		foreach (var key in itemsProb.Keys)
		{
			//if item not found, remove its probability from the pool
			if(!filteredItems.Contains(key))
			{
				removedProbability += itemsProb[key];
			}
			else
			{
				filteredItemsProb.Add(key,itemsProb[key]);
			}
		}

		CalcCumProb(ref filteredItemsProb,ref cumulativeProb);

		string item = ExtractItem(ref filteredItemsProb,ref cumulativeProb);

		return item;
	}
	

	private string ExtractItem(ref Dictionary<string, int> prob,ref int[] arr)
	{
		int max = Mathf.Max(arr);
		// Unity's int Range excludes max. With sums 30,40,50,70,75,80,85, rnd is 0..84, and rnd 35
		// first falls below 40, giving index 1. Zero tail slots never match because rnd is never
		// negative.
		int rnd = Random.Range(0, max);
		int i=0;
		
		int j=0;
		string result = string.Empty;

		for (i=0;i<arr.Length;i++)
		{
			if(rnd<arr[i])
			{
				j=i;
				break;
			}
		}
		i=0;
		// Keys enumerate in the same order as the Values that CalcCumProb summed, so position j
		// names the drawn key. With no keys the result stays empty.
		foreach (var key in prob.Keys)
		{
			if(j==i)
			{
				result =key;
				break;
			}
			i++;
		}
		return result;
	}

	//array with cumulative probabilities for being chosen
	private void CalcCumProb(ref Dictionary<string, int> prob,ref int[] arr)
	{
		int sum=0;
		int i =0;
		for(int k=0;k<arr.Length;k++)
		{
			arr[k]=0;
		}
		foreach (var val in prob.Values)
		{
			sum += val;
			arr[i]=sum;
			i++;
		}
	}

	//Check if a given item can be discounted
	public bool HasItemToDiscount(string key)
	{
		return itemsProb.ContainsKey(key);
	}

	~DiscountItemsProbability()
	{
		cumulativeProb = null;
		itemsProb.Clear();
		itemsProb = null;
	}
}
