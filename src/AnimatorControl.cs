/*
 * Caches this object's Animator in Start and lets callers jump straight to one of three fixed
 * states; play calls made before Start find no Animator.
 */
using UnityEngine;

namespace XXFrameWork {
    public class AnimatorControl : MonoBehaviour {

        Animator animator;

        void Start() {
            animator = GetComponent<Animator>();
        }
        //播放待机动画
        public void PlayIdea() {
            animator.Play("Idle01");
        }

        //播放射击动画
        public void PlayShoot() {
            animator.Play("Attack01");
        }

        //播放行走动画
        public void PlayWalk() {
            animator.Play("BattleRunForward");
        }


    }
}
