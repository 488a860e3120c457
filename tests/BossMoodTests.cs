/*
 * Checks that BossMoodController.ChangeState sets the named parameter on all three animators, and
 * that when one animator is unassigned it sets it on neither of the other two.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BossMoodTests
{
    private static Animator NewAnimator(string name) => new GameObject(name).AddComponent<Animator>();

    [Fact]
    public void ChangeStateFiresTheTriggerOnAllThreeAnimatorsOrOnNone()
    {
        var mood = new GameObject("Final").AddComponent<BossMoodController>();
        (mood.jinAnimator, mood.zuoAnimator, mood.animator) = (NewAnimator("Jin"), NewAnimator("Zuo"), NewAnimator("Final"));
        mood.ChangeState("Happy");
        Assert.All(new[] { mood.jinAnimator, mood.zuoAnimator, mood.animator }, a => Assert.True(a.GetBool("Happy")));

        var missing = new GameObject("Final").AddComponent<BossMoodController>();
        (missing.jinAnimator, missing.animator) = (NewAnimator("Jin"), NewAnimator("Final"));
        missing.ChangeState("Happy");
        // GetBool can detect the trigger because the stub's SetTrigger stores true under the
        // trigger's name.
        Assert.False(missing.jinAnimator.GetBool("Happy") || missing.animator.GetBool("Happy"));
    }
}
