using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game components, by their StaticConf.GameComponentsID: each lives on a child object of the
/// GameplayManager named after its class. They are made in Awake in this order, so one finds those
/// made before it (FootballGameEvents hooks the ActionController).
/// </summary>
public class GameplayComponents : MonoBehaviour {

	static GameplayComponents instance;

	readonly Dictionary<uint, Component> components = new Dictionary<uint, Component>();

	public static GameplayComponents Instance { get { return instance; } }

	void Awake() {
		instance = this;
		Add<CommandScheduler>(StaticConf.GameComponentsID.Scheduler);
		Add<ActionController>(StaticConf.GameComponentsID.ActionController);
		Add<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		Add<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector);
		Add<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
		Add<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
		Add<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher);
		Add<CamerasManager>(StaticConf.GameComponentsID.CameraManager);
		Add<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
	}

	void OnDestroy() {
		if(instance == this) {
			instance = null;
		}
	}

	void Add<T>(uint id) where T : Component {
		GameObject holder = new GameObject(typeof(T).Name);
		holder.transform.SetParent(transform, false);
		components[id] = holder.AddComponent<T>();
	}

	public bool Contains(uint id) {
		return components.ContainsKey(id);
	}

	/// <summary>
	/// Null when no component has that id or it is not a T.
	/// </summary>
	public T GetObjectComponent<T>(uint id) where T : Component {
		Component component;
		components.TryGetValue(id, out component);
		return component as T;
	}
}
