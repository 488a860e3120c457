/*
 * Picks the ending animation from the result that NotesController.Finish stores in PlayerPrefs
 * under "case" (1 to 4), playing the matching "Case" state on animator; SetIdle puts both
 * character animators into idle with the happy and angry flags cleared.
 */
using UnityEngine;
using DG.Tweening;
using DG;

public partial class BossMoodController : MonoBehaviour
{
    public Animator jinAnimator;  // 用于控制第一个角色的Animator组件
    public Animator zuoAnimator;  // 用于控制第二个角色的Animator组件
    public Animator animator;  // Animator组件引用

    void Start()
    {
        int playerCase = PlayerPrefs.GetInt("case");
        Debug.Log(playerCase);
        // Any other value, including 0 when the key was never set, matches no case and leaves the
        // animator in its default state.
        switch (playerCase)
        {
            case 1:
                animator.Play("Case1");
                break;
            case 2:
                animator.Play("Case2");
                break;
            case 3:
                animator.Play("Case3");
                break;
            case 4:
                animator.Play("Case4");
                break;


        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void SetIdle()
    {
        jinAnimator.SetBool("isIdle", true);
        jinAnimator.SetBool("isHappy", false);
        jinAnimator.SetBool("isAngry", false);

        zuoAnimator.SetBool("isIdle", true);
        zuoAnimator.SetBool("isHappy", false);
        zuoAnimator.SetBool("isAngry", false);   
    }
}
