/*
 * Holds an X and Z coordinate pair. The private parameterless constructor forces callers to supply
 * both values, which can only be read back through the two getters.
 */
using UnityEngine;

namespace XXFrameWork
{
    public class FireInfomation
    {
        private float positionX;
        private float positionZ;

        private FireInfomation()
        {

        }

        public FireInfomation(float positionX,float positionZ)
        {
            this.positionX = positionX;
            this.positionZ = positionZ;
        }

        public float getPositionX()
        {
            return positionX;
        }

        public float getPositionZ()
        {
            return positionZ;
        }
        
    }
}
