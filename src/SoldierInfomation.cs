/*
 * Read-only snapshot of one soldier built by GetView: team tag, object name, HP and x/z position
 * at the moment of the query, exposed through getters.
 */
namespace XXFrameWork {
    //用于传递信息
    public class SoldierInfomation {
        private string camp;  //阵营
        private string type;    //类型
        private float hp;   //当前生命值
        private float positionX;    //世界x坐标
        private float positionZ;    //世界Z坐标

        /// <summary>
        /// Being private, the parameterless constructor leaves the five-value constructor as the
        /// only way to create an instance.
        /// </summary>
        private SoldierInfomation() {

        }

        public SoldierInfomation(string camp, string type, float hp, float positionX, float positionZ) {
            this.camp = camp;
            this.type = type;
            this.hp = hp;
            this.positionX = positionX;
            this.positionZ = positionZ;
        }

        public string getCamp() {
            return camp;
        }

        public string getType() {
            return type;
        }

        public float getHP() {
            return hp;
        }

        public float getPositionX() {
            return positionX;
        }

        public float getPositionZ() {
            return positionZ;
        }
    }
}
