using UnityEngine;
using System.Diagnostics;
using System.IO;

namespace XXFrameWork
{
    public class Test : MonoBehaviour
    {
        Process ProcessB;
        void Start()
        {
            ProcessB = new Process();
            // Expects the team B program at StreamingAssets/TeamB/playerB.exe.
            string exePath = Path.Combine(Application.streamingAssetsPath, "TeamB", "playerB.exe");
            ProcessB.StartInfo.FileName = exePath;
            // UseShellExecute must be false for stream redirection to work.
            ProcessB.StartInfo.UseShellExecute = false;
            ProcessB.StartInfo.CreateNoWindow = false;
            //输入流
            ProcessB.StartInfo.RedirectStandardInput = true;
            //输出流
            ProcessB.StartInfo.RedirectStandardOutput = true;
            //错误流
            ProcessB.StartInfo.RedirectStandardError = false;
            ProcessB.Start();

            UnityEngine.Debug.Log("OutputDataReceived Start");
            // The callback runs on a worker thread, not the Unity main thread, so the handler
            // should avoid Unity objects other than logging. It is added before reading begins, so
            // no early line is lost.
            ProcessB.OutputDataReceived += (sender, e) => ReadLineB(e.Data);
            ProcessB.BeginOutputReadLine();
            UnityEngine.Debug.Log("OutputDataReceived End");
        }
        void ReadLineB(string data)
        {
            //读playerB程序的输出信息
            UnityEngine.Debug.Log("Test :" + data);
        }
        void OnDestroy()
        {
            // The child process is stopped, and its handle closed, whenever this object is
            // destroyed, so it does not outlive the game.
            if (ProcessB != null)
            {
                if (!ProcessB.HasExited)
                {
                    ProcessB.Kill();
                }
                ProcessB.Close();
            }
        }
    }
}
