/*
 * Records or reads back state on each FixedUpdate call, with subclasses supplying the work through
 * the _Internal hooks. Setting PlayType picks the action, and FixedUpdate runs
 * FixedUpdate_Internal before that action.
 */
using UnityEngine;
using System;

public class IReplayable {
	protected PlayType playType;
	
	protected Action updateBehaviour;
	
	public IReplayable() {
	}
	
	~IReplayable() {
	}
	
	public PlayType PlayType {
		set { 
			playType = value;
			
			// Backward, Stopped and Forward all map to Read, so Read_Internal can tell them apart
			// only through playType.
			switch(playType) {
			case PlayType.Backward :
				updateBehaviour = Read;
				break;
			case PlayType.Stopped :
				updateBehaviour = Read;
				break;
			case PlayType.Forward :
				updateBehaviour = Read;
				break;
			case PlayType.Recording :
				updateBehaviour = Record;
				break;
			case PlayType.Paused :
				updateBehaviour = Pause;
				break;
			}
		}
	}
	
	public void InitReader() {
		InitReader_Internal();
	}
	
	public void ResetReader() {
		ResetReader_Internal();
	}
	
	public void FixedUpdate(float currentTime) {
		FixedUpdate_Internal(currentTime);
		
		// Stays null until PlayType is first set, so only FixedUpdate_Internal runs before then.
		if(updateBehaviour != null) {
			updateBehaviour();
		}
	}
	
	public virtual void Update() {
	}
	
	public virtual void LateUpdate() {
	}
	
	public void Read() {
		Read_Internal();
	}
	
	public void Record() {
		Record_Internal();
	}
	
	public void Pause() {
	}
	
	protected virtual void InitReader_Internal() {
	}
	
	protected virtual void ResetReader_Internal() {
	}

	protected virtual void FixedUpdate_Internal(float currentTime) {
	}
	
	protected virtual void Read_Internal() {
	}
	
	protected virtual void Record_Internal() {
	}
}
