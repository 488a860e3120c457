using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds inspector-assigned message sprites, hit sounds and animators; it defines no behaviour
/// itself.
/// </summary>
public class BubbleController : MonoBehaviour
{
    public List<Sprite> BossMessages = new List<Sprite>();
    public AudioClip audioPerfect;
    public AudioClip audioMiss;
    
    public SpriteRenderer sr;
    public Animator animator;
    public Animator breakAnimator;
}
