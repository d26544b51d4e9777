// The host: loads Main, then takes the player's commands, one a line, from standard input, and
// does what Unity would with them: button calls, time passing, touches, triggers and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && !Run(words)) Console.WriteLine("unknown command or name: " + line);
        }
    }

    static bool Run(string[] words)
    {
        float number;
        bool numbered = float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0] + " " + words.Length)
        {
            case "click 2": return Click(words[1]);
            case "click 3": return Click(words[1], words[2]);
            case "wait 2": if (numbered) Engine.Wait(number); return numbered;
            case "swipe 3": return numbered && Swipe(words[1], number);
            case "trigger 3": return Trigger(words[1], words[2]);
            case "collide 3": return numbered && Collide(words[1], number);
            case "show 1": Show(); return true;
        }
        return false;
    }

    /// <summary>A UI button: calls that public method on the script of an active object that has
    /// it, with the named object as argument when one is given.</summary>
    public static bool Click(string method, string argument = null)
    {
        GameObject target = argument == null ? null : GameObject.Find(argument);
        if (argument != null && target == null) return false;
        object[] args = target == null ? new object[0] : new object[] { target };
        foreach (MonoBehaviour script in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            try { m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Console.WriteLine("exception in " + script.GetType().Name + ": " + e.Message); }
            return true;
        }
        return false;
    }

    /// <summary>Presses on the ball's screen point, drags dx pixels sideways and lets go, a frame each.</summary>
    public static bool Swipe(string ball, float dx)
    {
        GameObject b = GameObject.Find(ball);
        if (b == null) return false;
        Vector3 press = b.transform.position, release = press + new Vector3(dx, 0f, 0f);
        Input.Point(press, true);
        Engine.Frame();
        Input.Point(release, true);
        Engine.Frame();
        Input.Point(release, false);
        Engine.Frame();
        return true;
    }

    /// <summary>The ball enters the object's trigger: the hoop or a pickup.</summary>
    public static bool Trigger(string target, string ball)
    {
        GameObject t = GameObject.Find(target), b = GameObject.Find(ball);
        if (t == null || b == null) return false;
        t.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        return true;
    }

    public static bool Collide(string ball, float speed)
    {
        GameObject b = GameObject.Find(ball);
        if (b == null) return false;
        b.SendMessage("OnCollisionEnter", new Collision(new Vector3(0f, 0f, speed)));
        return true;
    }

    /// <summary>Prints the scene's name, then a line for each active object with something to see.</summary>
    public static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            List<string> parts = new List<string>();
            foreach (Component c in o.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text t: parts.Add("\"" + t.text + "\""); break;
                    case Image i:
                        parts.Add("image" + (i.sprite ? " " + i.sprite.name : "") + (i.enabled ? " shown" : " hidden")
                            + (i.fillAmount < 1f ? " fill " + Format(i.fillAmount) : ""));
                        break;
                    case AudioSource a when a.isPlaying: parts.Add("sound " + a.clip.name); break;
                    case ParticleSystem p when p.isPlaying: parts.Add("particles played"); break;
                    case Rigidbody r: parts.Add("velocity " + r.velocity + " layer " + o.layer); break;
                    case MoveRing _: parts.Add("x " + Format(o.transform.localPosition.x)); break;
                    case PowerUps _: parts.Add("pickup at x " + Format(o.transform.position.x)); break;
                }
            }
            if (parts.Count > 0) Console.WriteLine(o.name + ": " + string.Join(", ", parts));
        }
    }

    static string Format(float value) { return value.ToString("0.###", CultureInfo.InvariantCulture); }
}
