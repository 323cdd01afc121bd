/*
 * At start, hides every object in props and then turns on one chosen at random.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour {

    public GameObject[] props;
    public GameObject choosen;

	// Use this for initialization
	void Start () 
    {
        for (int j = 0; j < props.Length; j++)
        {
            props[j].SetActive(false);
        }

        // The integer form of Range excludes its maximum, so any index can be picked; an empty
        // props array throws here.
        choosen = props[UnityEngine.Random.Range(0, props.Length)];
        choosen.SetActive(true);
	}

	
}
