using UnityEngine;

[CreateAssetMenu(menuName = "Player/Player Actions", order = 1)]
public class PlayerActionsObject : ScriptableObject
{
    //Input names.
    public string AButton = "A";
    public string BButton = "B";
    public string SelectButton = "Select";
    public string LeftJoyHori = "LeftJoyHori";

    /// <summary>
    /// Handed on at runtime by PlayerComponent; enemies aim at it.
    /// </summary>
    [HideInInspector]
    public Transform pivotTransform;
}
