/*
 * Spawns a copy of coinObject at its own position, named "FlyingCoin" plus a level number and
 * parented under it.
 */
using UnityEngine;

public class FlyingCoinGeneratorScript : MonoBehaviour
{
    public GameObject coinObject;

    void InstantiateCoin(int level)
    {
        GameObject coin = Instantiate(coinObject, transform.position, Quaternion.identity) as GameObject;
        coin.name = "FlyingCoin" + level;
        coin.transform.parent = transform;
    }
}
