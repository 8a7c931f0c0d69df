/*
 * Per-level settings that LevelHandler reads from the selected child.
 */
using UnityEngine;

public class LevelModel : MonoBehaviour {
    public Transform startPosition;
    public Transform[] friendPositions;
    public int totalEnemiesToKill;
    public string objectiveText;
}
