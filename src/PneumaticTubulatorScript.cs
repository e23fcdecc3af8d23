/*
 * Delivers the current object: it plays a sound, removes the item spawned before, and instantiates
 * the named prefab from objectsContainerScript at the spawn point's position and rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class PneumaticTubulatorScript : MonoBehaviour
{
    public GameObject spawnPosition;
    public objectsContainerScript objContainer;
    private List<GameObject> itemObjs = new List<GameObject>();

    GameObject lastItem;

    private GameController controller;
    private AudioSource audioSource;
    public AudioClip newItemSound;

    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void SpawnNewItem(string objName)
    {
        audioSource.PlayOneShot(newItemSound);
        // Only one item stays in the scene, while itemObjs keeps every instance spawned, including
        // the ones destroyed here.
        Destroy(lastItem);
        GameObject newItem =Instantiate(objContainer.GetObject(objName), spawnPosition.transform.position, spawnPosition.transform.rotation);
        lastItem = newItem;
        itemObjs.Add(newItem);
    }
}
