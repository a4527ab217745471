/*
 * A pooled scene piece. Init records its starting position in a static slot for idx and adds it to
 * SafeObjPool under SCENE_OBJ plus idx. Dispose adds it back to the pool, and Reset moves it to
 * the recorded start.
 */
using UnityEngine;
using IceEngine.Utils;

public class SceneObject : MonoBehaviour, System.IDisposable {
	public int idx;
	private float _width; 	//z轴
	/// <summary>
	/// Sized by Global.MAX_SCENE_NUM, so idx must stay below that.
	/// </summary>
	private static Vector3[] InitPositions = new Vector3[Global.MAX_SCENE_NUM];

	public float Width {
		get{
			// Measured once, as z depth from its own MeshRenderer or the Road/Object child, and
			// cached after the first positive value.
			if(_width <= 0) {
				MeshRenderer meshRender = gameObject.GetComponent<MeshRenderer>();
				if(meshRender == null) {
					meshRender = transform.Find("Road/Object").GetComponent<MeshRenderer>();
				}
				if(meshRender ==  null) {
					Debug.LogError("can't find scene object's meshrender");
				}
				_width = meshRender.bounds.size.z;
			}
			return _width;
		}
	}

	void Awake () {
		enabled = false;
	}
	
	public void Init() {
		enabled = false;
		gameObject.SetActiveRecursively(false);
		SafeObjPool<SceneObject>.Add((int)ObjType.SCENE_OBJ + idx, this);
		InitPositions[idx] = transform.position;
	}

	public void Reset() {
		transform.position = InitPositions[idx];
	}

	
	public void Dispose() {
		gameObject.SetActiveRecursively(false);
		SafeObjPool<SceneObject>.Add((int)ObjType.SCENE_OBJ + idx, this);
	}
}
