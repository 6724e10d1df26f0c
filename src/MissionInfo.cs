/*
 * Holds one mission's Inspector data. Saved star progress is looked up by the id, the helicopter
 * id picks the aircraft, and each of the three objectives has its own prize.
 */
using UnityEngine;

public class MissionInfo : MonoBehaviour
{
    public int _id;
    public int _helicopterId;
    public string _title = string.Empty;
    public Sprite _image;
    public string _objective1 = string.Empty;
    public int _objective1Prize;
    public string _objective2 = string.Empty;
    public int _objective2Prize;
    public string _objective3 = string.Empty;
    public int _objective3Prize;
    public string _description = string.Empty;
}
