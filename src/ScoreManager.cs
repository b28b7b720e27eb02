/*
 * Keeps both teams' scores and the match clock. Each team earns PerPeopleScore per living unit
 * every scorePerSecond, KillPeopleScore per enemy death and coinScore per coin, while a one-second
 * countdown updates the "CountDown" text. At zero the result screen is shown and time is frozen.
 * The live counts and scores stay right only if other code calls the dead, relive and coin
 * methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace XXFrameWork {
    public class ScoreManager : MonoBehaviour {
        [SerializeField]
        [Tooltip("每过多少s得分一次")]
        private float scorePerSecond;   //多长时间计算一次
        private int ScoreA;
        private int ScoreB;
        private int LiveNumA;    //存活人数
        private int LiveNumB;
        [SerializeField]
        [Tooltip("每个存活的人提供的分数")]
        private int PerPeopleScore; //每个存活的人提供的分数
        [SerializeField]
        [Tooltip("每次击杀角色得分")]
        private int KillPeopleScore;    //击杀角色加分
        [SerializeField]
        [Tooltip("金币得分")]
        private int coinScore;  //金币得分
        [SerializeField]
        [Tooltip("游戏总时长")]
        private int TimeRemaining;  //游戏总时长
        private TextMeshProUGUI countDown;  //倒计时文本
        [SerializeField]
        [Tooltip("结算画布")]
        private GameObject EndCanvas;   //结算画布
        [SerializeField]
        [Tooltip("胜利图片")]
        private GameObject VictoryImg;  //胜利图
        [SerializeField]
        [Tooltip("胜利方")]
        private GameObject VictoryCamp;    //展示获胜方文本框
        private TextMeshProUGUI VictoryText;    //获胜方文本
        [SerializeField]
        [Tooltip("平局图片")]
        private GameObject ScoreDrawImg;  //平局图

        void Start() {
            countDown = GameObject.Find("CountDown").GetComponent<TextMeshProUGUI>();
            ScoreA = 0;
            ScoreB = 0;
            // Each team starts counted at three living units; deaths and revivals adjust these
            // counts from here.
            LiveNumA = 3;
            LiveNumB = 3;
            VictoryText = VictoryCamp.GetComponent<TextMeshProUGUI>();
            StartCoroutine(GetScore());
            StartCoroutine(CountDown());
        }


        IEnumerator GetScore() {
            // Example: with PerPeopleScore 10 and two A units alive, ScoreA rises by 20 each
            // period.
            while(TimeRemaining > 0) {
                yield return new WaitForSeconds(scorePerSecond);
                ScoreA += LiveNumA * PerPeopleScore;
                ScoreB += LiveNumB * PerPeopleScore;
                Debug.Log(string.Format("ScoreA = {0}   LiveA = {1}", ScoreA, LiveNumA));
                Debug.Log(string.Format("ScoreB = {0}   LiveB = {1}", ScoreB, LiveNumB));

            }
        }

        /// <summary>
        /// Lowers TimeRemaining by one per scaled second and shows it; if it starts at zero or
        /// below, the result screen appears at once. Setting timeScale to 0 at the end also stalls
        /// scaled WaitForSeconds in other coroutines such as GetScore.
        /// </summary>
        IEnumerator CountDown() {
            while(TimeRemaining > 0) {
                yield return new WaitForSeconds(1f);
                TimeRemaining--;
                countDown.text = TimeRemaining.ToString();
            }

            //展示结算画布
            EndCanvas.SetActive(true);

            //结算画面逻辑
            if(ScoreA == ScoreB) {
                // Equal scores show only the draw image; otherwise the victory image and text name
                // the side with more points.
                ScoreDrawImg.SetActive(true);
            }
            else if(ScoreA > ScoreB) {
                VictoryImg.SetActive(true);
                VictoryCamp.SetActive(true);
                VictoryText.text = "胜者：PlayerA";
            }
            else if(ScoreA < ScoreB) {
                VictoryImg.SetActive(true);
                VictoryCamp.SetActive(true);
                VictoryText.text = "胜者：PlayerB";
            }


            //画面逻辑结束后停止游戏
            Time.timeScale = 0;
        }

        //角色死亡处理
        public void playerADead() {
            // A death lowers this team's live count for later periodic awards and gives the other
            // team KillPeopleScore at once.
            LiveNumA--;
            ScoreB += KillPeopleScore;
        }

        public void playerBDead() {
            LiveNumB--;
            ScoreA += KillPeopleScore;
        }

        //角色复活处理
        public void playerARelive() {
            LiveNumA++;
        }

        public void playerBRelive() {
            LiveNumB++;
        }

        //拾取金币增加分数
        public void GetCoinScore(string tag) {
            // Only the tags A and B score; any other tag is ignored.
            if(tag.Equals("A")) {
                ScoreA += coinScore;

            }
            else if(tag.Equals("B")) {
                ScoreB += coinScore;
            }
        }


        /******************************外部API***************************************/

        //获取A队伍得分
        public int getScoreA() {
            return ScoreA;
        }

        //获取B队伍得分
        public int getScoreB() {
            return ScoreB;
        }

        //获取游戏剩余时间
        public int getTimeCount() {
            return TimeRemaining;
        }


    }
}
