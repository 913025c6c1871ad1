/*
 * Sets the animator's schussBool parameter to true on request; the Animator is fetched in Start,
 * so the call relies on Start having run.
 */
using UnityEngine;

public class CharacterAnimationController : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void TriggerSchussBool()
    {
        animator.SetBool("schussBool", true);
    }



}
