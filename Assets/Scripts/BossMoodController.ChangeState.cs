using UnityEngine;

public partial class BossMoodController : MonoBehaviour
{
    /// <summary>
    /// Fires the same trigger on all three animators, and only when all three are assigned; if any
    /// one is null, none of them changes.
    /// </summary>
    /// <remarks>
    /// Each animator needs a trigger parameter with the name passed to ChangeState.
    /// </remarks>
    public void ChangeState(string param)
    {
        if((jinAnimator!=null)&&(zuoAnimator!=null)&&(animator!=null)){
          jinAnimator.SetTrigger(param);
          zuoAnimator.SetTrigger(param);
          animator.SetTrigger(param);
        }
    }
}
