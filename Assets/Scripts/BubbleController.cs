/*
 * Drives one speech bubble that NotesController spawns: on start it shows a random sprite from
 * BossMessages, PlayBubbleSpawnFloat then floats it at a given animator speed and removes it after
 * a matching delay, and GenerateMyMessage turns the same bubble into the player's reply by hiding
 * it, playing the break animation and the perfect sound, and destroying it 0.43 s later. A bubble
 * whose local y passes 4.8 is destroyed at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BubbleController : MonoBehaviour
{
    public List<Sprite> BossMessages = new List<Sprite>(); // 在这里保存备选Sprite
    public AudioClip audioPerfect;
    public AudioClip audioMiss;
    public SpriteRenderer sr; // Sprite渲染器
    public Animator animator; // Animator组件引用
    public Animator breakAnimator; // Animator组件引用

    private BoxCollider2D bc2d;

    private AudioSource audioSource;

    void Start()
    {
        bc2d = this.GetComponent<BoxCollider2D>();
        audioSource = GetComponent<AudioSource>();
        SetBossDialogueImage();
    }

    // bubbleFWPrefab
    public void PlayBubbleSpawnFloat(float speed)
    {
        this.animator.speed = speed;
        this.animator.Play("BubbleSpawnFloat");
        // The lifetime shrinks as speed grows: speed 2 gives 3/2 = 1.5 s.
        this.Invoke("DestroySelf", 3/speed);
    }

    public void SetBossDialogueImage()
    {
        // The int overload of Random.Range excludes the upper bound, so the index is always a
        // valid position in a non-empty list.
        int randomIndex = Random.Range(0, BossMessages.Count);
        Sprite newSprite = BossMessages[randomIndex];
        this.sr.sprite = newSprite;
    }

    // bubbleMyselfPrefab
    public void GenerateMyMessage()
    {
        this.sr.flipX = true;
        this.animator.enabled = false;
        this.sr.enabled = false;
        this.breakAnimator.gameObject.SetActive(true);
        this.breakAnimator.Play("BubbleBreak");
        this.Invoke("DestroySelf", 0.43f);

        audioSource.clip = audioPerfect;
        audioSource.Play();
    }

    void Update()
    {
        if (this.transform.localPosition.y > 4.8f)
        {
            DestroySelf();
        }
    }
    void DestroySelf()
    {        
        // 销毁自身（gameObject代表脚本所在的对象）
        Destroy(this.gameObject);
    }
}
