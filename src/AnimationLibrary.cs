using UnityEngine;
using System.Collections.Generic;

public class AnimationLibrary {
	private Dictionary<string, AnimationClip> clips;

	private AnimationLibrary() {
		clips = new Dictionary<string, AnimationClip>();
	}

	private static AnimationLibrary instance = null;
	/// <summary>
	/// The single shared library is created on first access and reused for every later call.
	/// </summary>
	public static AnimationLibrary Instance {
		get {
			if (instance == null) {
				instance = new AnimationLibrary();
			}
			return instance;
		}
	}

	public string[] GetAllClipsName() {
		string[] clipNames = new string[1]{"LodA_Turn60_LR"};
		return clipNames;
	}

	public AnimationClip[] GetAllClips() {
		// The array is sized from the current count and filled in dictionary enumeration order.
		AnimationClip[] result = new AnimationClip[clips.Count];
		int i = 0;
		Dictionary<string, AnimationClip>.Enumerator enumerator = clips.GetEnumerator();
		while (enumerator.MoveNext()) {
			result[i] = enumerator.Current.Value;
			i++;
		}
		enumerator.Dispose();

		return result;
	}

	public AnimationClip GetClip(string clipId) {
		// The indexer throws KeyNotFoundException when the id was never added.
		return clips[clipId];
	}

	public void AddClip(string clipId, AnimationClip clip) {
		// Dictionary.Add throws ArgumentException if the id is already registered; existing
		// entries are never replaced.
		clips.Add(clipId, clip);
	}

	public void RemoveClip(string clipId) {
		// Unknown ids are ignored rather than throwing.
		if (clips.ContainsKey(clipId)) {
			clips.Remove(clipId);
		}
	}

	public void RemoveClip(AnimationClip clip) {
		Dictionary<string, AnimationClip>.Enumerator enumerator = clips.GetEnumerator();
		string id = string.Empty;
		while (enumerator.MoveNext()) {
			if (clip == enumerator.Current.Value) {
				id = enumerator.Current.Key;
				// The search stops at the first id mapped to this clip, so other ids sharing the
				// clip stay registered.
				break;
			}
		}
		enumerator.Dispose();
		RemoveClip(id);
	}
}
