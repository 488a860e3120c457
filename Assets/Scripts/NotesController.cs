/*
 * Runs the rhythm round: it loads a hit timeline from the Resources text asset "test1" as groups
 * of quarter-beat step numbers, starts the music two seconds after Start, and in Update moves a
 * timer through those groups. In each group the first half of the entries launch boss bubbles and
 * the second half are reply windows where Space must land within okRange seconds. A hit raises the
 * active boss's HP and answers the matching bubble; a miss lowers it. From the fourth group on,
 * Left Shift swaps the active boss. When the music clip ends, Finish turns both HP values into a
 * result case and loads FinalScene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Newtonsoft.Json;
using DG.Tweening;

public class NotesController : MonoBehaviour
{
    /***********************
     * 变量定义与场景组件定义
     * *********************/
    // 音频相关
    // 计时器偏移量，可以调节判定时间
    public float offset = 0f;
    /// <summary>
    /// One step lasts 60/(4*BPM) seconds, 0.125 s at BPM 120; BPM/110 also sets animator speeds.
    /// </summary>
    public int BPM; // 每分钟的节拍数
    /// <summary>
    /// Per group, the length in units of 16 steps; Update reads indexes 0..group, so it needs an
    /// entry for every timeline group.
    /// </summary>
    public int[] groupParaNum; // 每组歌词的中间数
    /// <summary>
    /// Per group, the step from which the full-combo sound may play.
    /// </summary>
    public int[] perfectIntervals; // 每组
    public float okRange = 0.1f;
    // 场景相关
    public GameObject dialogueBox;
    public Transform dialogueBoxTransform;
    public Animator bgAnimator;
    public Animator frameAnimator;

    public GameObject healthBar;
    public GameObject healthBar2;

    // 音频资源
    public AudioSource music;
    public AudioSource audio;
    // 命中音效
    public AudioClip perfectAudio;
    // 弹出音效
    public AudioClip launchAudio;
    // 乐谱机关
    // 介绍词的个数
    public int introIntervalNum = 4;
    // 完美提示线
    public SpriteRenderer perfectLine;
    // boss2logo
    public Animator boss2Logo;
    public SpriteRenderer introductionSwitch;

    // 音频json的相对路径
    private string musicJsonFilePath;
    /// <summary>
    /// Outer index is the group; entries are 1-based step numbers stored as strings and parsed
    /// every frame.
    /// </summary>
    private string[][] hitTimelineArray;

    private bool isTimerRunning = false;
    private float timer;

    /// <summary>
    /// With 4 intro steps at BPM 120 this is 4*60/480 = 0.5 s.
    /// </summary>
    private float introSeconds;

    /// <summary>
    /// HP belongs to boss0 and HP2 to boss1; both stay within 0..100.
    /// </summary>
    private float HP = 50f;
    private float HP1 = 50f;
    private float HP2 = 50f;
    /// <summary>
    /// 0 while boss0 is active, 1 while boss1 is; decides which HP a hit or miss changes.
    /// </summary>
    private int state = 0;

    // 用来标记当前被遍历到的节拍组
    private int group = 0;
    // 用来标记当前组被遍历到的个数
    private int count = 0;

    /// <summary>
    /// Set true at each group change, cleared by a miss or once the perfect sound plays, so the
    /// sound plays at most once per group.
    /// </summary>
    private bool isFullCombo = true;

    // Animator组件，state=0
    private Animator boss0Animator;
    // Animator组件，state=1
    private Animator boss1Animator;

    // 场景组件
    // 待预制体数组
    public List<GameObject> ReplyPrefabs = new List<GameObject>();
    // 待生成对象的x坐标
    public Transform spawnPoint;
    /// <summary>
    /// Bubbles launched in the current group in launch order; cleared per group so reply indexes
    /// restart at 0.
    /// </summary>
    private List<BubbleController> bubbles;

    private bool hasPlayedLogo2 = false;

    public GameObject boss0;
    public GameObject boss1;

    public Animator player;

    void Start()
    {
        // The 4f keeps the division in floating point; int math would give 240/480 = 0.
        introSeconds = introIntervalNum * 60 / (4f * BPM);
        TextAsset musicJson = Resources.Load<TextAsset>("test1");
        hitTimelineArray = JsonConvert.DeserializeObject<string[][]>(musicJson.text);

        bubbles = new List<BubbleController>();
        boss0Animator = boss0.GetComponent<Animator>();
        boss1Animator = boss1.GetComponent<Animator>();

        // Update does nothing until StartTimer sets isTimerRunning.
        Invoke("StartTimer", 2f);
    }

    // 实例化对话
    /// <summary>
    /// Public and parameterless, so a UnityEvent or animation event can call it.
    /// </summary>
    public void TriggerInstantiation()
    {
        // 确保预制体列表有至少一个元素，且转换点已被设置
        if (ReplyPrefabs.Count > 0 && spawnPoint)
        {
            // 随机选择一个预制体
            int index = UnityEngine.Random.Range(0, ReplyPrefabs.Count);
            var prefab = ReplyPrefabs[index];
            GameObject replyBubble = Instantiate(prefab, spawnPoint.position, Quaternion.identity);

            // The fade spans the same 2 seconds after which the instance is destroyed.
            replyBubble.GetComponent<SpriteRenderer>().DOFade(0f, 2f);

            // 在2秒后销毁实例，以防止场景被多余实例填充
            Destroy(replyBubble, 2f);
        }
        else
        {
            Debug.LogWarning("aaa");
        }
    }

    void Update()
    {
        if(!isTimerRunning) return;
        timer += Time.deltaTime;

        // A bar's y scale is HP/100, so 50 HP shows half height.
        healthBar.transform.localScale = new Vector3(1f, this.HP / 100f, 1f);
        healthBar2.transform.localScale = new Vector3(1f, this.HP2 / 100f, 1f);
        boss0Animator.SetFloat("HP", HP);
        boss1Animator.SetFloat("HP2", HP2);
        player.SetFloat("HP", state == 0? HP: HP2);

        // 组数计数超出，结束Update
        if(group >= hitTimelineArray.Length) 
        {
            // From the next frame Update returns at its first check.
            isTimerRunning=false;
            return;
        }

        // 第三组结束后
        if(group > 2) 
        {
            // Runs once, on the first frame of the fourth group; the introduction sprite is
            // removed 3 s later.
            if(!hasPlayedLogo2) 
            {
                this.boss2Logo.gameObject.SetActive(true);
                boss2Logo.Play("Boss2LogoShining");
                hasPlayedLogo2 = true;
                this.introductionSwitch.gameObject.SetActive(true);
                if(this.introductionSwitch.gameObject) {
                    Destroy(this.introductionSwitch.gameObject, 3f);
                }
            }
            if(Input.GetKeyDown(KeyCode.LeftShift)) 
            {
                Switch();
            }
        }

        // 换组条件
        float nextGroupTimepoint=introSeconds;
        // A group ends at introSeconds plus the lengths of groups 0..group: at BPM 120 with
        // groupParaNum {2,2}, group 0 ends at 0.5 + 2*16*60/480 = 4.5 s.
        for(int i=0;i<=group;i++)
        {
            nextGroupTimepoint += groupParaNum[i] * 4 * 4 * 60 / (4f * BPM);
        }
        // Moves at most one group per frame; entering the third group or later fades the perfect
        // line.
        if(timer > nextGroupTimepoint)
        {
            group ++;
            count = 0;
            bubbles.Clear();
            if(group > 1) this.perfectLine.DOFade(0f, 1f);
            this.isFullCombo = true;
        }

        // 状态初始化
        if(group < hitTimelineArray.Length && count < hitTimelineArray[group].Length)
        {
            // Step 1 maps to 0 s and step 9 to 8*0.125 = 1 s at BPM 120, measured from the timer's
            // start.
            float hitTimepoint = (float.Parse(hitTimelineArray[group][count]) - 1) * 60f / (4 * BPM);
            
            // 出下缘背景框条件
            if(count < hitTimelineArray[group].Length / 2 && timer >= hitTimepoint)
            {
                // With 8 entries, 0..3 launch bubbles and 4..7 are reply windows; with 7, entries
                // 0..2 launch.
                Debug.Log($"<color=red>{hitTimelineArray[group][count]} Launch!!! {timer.ToString()}</color>");
                GameObject bubble = Instantiate(dialogueBox, dialogueBoxTransform);
                BubbleController bubbleController = bubble.GetComponent<BubbleController>();
                bubbles.Add(bubbleController);
                // At BPM 110 and groupParaNum 2 the speed is 1, so the bubble lives 3 s.
                bubbleController.PlayBubbleSpawnFloat(BPM / 110f * 2 / groupParaNum[group]);
 
                this.frameAnimator.speed = BPM / 110f;
                frameAnimator.Play("BossFrame");
            
                this.audio.clip = launchAudio;
                audio.Play();
                count ++;
            }
            // 正常反击条件
            else if(count >= hitTimelineArray[group].Length / 2 && System.Math.Abs(timer - hitTimepoint) <= this.okRange)
            {
                // Inside the window count advances only on a Space press; without one the miss
                // branch takes over once the window closes.
                if(Input.GetKeyDown(KeyCode.Space))
                {
                    Debug.Log($"<color=white>{hitTimelineArray[group][count]} Hit!!! {timer.ToString()}</color>");
                    TriggerInstantiation();
                    if(this.state == 0)
                    {
                        HP += 5;        
                        HP = HP <= 100 ? HP: 100;
                        HP2 -= 2;
                        HP2 = HP2 >= 0 ? HP2: 0;
                    }
                    else
                    {
                        HP2 += 5;
                        HP2 = HP2 <= 100 ? HP2: 100;
                        HP -= 2;
                        HP = HP >= 0 ? HP: 0;
                    }
                    // With 8 entries, reply entry 5 answers bubble 5 - 4 = 1.
                    int bubbleIndex = count - hitTimelineArray[group].Length / 2;
                    bubbles[bubbleIndex].GenerateMyMessage();

                    count ++;
                }
            }
            // 失误超时条件
            else if(count >= hitTimelineArray[group].Length / 2 && timer - hitTimepoint > this.okRange) 
            {
                // The active boss loses 10 HP, floored at 0.
                Debug.Log("Miss!!!  " + hitTimelineArray[group][count]);
                this.isFullCombo = false;
                if(this.state == 0)
                {
                    HP -= 10;        
                    HP = HP >= 0 ? HP: 0;
                }
                else
                {
                    HP2 -= 10;
                    HP2 = HP2 >= 0 ? HP2: 0;
                }
                count ++;
            }
        }

        // Stops before perfectIntervals is read past its end.
        if(group >= perfectIntervals.Length) return;
        // perfect播报
        float delayTimePoint = (perfectIntervals[group] - 1) * 60f / (4 * BPM);
        // Fires once every entry of the group has been handled and the timer reaches the group's
        // perfect step.
        if (count >= hitTimelineArray[group].Length && timer >= delayTimePoint)
        {
            if(this.isFullCombo == true)
            {
                this.audio.clip = this.perfectAudio;
                this.audio.Play();
                this.isFullCombo = false;
            }

        }
        
    }

    // 开始计时器
    void StartTimer()
    {
        isTimerRunning = true;
        music.Play();
        // A positive offset makes every timepoint fire that many seconds earlier against the
        // music.
        timer += this.offset;
        bgAnimator.speed = BPM / 110f;
        bgAnimator.Play("BackgroundShake");
        // The round ends on the clip's length, whatever the timeline holds.
        this.Invoke("Finish", music.clip.length);
    }

    // 切换状态
    void Switch()
    {
        state = 1 - state;
        boss0.SetActive(state == 0);
        boss1.SetActive(state != 0);
    }

    // 结束游戏并切换场景
    void Finish() 
    {
        // The cut-off is 70: HP 80 with HP2 60 gives case 3.
        if(HP >= 70 && HP2 >= 70) 
        {
            // 两个HP都超过70          
            PlayerPrefs.SetInt("case", 1);
        }
        else if(HP2 >= 70) 
        {
            // HP1小于70，HP2大于70     
            PlayerPrefs.SetInt("case", 2);
        }     
        else if(HP >= 70) 
        {
            // HP1大于70，HP2小于70
            PlayerPrefs.SetInt("case", 3);
        }
        else 
        {
            // 两个HP都小于
            PlayerPrefs.SetInt("case", 4);
        }   
        UnityEngine.SceneManagement.SceneManager.LoadScene("FinalScene");   
    }
}
