using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Public fields are serialized, so values set in the inspector replace the initializers written
/// here.
/// </summary>
public class NotesController : MonoBehaviour
{
    /***********************
     * 变量定义与场景组件定义 
     * *********************/
    // 音频相关
    public float offset = 0; // 乐曲偏移量
    /// <summary>
    /// Stored as an int, so a fractional tempo cannot be set.
    /// </summary>
    public int BPM; // 每分钟节拍数
    /// <summary>
    /// The inspector serializes unassigned arrays as empty, so expect length zero rather than null.
    /// </summary>
    public int[] groupParaNum;
    public int[] perfectIntervals;
    public float okRange = 0.1f;
    // 场景相关
    public GameObject dialogueBox;
    public Transform dialogueBoxTransform;
    public Animator bgAnimator;
    public Animator frameAnimator;
    public GameObject healthBar;
    public GameObject healthBar2;
    // 音频资源
    public AudioSource music; // 音乐
    public AudioSource audio;
    public AudioClip perfectAudio; // perfect音效
    public AudioClip launchAudio;
    // 乐谱机关
    public int introIntervalNum = 4; // 剧情引导的间隔数
    public SpriteRenderer perfectLine;
    public Animator boss2Logo;
    public SpriteRenderer introductionSwitch;
    
    // 场景组件
    public List<GameObject> ReplyPrefabs = new List<GameObject>();
    public Transform spawnPoint;
    public GameObject boss0;
    public GameObject boss1;
    public Animator player;
}
