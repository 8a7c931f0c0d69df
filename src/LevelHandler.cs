/*
 * Uses GameConstants.currentLevel to pick one child of this object as the level's LevelModel. It
 * reads that model's start positions, kill target and objective text, then broadcasts them through
 * static events in a fixed order: kill count, objective text, positions. Each event is raised
 * once, in Start, so only handlers registered before then receive the data. The chosen child is
 * activated only after the positions have been sent.
 */
using UnityEngine;
public class LevelHandler : MonoBehaviour {
    public delegate void LevelType(int lt);
    public delegate void EnemiesToKill(int enemyCount);
    public delegate void ObjectiveText(string objText);
    public delegate void Positioning(Transform playerPosition, Transform[] friendsPositions);


    public static event LevelType SetLevelType;
    public static event EnemiesToKill SetTotalEnemiesToKill;
    public static event Positioning SetStartPositions;
    public static event ObjectiveText SetObjectiveText;

    Transform startPosition;
    Transform[] friendPositions;
    int totalEnemiesToKill;
    int currentLevel;
    string objectiveText;
    LevelModel currentLevelModel;
    
    void Start() {
        currentLevel = GameConstants.currentLevel;
        string mytext = (currentLevel + 1).ToString();
        if (GameConstants.modeType == 0)
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Facile Mode Started.");
        else
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Hard Mode Started.");
        // The child index equals the level index, so the children must be ordered to match the
        // level numbers.
        currentLevelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        PopulateData();
    }
    void PopulateData() {
        startPosition = currentLevelModel.startPosition;
        friendPositions = currentLevelModel.friendPositions;
        totalEnemiesToKill = currentLevelModel.totalEnemiesToKill;
        objectiveText = currentLevelModel.objectiveText;
        SetEnemiesToKill();
        SetCurrentObjectiveText();
        SetPositioning();
    }
    
    void SetEnemiesToKill() {
        if(SetTotalEnemiesToKill != null)
            SetTotalEnemiesToKill(totalEnemiesToKill);
    }
    void SetPositioning() {
        if (SetStartPositions != null)
            SetStartPositions(startPosition, friendPositions);
        // The level object becomes active only after its start positions have been broadcast.
        currentLevelModel.gameObject.SetActive(true);
    }
    void SetCurrentObjectiveText() {
        if (SetObjectiveText != null)
            SetObjectiveText(objectiveText);
    }
}
