using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 地雷特效的控制
    /// </summary>
    public class MineEffectControl : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(BeingDestory());
        }

        /// <summary>
        /// 销毁地雷特效
        /// </summary>
        /// <returns></returns>
        IEnumerator BeingDestory()
        {
            // The explosion effect lasts a fixed half second and then removes itself.
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }
    }
}
