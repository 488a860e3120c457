using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps its own prefab list and spawn point, separate from those on NotesController.
/// Fill ReplyPrefabs and spawnPoint in the Inspector for each instance.
/// </summary>
public class PrefabGenerator : MonoBehaviour
{
    // 待预制体数组
    public List<GameObject> ReplyPrefabs = new List<GameObject>();
    // 待生成对象的x坐标
    public Transform spawnPoint;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            // Debug trigger: E spawns a random reply bubble without touching any game state.
            TriggerInstantiation();
        }
    }

    public void TriggerInstantiation()
    {
        // 确保预制体列表有至少一个元素，且转换点已被设置
        if (ReplyPrefabs.Count > 0 && spawnPoint)
        {
            // 随机选择一个预制体
            int index = UnityEngine.Random.Range(0, ReplyPrefabs.Count);
            var prefab = ReplyPrefabs[index];
            Object.Instantiate(prefab, spawnPoint.position, Quaternion.identity);
        }
        else
        {
            Debug.LogWarning("");
        }
    }
}
