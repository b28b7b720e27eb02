/*
 * Keeps a map from role-plus-team names such as "HurlerB" to the live soldier. Start fills the map
 * by name, a death sets the entry to null, and a revive stores the new object under the key built
 * from its tag. The skill methods each start a coroutine that counts a named UI text down one
 * second at a time.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// 逻辑层: keeps each team's soldier of each role, and shows the skill cooldowns on the UI.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        //按名字保存每个阵营的各个角色, 例如"GunnerA"
        private Dictionary<string, GameObject> soldiers = new Dictionary<string, GameObject>();

        void Start()
        {
            foreach (string name in new string[] { "GunnerA", "GunnerB", "HurlerA", "HurlerB", "MedicA", "MedicB" })
            {
                // Find gives null when no active object has that name, so a soldier missing at the
                // first frame is stored as null.
                soldiers[name] = GameObject.Find(name);
            }
        }

        //角色死亡 从逻辑层删除
        public void DestoryGunner(string tag)
        {
            // The key is kept with a null value rather than removed, so the same six keys stay in
            // the map.
            soldiers["Gunner" + tag] = null;
        }

        public void DestoryHurler(string tag)
        {
            soldiers["Hurler" + tag] = null;
        }

        public void DestoryMedic(string tag)
        {
            soldiers["Medic" + tag] = null;
        }

        //角色复活 更新逻辑层
        public void UpdateGunner(GameObject gunner)
        {
            // The key comes from the revived object's tag, so a gunner tagged "A" replaces
            // "GunnerA".
            soldiers["Gunner" + gunner.tag] = gunner;
        }

        public void UpdateHurler(GameObject hurler)
        {
            soldiers["Hurler" + hurler.tag] = hurler;
        }

        public void UpdateMedic(GameObject medic)
        {
            soldiers["Medic" + medic.tag] = medic;
        }

        //技能冷却显示
        public void UpdateGunnerASkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("GunnerASkill_1", cd));
        }

        public void UpdateGunnerBSkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("GunnerBSkill_1", cd));
        }

        public void UpdateGunnerASkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("GunnerASkill_2", cd));
        }

        public void UpdateGunnerBSkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("GunnerBSkill_2", cd));
        }

        public void UpdateHurlerASkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("HurlerASkill_1", cd));
        }

        public void UpdateHurlerBSkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("HurlerBSkill_1", cd));
        }

        public void UpdateHurlerASkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("HurlerASkill_2", cd));
        }

        public void UpdateHurlerBSkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("HurlerBSkill_2", cd));
        }

        public void UpdateMedicASkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("MedicASkill_1", cd));
        }

        public void UpdateMedicBSkill_1(float cd)
        {
            StartCoroutine(SkillCountDown("MedicBSkill_1", cd));
        }

        public void UpdateMedicASkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("MedicASkill_2", cd));
        }

        public void UpdateMedicBSkill_2(float cd)
        {
            StartCoroutine(SkillCountDown("MedicBSkill_2", cd));
        }

        /// <summary>
        /// The text of the object named skillName shows the seconds left, once a second down to 0.
        /// </summary>
        IEnumerator SkillCountDown(string skillName, float cd)
        {
            // Only an active object with this exact name is found; when none is, GetComponent is
            // called on null and the coroutine throws.
            TextMeshProUGUI cdText = GameObject.Find(skillName).GetComponent<TextMeshProUGUI>();
            // CeilToInt rounds up, so a cd of 2.5 shows 3, 2, 1 and then 0 over three seconds,
            // while a cd of 0 shows 0 and ends at once.
            int timeRemaining = Mathf.CeilToInt(cd);
            cdText.text = timeRemaining.ToString();
            while (timeRemaining > 0)
            {
                yield return new WaitForSeconds(1f);
                timeRemaining--;
                cdText.text = timeRemaining.ToString();
            }
        }
    }
}
