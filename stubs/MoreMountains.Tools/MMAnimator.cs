// Stand-in for MoreMountains.Tools' MMAnimator helpers: each sets the named Animator parameter.
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMAnimator
    {
        public static void UpdateAnimatorBool(Animator animator, string parameterName, bool value)
        {
            animator.SetBool(parameterName, value);
        }

        public static void UpdateAnimatorInteger(Animator animator, string parameterName, int value)
        {
            animator.SetInteger(parameterName, value);
        }

        public static void UpdateAnimatorFloat(Animator animator, string parameterName, float value)
        {
            animator.SetFloat(parameterName, value);
        }

        public static void UpdateAnimatorTrigger(Animator animator, string parameterName)
        {
            animator.SetTrigger(parameterName);
        }
    }
}
