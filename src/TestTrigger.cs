using UnityEngine;

namespace XXFrameWork
{
    public class TestTrigger : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }
        /// <summary>
        /// Logs the name of every overlapping collider on every physics step.
        /// </summary>
        void OnTriggerStay(Collider other)
        {
            Debug.LogWarning(other.gameObject.name);
        }
    }
}
