/*
 * Shows the two team scores and a short kill log on screen. Start looks up three text objects and
 * the ScoreManager on the View object, then a coroutine polls the scores every half second until
 * the timer runs out. UpdateString appends kill messages to the log and keeps at most two lines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;

namespace XXFrameWork
{
    /// <summary>
    /// UI界面的显示。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        private TextMeshProUGUI scoreATextMeshPro;
        private TextMeshProUGUI scoreBTextMeshPro;
        private TextMeshProUGUI messageTextMeshPro;
        private ScoreManager scoreManager;
        /// <summary>
        /// Counts the lines currently held in messageStr; it goes back to 0 whenever the log is
        /// cleared.
        /// </summary>
        private int messageNum;
        private StringBuilder messageStr;

        void Start()
        {
            //强制固定了屏幕分辨率
            Screen.SetResolution(1280, 720, false);
            scoreATextMeshPro = GameObject.Find("ScoreA").GetComponent<TextMeshProUGUI>();
            scoreBTextMeshPro = GameObject.Find("ScoreB").GetComponent<TextMeshProUGUI>();
            messageTextMeshPro = GameObject.Find("Message").GetComponent<TextMeshProUGUI>();
            scoreManager = GameObject.Find("View").GetComponent<ScoreManager>();
            messageStr = new StringBuilder();
            // StartCoroutine runs the body up to its first yield at once, so scoreManager and the
            // text fields must already be set before this line.
            StartCoroutine(UpdateScore());
        }

        /// <summary>
        /// 实时更新比分
        /// </summary>
        /// <returns></returns>
        IEnumerator UpdateScore()
        {
            // Refreshing stops once the timer reaches 0, after one last refresh, so the final score
            // stays on screen.
            while(scoreManager.getTimeCount()>0)
            {
                scoreATextMeshPro.text = string.Format("ScoreA:{0}", scoreManager.getScoreA());
                scoreBTextMeshPro.text = string.Format("ScoreB:{0}", scoreManager.getScoreB());
                yield return new WaitForSeconds(0.5f);
            }
            scoreATextMeshPro.text = string.Format("ScoreA:{0}", scoreManager.getScoreA());
            scoreBTextMeshPro.text = string.Format("ScoreB:{0}", scoreManager.getScoreB());
        }

        /// <summary>
        /// 更新击破信息
        /// </summary>
        /// <param name="msg">击破角色的信息</param>
        public void UpdateString(string msg)
        {
            // A third message clears the log first: after m1 and m2 are shown, adding m3 leaves
            // only m3 on screen.
            if(messageNum==2)
            {
                messageStr.Clear();
                messageNum = 0;
            }
            messageNum += 1;
            messageStr.Append(msg).Append("\n");
            messageTextMeshPro.text = messageStr.ToString();
        }
    }
}
