/*
 * Keeps reusable inactive copies of each prefab under one container object, with one list per
 * prefab index. It hands copies out and takes them back by matching object names to prefab names.
 * Awake publishes the static instance and Start fills the pools, so GetObjectForType and
 * PoolObject need Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {
	
	public static ObjectPool instance;
	public GameObject[] objectPrefabs;
	public List<GameObject>[] pooledObjects;
	public int[] amountToBuffer;
	public int defaultBufferAmount = 3;
	
	protected GameObject containerObject;
		
	void Awake () {
		instance=this;	
	}
	
	// Use this for initialization
	void Start () {
		containerObject = new GameObject("ObjectPool");
					
		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		
		int i = 0;
		foreach(GameObject objectPrefab in objectPrefabs) {
			pooledObjects[i] = new List<GameObject>();
			
			int bufferAmount;
			// Prefabs beyond the end of amountToBuffer get defaultBufferAmount copies, which is 3
			// unless changed in the inspector.
			if(i < amountToBuffer.Length) {
				bufferAmount = amountToBuffer[i];
			}else {
				bufferAmount = defaultBufferAmount;	
			}

			for(int n = 0; n < bufferAmount; n++) {
				GameObject newObj = Instantiate(objectPrefab) as GameObject;
				// Instantiate adds a clone suffix to the name; renaming the copy to the prefab
				// name lets PoolObject find the right list.
				newObj.name = objectPrefab.name;
				PoolObject (newObj);
			}//for
			

			i++;
		}//foreach
	}
	
	public GameObject GetObjectForType (string objectType, bool  onlyPooled)
	{
		for(int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			

			if(prefab.name == objectType) {
				// Objects are taken from the front of the list. If the list is empty, a new copy
				// is made, unless onlyPooled is set, in which case null is returned.
				if(pooledObjects[i].Count > 0) {
					
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					

					pooledObject.transform.parent = null;
					pooledObject.SetActiveRecursively(true);
					
					return pooledObject;
				}else if(!onlyPooled) {
					GameObject newObj = Instantiate(objectPrefabs[i]) as GameObject;
					newObj.name = prefab.name;
					return newObj;
				}
				break;
			}//if
		}
		
		return null;
	}
	
	public void PoolObject (GameObject obj)
	{
		for(int i = 0; i < objectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left as it is and is not pooled.
			if(objectPrefabs[i].name == obj.name) {
				obj.SetActiveRecursively(false);
				obj.transform.parent = containerObject.transform;
				pooledObjects[i].Add(obj);
				return;
			}//if
		}
	}
}
