using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the arena, runs the frames in step with the clock and presses the keys typed
    /// on standard input, one a frame, until the match ends; then ends the scene.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ConcurrentQueue<KeyCode> keys = new ConcurrentQueue<KeyCode>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    foreach (char letter in line.ToUpperInvariant())
                    {
                        if (char.IsLetter(letter) && Enum.TryParse(letter.ToString(), out KeyCode key))
                        {
                            keys.Enqueue(key);
                        }
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();

            Arena.Build();
            while (Time.timeScale > 0)
            {
                if (keys.TryDequeue(out KeyCode key))
                {
                    Engine.Press(key);
                }
                Engine.Run(Engine.FrameTime, true);
            }
            Engine.End();
        }
    }
}
