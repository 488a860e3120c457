using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fill ReplyPrefabs and spawnPoint in the Inspector for each instance.
/// </summary>
public class PrefabGenerator : MonoBehaviour
{
    public List<GameObject> ReplyPrefabs;
    public Transform spawnPoint;

    public void TriggerInstantiation()
    {
    }
}
