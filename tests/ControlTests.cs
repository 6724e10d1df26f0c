/*
 * Drives the player's controls through the game's scripts and checks the result. The tests cover
 * joystick, throttle and tilt flight, the rotor, the landing-gear highlight, which blinks in the
 * air and stays lit on the ground, and the cockpit and touch-follow cameras. They end with the
 * plane selector and a few effect scripts. Each step sets input, runs the engine for a set time
 * and compares positions, angles or active flags, mostly to whole units or a few decimals.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class ControlTests : GameTest
{
    [Fact]
    public void TheControlsFlyTheHelicopter()
    {
        PlayMission(0);
        var aircraft = Find<Aircraft>();
        var joystick = Find<Joystick>();
        // An offset of (50, 100) from the start gives rudder 0.75 and no elevator, as asserted
        // next.
        joystick.OnBeginDrag(new PointerEventData { position = new Vector2(10, 10) });
        joystick.OnDrag(new PointerEventData { position = new Vector2(60, 110) });
        Assert.Equal(0.75f, aircraft.Rudder);
        Assert.Equal(0, aircraft.Elevator);
        // One second at full throttle turns the body 30 degrees and lifts it about 10 units, while
        // it also moves forward and to the right.
        Find<ThrottleSlider>().OnValueChanged(1);
        Engine.Run(1);
        Assert.Equal(30, Body.eulerAngles.y, 0);
        Assert.Equal(10, Body.position.y, 0);
        Assert.True(Body.position.z > 20 && Body.position.x > 5);

        joystick.OnEndDrag();
        // With the stick released and the throttle at half, the body holds still within 0.001 over
        // a second.
        Find<ThrottleSlider>().OnValueChanged(0.5f);
        var before = Body.position;
        Engine.Run(1);
        Assert.Equal(0, Vector3.Distance(before, Body.position), 3);

        // Tilt, once calibrated: 30 degrees to the right turns at half rudder.
        Input.acceleration = new Vector3(0, -1, 0);
        var calibration = Scenes.Add<TiltCalibration>("Calibration");
        // Takes the current reading (0, -1, 0) as level, then hides its own object.
        calibration.Calibrate();
        Assert.False(calibration.gameObject.activeSelf);
        Input.acceleration = new Vector3(0.5f, -1, 0);
        Engine.Run(0.1f);
        Assert.Equal(0.75f, aircraft.Rudder, 3);
        Assert.Equal(0.5f, aircraft.Elevator, 3);

        var rotor = Scenes.Add<Rotor>("Rotor");
        // 90 gives 90 degrees after one second, so the speed is in degrees per second.
        rotor._speed = 90;
        Engine.Run(1);
        Assert.Equal(90, rotor.transform.localEulerAngles.y, 0);
    }

    [Fact]
    public void TheGearHighlightBlinksOnlyWhenDownInTheAir()
    {
        PlayMission(0);
        var aircraft = Find<Aircraft>();
        var toggle = Scenes.Add<Toggle>("Gear");
        var gears = toggle.gameObject.AddComponent<LandingGearsToggle>();
        var highlight = Scenes.Object("Highlight", null, false);
        Scenes.Set(gears, "_aircraft", aircraft);
        Scenes.Set(gears, "_highlight", highlight);
        // Gear up is 0, down is 1; lowering it in the air shows the highlight at once.
        gears.ToggleLandingGears(false);
        Assert.Equal(0, aircraft.LandingGears);
        toggle.isOn = true;
        gears.ToggleLandingGears(true);
        Assert.Equal(1, aircraft.LandingGears);
        Assert.True(highlight.activeSelf);

        // Still lit at 2.4 s and off by 2.6 s, so the first blink ends between them.
        Engine.Run(2.4f);
        Assert.True(highlight.activeSelf);
        Engine.Run(0.2f);
        Assert.False(highlight.activeSelf);

        // Ground contact sent by hand; after one frame the aircraft counts as grounded and the
        // highlight stays lit for 3 s without blinking.
        Body.gameObject.SendMessage("OnCollisionEnter", new Collision(Scenes.Add<BoxCollider>("Ground")));
        Engine.Frame();
        Assert.True(aircraft.IsGrounded);
        Assert.True(highlight.activeSelf);
        Engine.Run(3);
        Assert.True(highlight.activeSelf);
    }

    [Fact]
    public void CamerasToggleOrbitAndFollowTheCurrentPlane()
    {
        Load("Menu");
        // Plane 1 is current, so the toggle acts on entry 1 of each array and leaves plane 0's
        // renderer alone.
        Manager.CurrentPlane = 1;
        var toggle = Scenes.Add<CameraToggle>("Camera toggle");
        var exterior = Scenes.Object("Exterior camera");
        var renderers = new[] { Scenes.Add<MeshRenderer>("Body 0"), Scenes.Add<MeshRenderer>("Body 1") };
        var interiors = new[] { Scenes.Object("Cockpit 0", null, false), Scenes.Object("Cockpit 1", null, false) };
        var cockpitCameras = new[] { Scenes.Object("Cockpit camera 0", null, false), Scenes.Object("Cockpit camera 1", null, false) };
        Scenes.Set(toggle, "_exteriorCamera", exterior);
        Scenes.Set(toggle, "_exteriors", renderers);
        Scenes.Set(toggle, "_interiors", interiors);
        Scenes.Set(toggle, "_exteriorCockpitCameras", cockpitCameras);
        Scenes.Set(toggle, "_crossHairs", Scenes.Object("Cross hairs"));
        toggle.Toggle();
        Assert.False(exterior.activeSelf);
        Assert.False(renderers[1].enabled);
        Assert.True(renderers[0].enabled);
        Assert.True(interiors[1].activeSelf);
        Assert.True(cockpitCameras[1].activeSelf);
        Assert.False(GameObject.Find("Cross hairs") != null);

        // Dragging turns the camera; the follow camera takes over one second after release.
        var follow = Scenes.Add<AutoCam>("Follow camera");
        var touch = Scenes.Add<CameraTouch>("Touch");
        touch.CamTarget = follow;
        Engine.Frame();
        // Touching hands the camera to the player by disabling the follow script.
        touch.OnPointerDown(null);
        Assert.False(follow.enabled);
        // A drag of 10 gives 2 degrees of yaw; the next frame, with no drag, keeps 2, so each
        // delta is applied once.
        touch.OnDrag(new PointerEventData { delta = new Vector2(10, 0) });
        Engine.Frame();
        Assert.Equal(2, follow.transform.eulerAngles.y, 2);
        Engine.Frame();
        Assert.Equal(2, follow.transform.eulerAngles.y, 2);
        touch.OnPointerUp(null);
        // Still off at 0.9 s after release and back on by 1.1 s.
        Engine.Run(0.9f);
        Assert.False(follow.enabled);
        Engine.Run(0.2f);
        Assert.True(follow.enabled);

        var selector = Scenes.Object("Plane selector", null, false).AddComponent<PlaneSelector>();
        selector._planes = new[] { Scenes.Object("Plane 0", null, false), Scenes.Object("Plane 1", null, false) };
        selector._pivotSelector = Scenes.Add<SmoothMove>("Camera");
        var pivot = Scenes.Object("Pivot 1").transform;
        pivot.position = new Vector3(0, 4, -10);
        Scenes.Set(selector._pivotSelector, "_pivots", new[] { Scenes.Object("Pivot 0").transform, pivot });
        // Activating the selector with plane 1 current shows plane 1, hides plane 0 and moves the
        // camera to pivot 1 within 0.1 in 3 s.
        selector.gameObject.SetActive(true);
        Engine.Run(3);
        Assert.True(selector._planes[1].activeSelf);
        Assert.False(selector._planes[0].activeSelf);
        Assert.Equal(0, Vector3.Distance(pivot.position, selector._pivotSelector.transform.position), 1);

        var player = Scenes.Object("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(10, 0, 0);
        // Yaw 90 is the heading of +x, where the player stands.
        var particles = Scenes.Add<StarParticles>("Star particles");
        // Starts at (30, 45, 0) and after a second is pitched to 90 with yaw 45 kept.
        var upright = Scenes.Add<RotationFix>("Upright");
        upright.transform.rotation = Quaternion.Euler(30, 45, 0);
        var beacon = Scenes.Add<MeshRenderer>("Beacon");
        beacon.sharedMaterial = new Material();
        beacon.gameObject.AddComponent<AnimateBeaconTexture>();
        Engine.Run(1);
        Assert.Equal(90, particles.transform.eulerAngles.y, 2);
        Assert.Equal(90, upright.transform.eulerAngles.x, 0);
        Assert.Equal(45, upright.transform.eulerAngles.y, 1);
        Assert.Equal(1, beacon.sharedMaterial.mainTextureOffset.y, 2);
        // The beacon's offset, at 1 after a second, reads 0 once the engine quits.
        Engine.Quit();
        Assert.Equal(0, beacon.sharedMaterial.mainTextureOffset.y);
    }
}
