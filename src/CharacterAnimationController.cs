using UnityEngine;

public class CharacterAnimationController : MonoBehaviour
{
    Animator animator;

    /// <summary>
    /// animator is never assigned in the code shown, so it must be set before this call.
    /// </summary>
    public void TriggerSchussBool()
    {
        animator.SetBool("schussBool", true);
    }



}
