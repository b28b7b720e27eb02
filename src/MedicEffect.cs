/*
 * Destroys its own game object one second after Start, giving a spawned effect a fixed one-second
 * life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork {
    public class MedicEffect : MonoBehaviour {
        private void Start() {
            StartCoroutine(EffectDestroy());
        }

        IEnumerator EffectDestroy() {
            yield return new WaitForSeconds(1);
            Destroy(this.gameObject);
        }
    }
}
