using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part and plays one mission as a player would, from the first scene to
/// the win screen.
/// </summary>
public static class Program
{
    static int Main()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
        Engine.Run(0.1f);
        Console.WriteLine("Launches counted: " + PlayerPrefsHelper.GetExecutionCount());

        // The menu: the first mission's button, then Play on its info screen.
        var missionButton = UnityEngine.Object.FindObjectsOfType<MissionButton>().First(b => b._missionInfo._id == 1);
        Console.WriteLine("Mission button: " + missionButton._title.text + ", prize " + missionButton._money.text);
        missionButton.ShowMissionInfoScreen();
        GameObject.Find("Play button").GetComponent<Button>().onClick.Invoke();
        Engine.Run(0.1f);

        var body = GameObject.FindWithTag("Player").transform.GetChild(0);
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        body.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
        bool grounded = true;

        var winScreen = UnityEngine.Object.FindObjectOfType<MissionManager>()._winScreen;
        var joystick = UnityEngine.Object.FindObjectOfType<Joystick>();
        var throttle = UnityEngine.Object.FindObjectOfType<ThrottleSlider>();
        joystick.OnBeginDrag(new PointerEventData { position = Vector2.zero });
        MissionWaypoint inside = null;
        for (int frame = 0; frame < 6000 && !winScreen.gameObject.activeSelf; frame++)
        {
            var waypoint = UnityEngine.Object.FindObjectsOfType<MissionWaypoint>().FirstOrDefault();
            if (waypoint != null)
            {
                Steer(body, waypoint.transform.position, joystick, throttle);
                // The physics: the body entering the waypoint's trigger.
                if (Vector3.Distance(body.position, waypoint.transform.position) < 8 && inside != waypoint)
                {
                    inside = waypoint;
                    waypoint.gameObject.SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
                }
            }
            if (grounded && body.position.y > 0.5f)
            {
                grounded = false;
                body.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
            }
            Engine.Frame();
        }
        joystick.OnEndDrag();

        // The win screen counts its prize up on unscaled time while the game is paused.
        Engine.Run(1.5f);
        var gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        var progress = gameManager.GetProgress();
        bool won = winScreen.gameObject.activeSelf;
        Console.WriteLine("Screen shown: " + (won ? "win" : "none") + ", " + winScreen._title.text + ", prize " + winScreen._totalPrize.text);
        Console.WriteLine("Gold: " + Gold.Format(gameManager.GetComponent<Gold>().Amount));
        Console.WriteLine("Stars: " + string.Join(" ", Enumerable.Range(0, 3).Select(s => progress.IsStarUnlocked(1, s) ? "*" : "-")));
        Console.WriteLine("Victories: " + gameManager.Victories);
        Engine.Quit();
        return won ? 0 : 1;
    }

    /// <summary>
    /// The player's hands: turns toward the target with the joystick, then pushes forward, and
    /// holds its height with the throttle.
    /// </summary>
    static void Steer(Transform body, Vector3 target, Joystick joystick, ThrottleSlider throttle)
    {
        var toTarget = target - body.position;
        float heading = (float)Math.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg;
        float error = (heading - body.eulerAngles.y + 540) % 360 - 180;
        float turn = Mathf.Clamp(error / 30, -1, 1) * 100;
        float forward = Math.Abs(error) < 20 ? 80 : 0;
        joystick.OnDrag(new PointerEventData { position = new Vector2(turn, forward) });
        throttle.OnValueChanged(Mathf.Clamp(0.5f + toTarget.y / 10, 0, 1));
    }
}
