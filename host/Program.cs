using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start of the client: builds the scene, then runs frames in real time and the player's
/// commands read from standard input, one command at a time between frames.
/// </summary>
public static class Program
{
    public static int Main()
    {
        HostConsole console = new HostConsole();
        Application.quitting += () => console.Quit = true;
        Queue<string> commands = new Queue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lock (commands)
                {
                    commands.Enqueue(line);
                }
            }
            lock (commands)
            {
                commands.Enqueue("quit");
            }
        }) { IsBackground = true };
        SceneBuilder.Build();
        reader.Start();
        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0;
        while (!console.Quit)
        {
            EngineLoop.Tick();
            frame++;
            if (console.WaitFrames > 0)
            {
                console.WaitFrames--;
            }
            else
            {
                string command = null;
                lock (commands)
                {
                    if (commands.Count > 0)
                    {
                        command = commands.Dequeue();
                    }
                }
                if (command != null)
                {
                    try
                    {
                        console.Run(command).ForEach(Console.WriteLine);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                }
            }
            int ahead = (int)(frame * Time.Step * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
        return 0;
    }
}
