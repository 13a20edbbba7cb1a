/*
 * Provides an asset, created from the HelpMe! asset menu, that holds one serializable set of three
 * scene paths and a prefab save folder, each preset to a default under Assets.
 */
using UnityEngine;

// ---------------------------------------------
// Creates a configer + creater menu for custom scenes
// ---------------------------------------------

[CreateAssetMenu(fileName = "CustomMenuDatabase", menuName = "HelpMe!/CustomMenuDatabase", order = 1)]
public class CustomMenuDatabase : ScriptableObject
{
    public CustomMenusInput _inputValues = new CustomMenusInput();
}

[System.Serializable]
public class CustomMenusInput
{
    public string ScenePath1 = "Assets/Scenes/Plugins.unity";
    public string ScenePath2 = "Assets/Scenes/GamePlayScene.unity";
    public string ScenePath3 = "Assets/Scenes/MenuScene.unity";
    public string PrefabSavePath = "Assets/Prefabs/NPC/";

}
