/*
 * Builds one grid row per sub-quest of a ticket quest and refreshes rows as gameplay events
 * arrive. Init must run before OnEventReceived. It fills questItems in the same index order that
 * GetQuest uses, and OnEventReceived relies on that order to pair each quest with its row.
 * Activation and deactivation only toggle the GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UIMenu
{
	public class TicketQuestMenuContent : IMenuContent
	{
		[SerializeField] private UIGrid 				grid;
		public GameObject 				questItemGO;
		
		private ITicketQuest 			currentTicketQuest;
		private List< QuestItemUI >  	questItems;
		
		public void Init(ITicketQuest icurrentTicketQuest)
		{
			currentTicketQuest = icurrentTicketQuest;
			questItems = new List< QuestItemUI >();
			
			for(int i=0;i<currentTicketQuest.GetCount();++i)
			{
				questItemGO 	= UnityEngine.Object.Instantiate(questItemGO) as GameObject;
				questItemGO.transform.parent = grid.transform;
				// Scale and position are reset after reparenting so that the grid's own layout
				// decides where the row sits.
				questItemGO.transform.localScale = Vector3.one;
				questItemGO.transform.localPosition = Vector3.zero;
				
				QuestItemUI item = questItemGO.GetComponent< QuestItemUI >();
				ITicketQuest ticket = currentTicketQuest.GetQuest(i);
				
				item.TitleQuestText = ticket.GetShortQuestTitle();
				item.GoalQuest 		= ticket.GetQuestGoal();
				
				questItems.Add(item);
				item.Init();
			}
			Vector3 position = grid.transform.localPosition;
			// Raises the grid by one cell for each row beyond the first. For example, 3 quests
			// with cellHeight 40 raise it by 80, and a single quest leaves it unmoved.
			position.y +=  grid.cellHeight*(currentTicketQuest.GetCount()-1);
			grid.transform.localPosition = position;
			// Asks the grid to lay out its new children again.
			grid.repositionNow = true;
		}
		
		protected override void InternalInitialize()
		{
		}
							
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
						
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "TicketQuestMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}
	
		
		public void OnEventReceived(ActionMonitor.EventStats eventInfo)
		{
			for(int i=0;i<currentTicketQuest.GetCount();++i)
			{
				// The direct cast throws if a sub-quest is not a TicketQuestBase.
				TicketQuestBase currentEvent = (TicketQuestBase)currentTicketQuest.GetQuest(i);
				if(currentEvent.CheckEventReceived(eventInfo))
				{
					// Only rows whose quest reports the event are refreshed.
					questItems[i].UpdateUI();
				}
			}
		}
		
		
		public override void Dealloc()
		{
			questItemGO = null;
			currentTicketQuest = null;
			questItems = null;
			base.Dealloc();		
		}
	}
}
