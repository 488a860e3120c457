using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity serializes these public fields, so Inspector values replace the defaults in code.
/// </summary>
public class NotesController : MonoBehaviour
{
    public float offset;

    public int BPM;
    /// <summary>
    /// Unity serializes these arrays, so their lengths come from the Inspector.
    /// </summary>
    public int[] groupParaNum;
    public int[] perfectIntervals;
    public float okRange;

    public GameObject dialogueBox;
    public Transform dialogueBoxTransform;
    public Animator bgAnimator;
    public Animator frameAnimator;
    public GameObject healthBar;
    public GameObject healthBar2;

    public AudioSource music;
    public AudioSource audio;
    public AudioClip perfectAudio;
    public AudioClip launchAudio;

    public int introIntervalNum;
    public SpriteRenderer perfectLine;
    public Animator boss2Logo;
    public SpriteRenderer introductionSwitch;

    public List<GameObject> ReplyPrefabs;
    public Transform spawnPoint;

    public GameObject boss0;
    public GameObject boss1;

    public Animator player;

    /// <summary>
    /// Public and parameterless, so a UnityEvent or animation event can call it.
    /// </summary>
    public void TriggerInstantiation()
    {
    }
}
