/*
 * Draws a mission radar. Start subscribes to the current mission's landmark add and remove events,
 * which create blips or fade them out by MarkID. Each frame the dial turns with the player's
 * heading, and the compass labels turn the other way to stay upright. Each blip is placed by its
 * ground-plane offset from the player divided by Ratio. ReScale cycles the zoom through four steps
 * by tweening Ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Payload of landmark events; Objective indexes MissionManager.Meta for the icon and background
/// color.
/// </summary>
public class LandmarkMessageEvent : System.EventArgs {
    public MissionType Objective;
    public string MarkID;
    public Vector3 Position;
}

public class Radar : MonoBehaviour {

    public float DisplayRadius = 100;
    public float Ratio = 15;
    public float InitRatio = 15;
    public float BlipMinScale = 0.5f;
    public float BlipMaxScale = 2.0f;
    public GameObject BlipPrefab;
    public Text ZoomText;

    private Transform player;
    private List<Blip> blips;
    private Transform rotator;
    private Transform compass;
    private Tween t;

    /// <summary>
    /// Zoom step from 1 to 4; Ratio is tweened toward InitRatio times this value.
    /// </summary>
    private float scaleFactor = 1f;

    void Awake() {
        blips = new List<Blip>();
    }

    void Start() {
        MissionManager mm = GameObject.FindGameObjectWithTag("MissionManager").GetComponent<MissionManager>();
        if (mm != null) {
            GameManager gm = GameObject.FindObjectOfType<GameManager>();
            Mission m = mm._missions[gm.CurrentMission].GetComponent<Mission>();
            if (m != null) {
                m.OnAddLandMark += OnAddBlip;
                m.OnRemoveLandMark += OnRemoveBlip;
                Debug.Log(m.name);
            }
        }

        player = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0);
        rotator = transform.GetChild(0);
        compass = rotator.FindChild("Compass");

        // Keeps the inspector Ratio as the base that zoom steps multiply.
        InitRatio = Ratio;
    }

    void OnRemoveBlip(object sender, LandmarkMessageEvent msg) {
        Debug.Log("Removing Blip");
        if (blips.Count < 1) {
            return;
        }

        Blip blip = null;
        for (int i = 0; i < blips.Count; i++) {
            if (blips[i].MarkID == msg.MarkID) {
                blip = blips[i];
                break;
            }
        }

        // An unknown MarkID is ignored. The list entry is removed only after the one-second fade
        // ends, so Update keeps placing the blip while it fades.
        if (blip != null) {
            blip.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(delegate() {
                Destroy(blip.gameObject);
                blips.Remove(blip);
            });
        }
    }

    void OnAddBlip(object sender, LandmarkMessageEvent msg) {
        Debug.Log("Adding Blip");
        GameObject go = Instantiate(BlipPrefab);
        // Passing false keeps the prefab's local layout, so the blip sits in the dial's local
        // space.
        go.transform.SetParent(transform.GetChild(0), false);
        Image img = go.GetComponent<Image>();
        Blip b = go.AddComponent<Blip>();
        MissionManager mm = GameObject.FindGameObjectWithTag("MissionManager").GetComponent<MissionManager>();
        go.transform.FindChild("Icon").GetComponent<Image>().sprite = mm.Meta[(int)msg.Objective].Icon;
        img.color = mm.Meta[(int)msg.Objective].BG;
        b.WorldPosition = msg.Position;
        b.MarkID = msg.MarkID;

        // New blips start transparent and fade in over one second.
        CanvasGroup cg = b.gameObject.AddComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.DOFade(1, 1);
        blips.Add(b);
    }

    void Update() {

        // The dial's z angle follows the player's yaw, so the view turns with the heading.
        rotator.localEulerAngles = new Vector3(0, 0, player.localEulerAngles.y);

        for (int i = 0; i < compass.childCount; i++) {
            // Negating the dial's angle keeps each compass label upright on screen.
            compass.GetChild(i).localEulerAngles = new Vector3(0,0, -rotator.localEulerAngles.z);
        }
        
        
        foreach (Blip b in blips) {

            Vector2 playerPosition = new Vector2(player.position.x, player.position.z);
            Vector2 blipPosition = new Vector2(b.WorldPosition.x, b.WorldPosition.z);

            Vector3 v = blipPosition - playerPosition;
            // Scaled distance: a landmark 300 m away with Ratio 15 gives 20 radar units.
            float dist = Vector2.Distance(playerPosition, blipPosition) / Ratio;

            // Blip size grows with distance: with DisplayRadius 100, 20 units gives 0.2, which is
            // clamped up to BlipMinScale 0.5.
            float s = dist / DisplayRadius;
            s = Mathf.Clamp(s, BlipMinScale, BlipMaxScale);
            b.transform.localScale = new Vector3(s, s, 1);

            v.Normalize();

            // Blips farther than DisplayRadius stay on the rim in their own direction.
            v *= (dist > DisplayRadius) ? DisplayRadius : dist;

            b.transform.localPosition = v;
            // Cancels the dial's rotation so the blip icon stays upright.
            b.transform.localEulerAngles = new Vector3(0, 0, -player.localEulerAngles.y);
        }
    }

    public void ReScale() {

        // A running zoom tween is killed so the new one starts from the current Ratio.
        if (t != null && t.IsPlaying()) {
            t.Kill();
        }
        
        scaleFactor++;
        // Steps run 1, 2, 3, 4 and back to 1. At step 3 with InitRatio 15, Ratio tweens to 45 over
        // half a second, so farther landmarks fit inside DisplayRadius.
        if (scaleFactor > 4) {
            scaleFactor = 1;
        }

        t = DOTween.To(() => Ratio, x => Ratio = x, InitRatio * scaleFactor, 0.5f);
        if (ZoomText != null) {
            ZoomText.text = "x" + scaleFactor;
        }
    }
}
