/*
 * Plays the engine's part for the game's scripts: the constructor builds a runner and a ui object,
 * fills each public UIManager field by reflection, and sends Awake and then Start. Do moves the
 * runner with an Update after each step, publishes game over, or calls a UIManager method by name,
 * and then prints the line that State builds.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start, doing the engine's part: builds the scene, sends Awake, Start and Update, and turns typed
/// commands into taps.
/// </summary>
public class Scene
{
    public readonly GameObject runner = new GameObject(), ui = new GameObject();
    /// <summary>
    /// State lists the text of each child under this transform as the record markers.
    /// </summary>
    public readonly Transform records = new GameObject().transform;
    public readonly UIManager manager;

    public Scene()
    {
        runner.AddComponent<SpriteRenderer>();
        runner.AddComponent<RandomColor>().colors = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
        runner.AddComponent<ScoresManager>();
        SpawnRecordsScript spawner = runner.AddComponent<SpawnRecordsScript>();
        spawner.distanceRecordPrefab = new GameObject();
        spawner.distanceRecordPrefab.AddComponent<TextMesh>();
        spawner.parent = records;

        manager = ui.AddComponent<UIManager>();
        ui.AddComponent<SoundManager>();
        ui.AddComponent<AdsManager>();
        // Each field gets a part of its own, with the image a button shows.
        foreach (FieldInfo field in typeof(UIManager).GetFields())
        {
            GameObject part = new GameObject();
            part.AddComponent<RawImage>();
            // Texture fields get a bare Texture. Any other field gets a component of its own type
            // on a part that also holds a RawImage, which State reads to tell the sound button's
            // image.
            field.SetValue(manager, field.FieldType == typeof(Texture) ? new Texture() : part.AddComponent(field.FieldType));
        }

        // As the game's movement code does.
        EventManager.GameRestarted.Subscribe( () => runner.transform.position = new Vector3(0, 0, 0) );
        Send("Awake");
        Send("Start");
    }

    void Send(string message)
    {
        // The runner's components get each message before the ui's, so in an Update the ui side
        // sees this frame's ScoresManager values.
        runner.SendMessage(message);
        ui.SendMessage(message);
    }

    public void Do(string command)
    {
        string[] words = command.Split(' ');
        if (words[0] == "run")
        {
            // Steps are at most 1.5 and clamped to the end: from 0, "run 4.5" visits 1.5, 3 and
            // 4.5 with three Updates, and an end at or behind the runner sends none.
            float end = float.Parse(words[1]);
            while (runner.transform.position.x < end)
            {
                runner.transform.position = new Vector3(Math.Min(runner.transform.position.x + 1.5f, end), 0, 0);
                Send("Update");
            }
        }
        else if (words[0] == "gameover")
        {
            EventManager.GameOver.Publish();
        }
        else
        {
            // Remaining words are parsed as bools, so "AboutAnimationSetState true" calls
            // AboutAnimationSetState(true). A name with no public method makes GetMethod give
            // null, and the call throws.
            typeof(UIManager).GetMethod(words[0]).Invoke(manager, words.Skip(1).Select(word => (object)bool.Parse(word)).ToArray());
        }
        Console.WriteLine(State());
    }

    public string State()
    {
        Color colour = runner.GetComponent<SpriteRenderer>().color;
        // Each true parameter of each Animator field shows as the field name and key, such as
        // mainMenuAnimator.Active.
        var flags = typeof(UIManager).GetFields().Where(field => field.FieldType == typeof(Animator))
            .SelectMany(field => ((Animator)field.GetValue(manager)).parameters.Where(flag => flag.Value).Select(flag => field.Name + "." + flag.Key));
        return $"x={runner.transform.position.x} colour={colour.r},{colour.g},{colour.b} score={manager.textScore.text} {string.Join(" ", flags)}" +
            $" | over: {manager.gameOverTextResult.text} | pause: {manager.pauseTextResult.text}" +
            $" | records: {string.Join(", ", records.children.Select(marker => marker.GetComponent<TextMesh>().text))}" +
            $" | sound {(manager.buttonSoundPause.GetComponent<RawImage>().texture == manager.textureSoundOn ? "on" : "off")} volume {AudioListener.volume}";
    }

    static void Main()
    {
        Scene scene = new Scene();
        Console.WriteLine(scene.State());
        for (string line; (line = Console.ReadLine()) != null; )
        {
            scene.Do(line);
        }
    }
}
