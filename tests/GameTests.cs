/*
 * Each xUnit fact rebuilds the shared static scene with BuildScene, drives frames or sends
 * messages, and asserts on the resulting state. The facts share Program's fields, the live object
 * list, Input and PlayerPrefs, so they depend on xUnit running the facts of one class one at a
 * time. PlayerPrefs is never cleared, but BuildScene resets the one key it uses.
 */
using System;
using NorreNex.ArrowWaypointer;
using UnityEngine;
using Xunit;
using static Program;

public class GameTests
{
    [Fact]
    public void CameraKeepsItsPlacedHeadingAndTurnsWithRightHalfTouches()
    {
        BuildScene();
        RTCCamera rtc = cam.GetComponent<RTCCamera>();
        // This is a left-half touch, and the expected heading is (50, 90, 0) rather than the
        // placed (20, 90, 0).
        Frame(Drag(400));
        Assert.Equal(new Vector3(50, 90, 0), cam.transform.eulerAngles);
        Assert.Equal(cam.transform.rotation * new Vector3(0, rtc.heightOffset, -rtc.distance) + car.transform.position, cam.transform.position);
        Frame(Drag(1500));
        // A right-half drag of (20, 10) at speed 5 turns the yaw to 90 + 2 = 92 and the pitch to
        // 50 − 1 = 49.
        Assert.Equal(new Vector3(50 - 10 * rtc.yspeed * 0.02f, 90 + 20 * rtc.xspeed * 0.02f, 0), cam.transform.eulerAngles);
    }

    [Fact]
    public void WingTakesTheSavedColour()
    {
        BuildScene();
        ColorLoader colorLoader = car.GetComponent<ColorLoader>();
        var colors = wing.GetComponent<MeshRenderer>().material.colors;
        Assert.Equal(colorLoader.Colors[3], colors["_ReflectColor"]);
        // CarID 99 has no saved key, so GetInt gives 0 and the expected colour is Colors[0].
        colorLoader.CarID = 99;
        wing.SendMessage("Start");
        Assert.Equal(colorLoader.Colors[0], colors["_ReflectColor"]);
        PlayerPrefs.SetInt("CarColor99", 9);
        // Index 9 is past the 8 colours; the map is cleared first so that any write would show.
        colors.Clear();
        wing.SendMessage("Start");
        Assert.Empty(colors);
    }

    [Fact]
    public void AirplaneModeExtendsAndRetractsTheWing()
    {
        BuildScene();
        wing.SendMessage("toggleAirplaneMode");
        Assert.True(!wing.GetComponent<BoxCollider>().isTrigger && flame.activeSelf);
        for (int i = 0; i < 60; i++) Frame();
        Assert.InRange(wing.transform.localScale.y, 0.6f, 0.61f);
        wing.SendMessage("toggleAirplaneMode");
        Assert.True(wing.GetComponent<BoxCollider>().isTrigger && !flame.activeSelf);
        // Retracting the wing should set the car's angular drag to 0.5, up from the default 0.05.
        Assert.Equal(0.5f, car.GetComponent<Rigidbody>().angularDrag);
        Frame();
        Assert.True(wing.GetComponent<MeshRenderer>().enabled);
        for (int i = 0; i < 60; i++) Frame();
        Assert.InRange(wing.transform.localScale.y, 0.13f, 0.14f);
        // The renderer stays on while the wing shrinks and is off once the scale is back near
        // 0.14.
        Assert.False(wing.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void WingEnabledShowsItAndMakesEveryWingColliderSolid()
    {
        BuildScene();
        Frame();
        // This second Wing-tagged object is active, so a tag search finds it too.
        BoxCollider other = new GameObject { tag = "Wing" }.AddComponent<BoxCollider>();
        other.isTrigger = wing.GetComponent<BoxCollider>().isTrigger = true;
        wing.SendMessage("OnEnable");
        Assert.True(wing.GetComponent<MeshRenderer>().enabled);
        Assert.False(other.isTrigger || wing.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void WaterEndsTheRunOnlyForThePlayer()
    {
        BuildScene();
        AudioSource audio = water.GetComponent<AudioSource>();
        // The wing's transform is not the car's, so nothing should react.
        water.SendMessage("OnCollisionEnter", new Collision { transform = wing.transform });
        Assert.False(audio.isPlaying || menu.activeSelf || car.GetComponent<Rigidbody>().isKinematic);
        water.SendMessage("OnCollisionEnter", new Collision { transform = car.transform });
        Assert.True(audio.isPlaying && menu.activeSelf && car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void WaypointsMoveTheTargetOnAndReportTheirNumber()
    {
        BuildScene();
        GameObject[] waypoints = Array.ConvertAll(controller.waypoints, waypoint => waypoint.gameObject);
        int reported = 0;
        controller.WaypointReached += number => reported = number;
        // With no player set, a frame spent standing on waypoint 1 must not advance the target.
        controller.player = null;
        car.transform.position = waypoints[0].transform.position;
        Frame();
        Assert.True(waypoints[0].activeSelf && !waypoints[1].activeSelf);
        controller.player = car.transform;
        Frame();
        Assert.True(!waypoints[0].activeSelf && waypoints[1].activeSelf);
        // The trigger should report number 2 and move the target on to waypoint 3.
        waypoints[1].SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>());
        Assert.Equal(2, reported);
        Assert.True(!waypoints[1].activeSelf && waypoints[2].activeSelf);
        car.transform.position = waypoints[2].transform.position;
        Frame();
        Assert.DoesNotContain(waypoints, waypoint => waypoint.activeSelf);
    }
}
