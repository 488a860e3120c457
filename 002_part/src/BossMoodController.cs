using UnityEngine;

public class BossMoodController : MonoBehaviour
{
    /// <summary>
    /// These three animators are declared together, but each is assigned separately in the
    /// inspector.
    /// </summary>
    public Animator jinAnimator, zuoAnimator, animator;
}
