using UnityEngine;

public class BossMoodController : MonoBehaviour
{
    /// <summary>
    /// Each animator needs a trigger parameter with the name passed to ChangeState.
    /// </summary>
    public Animator jinAnimator;
    public Animator zuoAnimator;
    /// <summary>
    /// Fires the same trigger on all three animators, and only when all three are assigned; if any
    /// one is null, none of them changes.
    /// </summary>
    public void ChangeState(string param)
    {
        if((jinAnimator!=null)&&(zuoAnimator!=null)&&(animator!=null)){
          jinAnimator.SetTrigger(param);
          zuoAnimator.SetTrigger(param);
          animator.SetTrigger(param);
        }
    }

    public Animator animator;
}
