/*
 * Runs the shop scripts outside a scene. It builds objects the way a scene load does, steps frames
 * through the stub engine at 30 a second and sends NGUI's drag messages itself. Labels and Get
 * read private fields back by reflection. The tests share these helpers, so every object they
 * build stays in one static frame loop and one store.
 */
using System;
using System.Linq;
using System.Reflection;
using LabCave;
using UnityEngine;

/// <summary>Plays the engine's and NGUI's part; prints what each job gives.</summary>
public static class Program
{
    public const string Starter = "com.om.killers.creed.soldiers.starterpack", Offer = Starter + "offer", Boost = "com.om.killers.creed.soldiers.boostpack";
    const BindingFlags serialized = BindingFlags.Instance | BindingFlags.NonPublic;
    /// <summary>
    /// These are all of the banner's private UILabel fields, in the order reflection returns them.
    /// Labels joins their text with spaces, and BuildBanner gives each a new label.
    /// </summary>
    static readonly FieldInfo[] labels = typeof(ShopBoostBannerController).GetFields(serialized).Where(field => field.FieldType == typeof(UILabel)).ToArray();

    public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, serialized).GetValue(target);
    public static string Labels(ShopBoostBannerController banner) => string.Join(" ", labels.Select(field => ((UILabel)field.GetValue(banner)).text));
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // At 1/30 s a frame, Frames(30) covers one second, and the scroll's autoRotationSpeed
            // of 30 adds 1 degree per frame.
            MonoBehaviour.Step(1 / 30f);
        }
    }
    /// <summary>
    /// Each move is sent as one OnDrag followed by one frame, between a single OnDragStart and
    /// OnDragEnd. The viewer is built with its collider off, so drags on it are dropped until that
    /// collider is turned on.
    /// </summary>
    public static void Drag(Component target, params float[] moves)
    {
        // NGUI only reaches an object through its collider.
        if (target.GetComponent<BoxCollider>().enabled)
        {
            target.gameObject.SendMessage("OnDragStart");
            foreach (float move in moves)
            {
                target.gameObject.SendMessage("OnDrag", new Vector2 { x = move });
                Frames(1);
            }
            target.gameObject.SendMessage("OnDragEnd");
        }
    }
    public static void Show(Component target)
    {
        // Turning the object off and on runs OnEnable again but not Awake, since the stub engine
        // calls Awake only once per behaviour.
        target.gameObject.SetActive(false);
        target.gameObject.SetActive(true);
    }
    // Sets fields before Awake, as a scene load does.
    static T add<T>(bool detectsDrags, params object[] fields) where T : MonoBehaviour, new()
    {
        GameObject gameObject = new GameObject();
        // The object is inactive so that AddComponent does not run Awake before the fields are
        // set. The collider is added first so Awake can find it, as CircularScroll.Awake does.
        gameObject.SetActive(false);
        gameObject.AddComponent<BoxCollider>().enabled = detectsDrags;
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // fields alternates a private field name with its value.
            typeof(T).GetField((string)fields[i], serialized).SetValue(component, fields[i + 1]);
        }
        gameObject.SetActive(true);
        return component;
    }
    public static (RotateModelWithDrag, CircularScroll) BuildViewer()
    {
        var scroll = add<CircularScroll>(true, "objects", new[] { new GameObject(), new GameObject(), new GameObject() }, "autoRotationSpeed", 30f);
        return (add<RotateModelWithDrag>(false, "timeUntillRecenter", 0.5f, "rotationAmountOnDrag", 0.5f, "secondsOfInertMovement", 0.5f, "circularScroll", scroll), scroll);
    }
    public static ShopBoostBannerController BuildBanner(float offerSeconds)
    {
        Bridge.Listing[Offer] = "$0.99";
        Bridge.Listing[Starter] = "$1.99";
        Bridge.Listing[Boost] = "$2.99";
        // PatternSystem sets loadingComplete in Start, which runs only on the next Step, so Main
        // steps one frame before showing the banner.
        add<PatternSystem>(false);
        object[] fields = { "starterPack", new GameObject(), "boostPack", new GameObject(), "starterLimitedOfferController", add<TimerOfferController>(false, "offerSeconds", offerSeconds) };
        return add<ShopBoostBannerController>(false, fields.Concat(labels.SelectMany(field => new object[] { field.Name, new UILabel() })).ToArray());
    }
    public static void Main()
    {
        var (viewer, scroll) = BuildViewer();
        void print(string job) => Console.WriteLine($"{job}: yaw {scroll.SelectedObject.transform.localEulerAngles.y}");
        viewer.Enable();
        Drag(viewer, 20);
        print("Drag 20");
        Frames(20);
        print("Release");
        viewer.Disable();
        Frames(14);
        print("Disable");
        var banner = BuildBanner(60);
        Frames(1);
        Show(banner);
        Console.WriteLine($"Banner: {Labels(banner)}");
        banner.OnStarterPackClicked();
        banner.OnBoostPackClicked();
        Console.WriteLine($"Bought {string.Join(", ", Bridge.Bought)} unpaid; starter pack shown: {Get<GameObject>(banner, "starterPack").activeSelf}");
    }
}
