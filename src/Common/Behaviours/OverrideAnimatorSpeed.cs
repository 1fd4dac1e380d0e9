/*
 * On Awake, sets a sibling Animator's playback speed to the speed field; without an Animator it
 * does nothing.
 */
using UnityEngine;

namespace Common.Behaviours {
    public class OverrideAnimatorSpeed : MonoBehaviour
    {

        public float speed = 1;

        private void Awake()
        {
            Animator animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.speed = speed;
            }
        }

    }

}
