using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps its own prefab list and spawn point, separate from those on NotesController.
/// </summary>
public class PrefabGenerator : MonoBehaviour
{
    public List<GameObject> ReplyPrefabs = new List<GameObject>();
    public Transform spawnPoint;
}
