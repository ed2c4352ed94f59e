// Stand-in for tk2dTextureLoader, which loads sprite collections' atlases in the background. A load
// queued with AddLoad is taken up by the loader's next Update and finished by the Update after, so
// isDoneLoading() turns true a frame after the loads were queued.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextureLoader : MonoBehaviour {
	private List<tk2dSpriteCollectionData> queued = new List<tk2dSpriteCollectionData>();
	private List<tk2dSpriteCollectionData> loading = new List<tk2dSpriteCollectionData>();

	public void AddLoad(tk2dSpriteCollectionData collection) {
		queued.Add(collection);
	}

	public bool isDoneLoading() {
		return queued.Count == 0 && loading.Count == 0;
	}

	void Update() {
		loading.Clear();
		loading.AddRange(queued);
		queued.Clear();
	}
}
