using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the prefabs that the tube can spawn, looked up by their GameObject name.
/// </summary>
public class objectsContainerScript : MonoBehaviour
{
    //List of all game objects that are supposed to be delivered
    public List<GameObject> objects;

    /// <summary>
    /// Returns the first entry whose name matches exactly. If none does, it logs the name and
    /// returns null.
    /// </summary>
    public GameObject GetObject(string objectName)
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if(objects[i].name == objectName)
            {
                return objects[i];
            }
        }

        print("Object with name " + objectName + " not found in objectsContainerScript");
        return null;
    }

}
