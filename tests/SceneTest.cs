using System;
using System.IO;
using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using Xunit;
using XXFrameWork;

// The engine stand-in has one scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XXFrameWork.Tests
{
    /// <summary>
    /// Builds the start's arena scene before each test, captures what it prints, and ends the scene after.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        protected readonly StringWriter log = new StringWriter();

        protected SceneTest()
        {
            Console.SetOut(TextWriter.Synchronized(log));
            Arena.Build();
        }

        public void Dispose()
        {
            Engine.End();
            Console.SetOut(console);
        }

        protected static void Run(float seconds) => Engine.Run(seconds);

        protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

        protected static float HP(string name) => Get<SoldierBlood>(name).GetHP();

        protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;

        protected static ScoreManager Score => Get<ScoreManager>("View");

        protected static void Put(string name, float x, float z) => GameObject.Find(name).transform.position = new Vector3(x, 0, z);

        // A private value of a script, as the inspector would show it.
        protected static object Field(object target, string field) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        protected static float Defence(string name) => (float)Field(Get<SoldierBlood>(name), "defenseCapability");
    }
}
