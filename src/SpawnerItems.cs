/*
 * Keeps at most one random pickup in the scene. Each call replaces the previous pickup with a
 * randomly chosen item at a random whole-number position.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerItems : GARLAVIOTankBase
{
    public NetworkIdentity[] Items;

    private GameObject Item;

    System.Random _rnd = new System.Random();

    static SpawnerItems _instance;
    public static SpawnerItems instance
    {
        get
        {
            if (_instance == null)
            {
                // The instance is looked up once and cached; later calls reuse it.
                _instance = FindObjectOfType<SpawnerItems>();
            }
            return _instance;
        }
    }

    public void SpawnItems()
    {      
        Destroy(Item);

        // Upper bounds are exclusive, so x is -4..7, y is -4..3 and index is 0..Length-1.
        int x = _rnd.Next(-4, 8);
        int y = _rnd.Next(-4, 4);
        int index = _rnd.Next(0, Items.Length);
        Item = Instantiate(Items[index], new Vector3(x, y, 0f), Quaternion.identity).gameObject;
        
    }
}
