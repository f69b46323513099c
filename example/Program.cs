/*
 * Builds a small scene (a car with a saved colour, a wing with a hidden flame, a Player trigger,
 * an orbit camera, water with a hidden fail menu and three waypoints) and drives it by sending
 * Unity lifecycle messages to every live object. BuildScene must run first, because it clears the
 * object list and fills the static fields that Main and the tests read. Each Frame stores its
 * touches in Input and then sends Update and LateUpdate, and Main prints the resulting state after
 * each scripted step.
 */
using System;
using NorreNex.ArrowWaypointer;
using UnityEngine;

public static class Program
{
    public static GameObject car, wing, flame, cam, water, menu;
    public static WaypointController controller;

    static GameObject Make(string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        // activeSelf is set directly, so an object made inactive here never receives the Awake,
        // OnEnable or Start broadcast, because SendMessage skips inactive objects.
        GameObject go = new() { tag = tag, activeSelf = active };
        go.transform.parent = parent?.transform;
        return go;
    }

    static void Send(params string[] messages)
    {
        // The loop is message-major, so every object gets Awake before any object gets OnEnable.
        // The ToArray snapshot keeps a handler that creates objects from modifying the list while
        // it is being iterated.
        foreach (string message in messages) foreach (GameObject go in GameObject.live.ToArray()) go.SendMessage(message);
    }

    public static void BuildScene()
    {
        GameObject.live.Clear();
        car = Make("Master_Player");
        car.AddComponent<Rigidbody>();
        ColorLoader colorLoader = car.AddComponent<ColorLoader>();
        // CarID 2 reads key "CarColor2", which is saved as 3, so the wing should take Colors[3],
        // which is (3/7, 0.5, 4/7).
        colorLoader.CarID = 2;
        colorLoader.Colors = new Color[8];
        for (int i = 0; i < 8; i++) colorLoader.Colors[i] = new(i / 7f, 0.5f, 1 - i / 7f);
        PlayerPrefs.SetInt("CarColor2", 3);
        wing = Make("Wing", car);
        wing.AddComponent<MeshRenderer>();
        wing.AddComponent<BoxCollider>();
        wing.transform.localScale = new(1, 0.14f, 1);
        flame = Make("Untagged", wing, false);
        wing.AddComponent<ScaleX>().flameObject = flame;
        // This Player-tagged trigger is the collider that is later passed to a waypoint's
        // OnTriggerEnter.
        Make("Player", car).AddComponent<BoxCollider>().isTrigger = true;
        cam = Make();
        cam.transform.rotation = Quaternion.Euler(20, 90, 0);
        RTCCamera rtc = cam.AddComponent<RTCCamera>();
        rtc.target = car.transform;
        rtc.xspeed = rtc.yspeed = 5;
        water = Make();
        menu = Make("Untagged", null, false);
        WatrTouch watrTouch = water.AddComponent<WatrTouch>();
        watrTouch.clipLost = new();
        watrTouch.FailedMenu = menu;
        controller = Make().AddComponent<WaypointController>();
        controller.player = car.transform;
        controller.waypoints = new Waypoint[3];
        for (int i = 0; i < 3; i++)
        {
            Waypoint waypoint = controller.waypoints[i] = Make().AddComponent<Waypoint>();
            // Waypoint 1 is at z 50, waypoint 2 at z 100 and waypoint 3 at z 150, each with radius
            // 5.
            waypoint.transform.position = new(0, 0, 50 * i + 50);
            waypoint.radius = 5;
            waypoint.waypointNumber = i + 1;
            waypoint.waypointController = controller;
        }
        Send("Awake", "OnEnable", "Start");
    }

    public static void Frame(params Touch[] touches)
    {
        // The touches last until the next call, and Frame() with no arguments clears them.
        Input.touches = touches;
        Send("Update", "LateUpdate");
    }

    /// <summary>
    /// With Screen.width 1920, x 400 falls in the left half and x 1500 in the right; every drag
    /// moves by (20, 10).
    /// </summary>
    public static Touch Drag(float x) => new(new(x, 500), new(20, 10));

    static void Frames(string step, int count, params Touch[] touches)
    {
        // A count of 0 prints the state without running a frame.
        for (int i = 0; i < count; i++) Frame(touches);
        // target is the number of the first active waypoint, or blank when none is active.
        Console.WriteLine($"{step}: camera {cam.transform.position} {cam.transform.eulerAngles}, wing {wing.transform.localScale.y:0.00} shown {wing.GetComponent<MeshRenderer>().enabled}, flame {flame.activeSelf}, target {Array.Find(controller.waypoints, w => w.gameObject.activeSelf)?.waypointNumber}, failed menu {menu.activeSelf}, kinematic {car.GetComponent<Rigidbody>().isKinematic}");
    }

    public static void Main()
    {
        BuildScene();
        controller.WaypointReached += number => Console.WriteLine($"waypoint {number} reported");
        Console.WriteLine($"wing colour {wing.GetComponent<MeshRenderer>().material.colors["_ReflectColor"]} from saved {PlayerPrefs.GetInt("CarColor2")}");
        Frames("first frame, left-half touch", 1, Drag(400));
        Frames("right-half touch", 1, Drag(1500));
        wing.SendMessage("toggleAirplaneMode");
        Frames("airplane mode on, 60 frames", 60);
        wing.SendMessage("toggleAirplaneMode");
        Frames("airplane mode off, 60 frames", 60);
        // z 48 is 2 units from waypoint 1, inside its radius of 5.
        car.transform.position = new(0, 0, 48);
        Frames("car near waypoint 1", 1);
        controller.waypoints[1].gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>());
        Frames("touched waypoint 2", 1);
        water.SendMessage("OnCollisionEnter", new Collision { transform = car.transform });
        Frames("car into the water", 0);
    }
}
