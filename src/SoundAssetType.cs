/// <summary>
/// Tags a sound asset with one of three kinds, with no values.
/// </summary>
public enum SoundAssetType
{
    Footstep,
    Hit,
    Voice
}
