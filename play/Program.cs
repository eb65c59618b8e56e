/*
 * Main turns its arguments into PlayerPrefs, loads the scene, then passes each line of standard
 * input to Run until input ends or Run returns false. A scene load takes effect when
 * PlayerLoop.EndOfFrame returns the scene's name. Loaded then calls Build for "GamePlay 1" and
 * ends the run for any other name. Build recreates every object and resets hud, so after a reload
 * Find and hud reach the new scene. Run and Frame both call EndOfFrame, so a load caused by a
 * click, touch or frame is acted on before the next command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: builds the scene "GamePlay 1" in code, as its scene file would,
/// and feeds it the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each Build assigns it again, so a reference kept from before a reload still points at the
    /// old scene's HUD.
    /// </summary>
    public static GamePlayHud hud;

    public static void Main(string[] args)
    {
        Load(args);
        string line;
        // The && short-circuits, so once Run returns false no further line is read; a null from
        // ReadLine (end of input) also stops the loop.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>
    /// Saves each KEY=VALUE as a PlayerPrefs int, in place of the main menu and saved progress,
    /// then loads the scene, ending any scene before it.
    /// </summary>
    public static void Load(params string[] prefs)
    {
        foreach (string pref in prefs)
        {
            // Each argument must be KEY=VALUE with an integer value. A missing '=' makes pair[1]
            // throw IndexOutOfRangeException, and a non-integer makes int.Parse throw. Nothing
            // clears PlayerPrefs here, so keys from an earlier Load stay.
            string[] pair = pref.Split('=');
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        SceneManager.LoadScene("GamePlay 1");
        // LoadScene only marks the scene as loading. EndOfFrame then clears the old objects and
        // timers and returns the name, and Loaded turns it into a Build. So the new scene exists
        // when Load returns, with Awake run but no frame yet.
        Loaded(PlayerLoop.EndOfFrame());
    }

    private static void Build()
    {
        hud = new GameObject("Hud").AddComponent<GamePlayHud>();
        // Only public instance fields declared on GamePlayHud itself are filled. Each gets a new
        // object named after the field, so Find(fieldName) reaches it.
        foreach (FieldInfo field in typeof(GamePlayHud).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject) || type == typeof(Text) || type == typeof(Slider) || type == typeof(AudioSource))
            {
                GameObject wired = new GameObject(field.Name);
                // The object made for a GameObject field starts hidden; the one holding a Text,
                // Slider or AudioSource starts shown.
                wired.SetActive(type != typeof(GameObject));
                field.SetValue(hud, type == typeof(GameObject) ? wired : wired.AddComponent(type));
            }
        }
        hud.volume.value = 1;

        GameObject sound = new GameObject("SoundManager") { tag = "Sound" };
        sound.AddComponent<AudioSource>();
        // Six clips named "clip 0" to "clip 5", so PlaySound(2) prints "sound: clip 2", and an
        // index of 6 or more throws.
        sound.AddComponent<SoundManager>().clips = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "clip " + i }).ToArray();
        new GameObject("Ads").AddComponent<AdsCallingManager>();
        new GameObject("LevelLoader").AddComponent<LevelLoader>();

        GameObject car = new GameObject("Car") { tag = "PlayerC" };
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<distance>();
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<FailForThings>();
        // A separate object tagged Player, with a Collider, so trigger and hit commands can tell a
        // touch by it from one by the car tagged PlayerC.
        new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();

        GameObject next = new GameObject("Finish");
        // Built from the end backwards so each checkpoint can point at the one made before it.
        // Checkpoint1 leads to Checkpoint2, which leads to Checkpoint3, which is final and leads
        // to Finish.
        for (int i = 3; i >= 1; i--)
        {
            CheckPointController checkpoint = new GameObject("Checkpoint" + i).AddComponent<CheckPointController>();
            checkpoint.NextCheckPoint = next;
            checkpoint.isFinal = i == 3;
            next = checkpoint.gameObject;
        }
        new GameObject("PointCheck").AddComponent<CheckPointCheck>().Nextpoint = new GameObject("NextPoint");

        GameObject barrier = new GameObject("Barrier");
        barrier.AddComponent<Animator>();
        barrier.AddComponent<BarrierOpen>();
        new GameObject("Rock").AddComponent<Rock>();
        new GameObject("Wall").AddComponent<Collider_Touch>();
        new GameObject("Box") { tag = "Things" };
        new GameObject("Coin").AddComponent<coins>();
        GameObject cutScene = new GameObject("CutScene");
        cutScene.AddComponent<Animator>();
        cutScene.AddComponent<cutSceneClass>().RccCamera = hud.RccCamera;
        PlayerLoop.Wake();
    }

    public static GameObject Find(string name)
    {
        // Searches every object, hidden ones too, and returns the first one made under that name;
        // an unknown name throws InvalidOperationException.
        return PlayerLoop.objects.First(o => o.name == name);
    }

    /// <summary>
    /// Runs one command; false once the game has left for a scene that isn't part of this project.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject car = Find("Car");
        switch (words.Length > 0 ? words[0] : "")
        {
            case "frames":
                // The count is parsed again on each pass. A reload of "GamePlay 1" during a frame
                // rebuilds the scene, and the remaining frames run on it. Any other scene stops
                // the command with false.
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    if (!Loaded(PlayerLoop.Frame()))
                    {
                        return false;
                    }
                }
                // Returns here without the EndOfFrame below, since Frame ends each of its frames
                // with one already.
                return true;
            case "click":
                // words[1] must name a public GamePlayHud method taking no arguments.
                // DoNotWrapExceptions makes an exception from it surface as itself rather than as
                // a TargetInvocationException.
                typeof(GamePlayHud).GetMethod(words[1]).Invoke(hud, BindingFlags.DoNotWrapExceptions, null, null, null);
                break;
            case "enter":
            case "stay":
            case "exit":
                // Capitalizes the command word, so "stay" sends OnTriggerStay with the second
                // object's Collider, or null if it has none.
                string message = "OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1);
                Find(words[1]).SendMessage(message, Find(words[2]).GetComponent<Collider>());
                break;
            case "hit":
                Find(words[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(words[2]) });
                break;
            case "move":
                car.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "speed":
                car.GetComponent<RCC_CarControllerV3>().speed = Number(words[1]);
                break;
            case "volume":
                hud.volume.value = Number(words[1]);
                break;
            case "show":
                Show(car);
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // Acts on a load the command caused, e.g. OnRestartPressed rebuilding the scene, or
        // OnHomePressed leaving for MainMenu, which returns false.
        return Loaded(PlayerLoop.EndOfFrame());
    }

    private static float Number(string word)
    {
        // Invariant culture, so "57.8" parses the same on every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "GamePlay 1" is built again; any other scene isn't part of this project, and ends the run.
    /// </summary>
    private static bool Loaded(string scene)
    {
        if (scene == "GamePlay 1")
        {
            Build();
        }
        else if (scene != null)
        {
            Console.WriteLine(scene + " was loaded: it isn't part of this project, so the run ends.");
            return false;
        }
        return true;
    }

    private static void Show(GameObject car)
    {
        // Lists every object in creation order, hidden ones included.
        foreach (GameObject o in PlayerLoop.objects)
        {
            Text text = o.GetComponent<Text>();
            Console.WriteLine(o.name + (o.activeInHierarchy ? " shown" : " hidden") + (text != null ? ": " + text.text : ""));
        }
        Console.WriteLine("car distance " + car.GetComponent<distance>().myDistance + ", kinematic " + car.GetComponent<Rigidbody>().isKinematic);
        Console.WriteLine("barrier isOpen " + Find("Barrier").GetComponent<Animator>().GetBool("isOpen"));
        Console.WriteLine("coin rotation " + Find("Coin").transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture));
        Console.WriteLine("useAccelerometerForSteering " + RCC_Settings.instance.useAccelerometerForSteering + ", useSteeringWheelForSteering " + RCC_Settings.instance.useSteeringWheelForSteering);
        Console.WriteLine("music volume " + hud.myMusic.volume.ToString(CultureInfo.InvariantCulture) + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        Console.WriteLine("scene " + PlayerLoop.scene);
        Console.WriteLine("Selected_level " + PlayerPrefs.GetInt("Selected_level") + ", unlockLevel " + PlayerPrefs.GetInt("unlockLevel") + ", Coins " + PlayerPrefs.GetInt("Coins"));
    }
}
