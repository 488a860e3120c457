using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Public fields are serialized, so they are set in the Unity Inspector per instance.
/// </summary>
public class BubbleController : MonoBehaviour
{
    public List<Sprite> BossMessages;
    public AudioClip audioPerfect;
    public AudioClip audioMiss;
    public SpriteRenderer sr;
    public Animator animator;
    public Animator breakAnimator;

    public void PlayBubbleSpawnFloat(float speed)
    {
    }

    public void SetBossDialogueImage()
    {
    }

    public void GenerateMyMessage()
    {
    }
}
