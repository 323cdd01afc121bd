/*
 * Scatters herds over the scene at start-up. It gathers every object tagged "HerdSP", then places
 * a random number of randomly chosen herd prefabs on distinct spawn points.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class HerdSpawn : MonoBehaviour {

    public List<GameObject> SpawnPointsReduced;
    public List<GameObject> herds;
    public GameObject[] spawnPoints;


	void Awake () {
        spawnPoints = GameObject.FindGameObjectsWithTag("HerdSP");


        foreach (GameObject spawnPoint in spawnPoints)
        {
            SpawnPointsReduced.Add(spawnPoint);
        }

        // The integer upper bound is exclusive, so with 5 spawn points this gives 1 to 4 herds,
        // and at least one point is always left empty.
        int i = Random.Range(1, spawnPoints.Length);

        for (int j = 0; j < i; j++)
        {
            int randomSP = Random.Range(0, SpawnPointsReduced.Count);
            GameObject target = SpawnPointsReduced[randomSP];
            Instantiate(herds[Random.Range(0,herds.Count)], target.transform.position, target.transform.rotation);
            // Removing the used point means no two herds share a spawn point.
            SpawnPointsReduced.RemoveAt(randomSP);
        }
	}

	void Update () {
		
	}
}
