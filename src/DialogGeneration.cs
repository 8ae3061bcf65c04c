/// <summary>
/// An empty serializable class; it holds no fields or methods.
/// </summary>
[System.Serializable]
public class DialogGeneration
{

}
