/*
 * Keeps a list of explosion instances for reuse, plus a counter of how many are in use. Start
 * fills the pool with amountToPool inactive copies, so GetPooledObject needs Start to have run.
 * That method returns the first inactive entry and grows the pool by increaseStep when none is
 * free. The counter changes only through AddActive, RemoveActive and CheckActivePool, which
 * recounts from activeSelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionPoolController : MonoBehaviour {
	
    public static ExplosionPoolController SharedInstance;
	public List<GameObject> explosionPool;
	public GameObject explosionObject;
	public int amountToPool;
	public int increaseStep = 5;
	public int currentlyActiveExplosionPool;


	void Awake () {
		SharedInstance = this;
	}

	void Start () {
		explosionPool = new List<GameObject> ();
		for(int i = 0; i < amountToPool; i++) {
			GameObject obj = Instantiate (explosionObject);
			obj.SetActive (false);
			explosionPool.Add(obj);
		}      
	}
    
    void CheckActivePool()
    {
        int active = 0;
        for (int i = 0; i < explosionPool.Count; i++)
        {
            if (explosionPool[i].activeSelf)
            {
                active++;
            }
        }

        currentlyActiveExplosionPool = active;
    }

    void Update () {
	}

	public void IncreasePool(int amount){
		for(int i=0;i<amount;i++){
			GameObject obj = Instantiate (explosionObject);
			obj.SetActive (false);
			explosionPool.Add(obj);
		}
	}

    public void AddActive()
    {
        currentlyActiveExplosionPool += 1;
    }
    
    public void RemoveActive()
    {
        currentlyActiveExplosionPool -= 1;
    }

	public GameObject GetPooledObject() 
	{
		for(int i=0;i< explosionPool.Count;i++){
			// A destroyed or null entry ends the search with null instead of moving on to the next
			// entry.
			if(explosionPool[i]){
				if(!explosionPool[i].activeInHierarchy)	{
					return explosionPool[i];
				}	
			} else {
				return null;
			}
		}
		if(increaseStep>0){
			IncreasePool(increaseStep);
			// The last added object is still inactive, so it is returned: with 10 busy entries and
			// a step of 5, the pool grows to 15 and index 14 comes back.
			return explosionPool[explosionPool.Count-1];
		}
		return null;
	}

}
