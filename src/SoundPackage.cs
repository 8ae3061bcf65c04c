/*
 * Sound asset that maps each sound type to a list of clips, returns a random clip of a given type,
 * and picks a mass factor from the asset's name.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Audio Scriptables/Sound Package", order = 1)]
public class SoundPackage : ScriptableObject
{
    [System.Serializable]
    class SerializedVariationDictionary
    {
        public SoundAssetType SoundAssetType;
        public List<AudioClip> AudioClips;
    }

    [SerializeField] List<SerializedVariationDictionary> Assets;
    private Dictionary<SoundAssetType, List<AudioClip>> _dictionary;
    MaterialMassFactor _massFactor;
    public MaterialMassFactor massFactor => _massFactor;

    public int GetCount(SoundAssetType assetType) => _dictionary[assetType].Count;

    /// <summary>
    /// Builds the lookup from the serialized list. A repeated sound type keeps the clips of its
    /// last entry.
    /// </summary>
    void Awake()
    {
        _dictionary = new Dictionary<SoundAssetType, List<AudioClip>>();
        foreach (var item in Assets)
        {
            _dictionary[item.SoundAssetType] = item.AudioClips;
        }
        SetFactorMassFromName();
    }

    private void SetFactorMassFromName()
    {
        // The name checks are case-sensitive, and a name containing both words counts as flesh.
        if(name.Contains("flesh"))
            _massFactor = MaterialMassFactor.Light;
        else if(name.Contains("metal"))
            _massFactor = MaterialMassFactor.Dense;
        else
            _massFactor = MaterialMassFactor.Medium;
    }

    public AudioClip Choose(SoundAssetType assetType)
    {
        int count = _dictionary[assetType].Count;
        // The integer Random.Range excludes its maximum, so every index from 0 to count minus 1
        // can be returned.
        int rdm = Random.Range(0, count);
        return _dictionary[assetType][rdm];
    }
}
